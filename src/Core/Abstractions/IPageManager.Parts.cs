/*
 * Exposes the stack, cache and handler components that a page manager shares.
 */
namespace Mosaic.Pages.Runtime.Core.Abstractions
{
    public partial interface IPageManager
    {
        IPageStackManager StackManager { get; }
        IPageCacheManager CacheManager { get; }
        IPageHandler Handler { get; }
    }
}
