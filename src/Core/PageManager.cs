using Mosaic.Pages.Runtime.Core.Abstractions;
using UnityEngine;

namespace Mosaic.Pages.Runtime.Core
{
    /// <summary>
    /// Wires one cache, one stack and one handler together; all pages open under the given parent
    /// transform.
    /// </summary>
    public class PageManager : IPageManager
    {
        public IPageStackManager StackManager { get; }
        public IPageCacheManager CacheManager { get; }
        public IPageHandler Handler { get; }

        public PageManager(Transform parentTransform)
        {
            CacheManager = new PageCacheManager();
            StackManager = new PageStackManager();
            Handler = new PageHandler(CacheManager, StackManager, parentTransform);
        }
    }
}
