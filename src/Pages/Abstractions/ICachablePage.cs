/*
 * Marks page data that states whether its page should be cached.
 */
namespace Mosaic.Pages.Runtime.Pages.Abstractions
{
    public interface ICachablePage : IPageData
    {
        bool ShouldCache { get; }
    }
}
