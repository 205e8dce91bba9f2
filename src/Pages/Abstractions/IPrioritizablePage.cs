/*
 * Marks page data that carries an integer priority for its page.
 */
namespace Mosaic.Pages.Runtime.Pages.Abstractions
{
    public interface IPrioritizablePage : IPageData
    {
        int Priority { get; }
    }
}
