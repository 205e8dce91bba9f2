namespace Mosaic.Pages.Runtime.Pages.Abstractions
{
    public interface IPrioritizablePage : IPageData
    {
        /// <summary>
        /// Usually read through GetPriority, which uses 0 for data without a priority.
        /// </summary>
        int Priority { get; }
    }
}
