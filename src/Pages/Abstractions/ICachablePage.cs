namespace Mosaic.Pages.Runtime.Pages.Abstractions
{
    public interface ICachablePage : IPageData
    {
        /// <summary>
        /// Usually read through GetShouldCache, which treats data without this interface as false
        /// by default.
        /// </summary>
        bool ShouldCache { get; }
    }
}
