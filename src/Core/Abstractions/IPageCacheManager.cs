/*
 * Declares a page cache keyed by prefab: store a page, look it up, test whether one is stored, or
 * release it.
 */
using Mosaic.Pages.Runtime.Pages.Abstractions;
using UnityEngine;

namespace Mosaic.Pages.Runtime.Core.Abstractions
{
    public interface IPageCacheManager
    {
        // Cache management
        void CachePage(IPage page);
        IPage? GetCachedPage(GameObject prefab);
        void ReleasePage(GameObject prefab);
        bool IsPageCached(GameObject prefab);
    }
}
