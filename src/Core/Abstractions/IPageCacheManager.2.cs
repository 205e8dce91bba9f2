using Mosaic.Pages.Runtime.Pages.Abstractions;
using UnityEngine;

namespace Mosaic.Pages.Runtime.Core.Abstractions
{
    /// <summary>
    /// Caches page instances keyed by their source prefab.
    /// </summary>
    public interface IPageCacheManager
    {
        void CachePage(IPage page);
        IPage GetCachedPage(GameObject prefab);
        void ReleasePage(GameObject prefab);
        bool IsPageCached(GameObject prefab);
    }
}
