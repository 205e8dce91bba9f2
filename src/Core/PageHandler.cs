/*
 * Opens pages by reusing a cached instance or instantiating the prefab under a parent transform.
 * It then registers the page on the shared stack and, when the page data asks for it, in the
 * cache. Closing removes the page from the stack, awaits its close, and then either deactivates or
 * destroys it. After each open or close, the page objects' sibling indices are rewritten to match
 * the stack's sorted order.
 */
using System;
using System.Threading.Tasks;
using Mosaic.Pages.Runtime.Core.Abstractions;
using Mosaic.Pages.Runtime.Extensions;
using Mosaic.Pages.Runtime.Pages.Abstractions;
using PurrNet;
using UnityEngine;

namespace Mosaic.Pages.Runtime.Core
{
    public class PageHandler : IPageHandler
    {
        private readonly IPageCacheManager _cacheManager;
        private readonly IPageStackManager _stackManager;
        private readonly Transform _parentTransform;

        public PageHandler(IPageCacheManager cacheManager, IPageStackManager stackManager, Transform parentTransform)
        {
            _cacheManager = cacheManager;
            _stackManager = stackManager;
            _parentTransform = parentTransform;
        }

        public T Open<T>(IPageData pageData) where T : IPage
        {
            // The cast throws InvalidCastException when the page found or instantiated for the
            // prefab is not a T. OnOpen's task is not awaited here, so the page is returned while
            // it may still be opening.
            var page = OpenInstance(pageData.Prefab, pageData);
            page.OnOpen();
            return (T)page;
        }

        public Task Open(GameObject pagePrefab, IPageData data) => OpenInstance(pagePrefab, data).OnOpen();

        private IPage OpenInstance(GameObject pagePrefab, IPageData pageData)
        {
            var page = _cacheManager.GetCachedPage(pagePrefab);

            if (page == null)
            {
                var pageObject = UnityProxy.Instantiate(pagePrefab, _parentTransform);
                pageObject.name = $"{pagePrefab.name} {pageData.GetPriority()}";
                page = pageObject.GetComponent<IPage>();

                if (page == null)
                {
                    throw new Exception(
                        $"Prefab {pagePrefab.name} does not have a component that implements IPage.");
                }

                // Initialize runs only for newly instantiated pages, never for one taken from the
                // cache.
                page.Initialize();
            }

            page.Data = pageData;
            page.Handler = this;
            // Push also drops any earlier entry for the same page and re-sorts the stack, and
            // Reorder below relies on that sorted list.
            _stackManager.Push(page);
            // A cached page may have been deactivated by an earlier Close, so it is switched
            // back on here, whether or not the new data caches it.
            page.GameObject.SetActive(true);

            if (pageData.GetShouldCache())
            {
                _cacheManager.CachePage(page);
            }

            Reorder();
            return page;
        }

        /// <summary>
        /// Completes once the page is hidden or destroyed; an exception thrown in OnClose faults the
        /// returned task.
        /// </summary>
        public async Task Close(IPage page)
        {
            // A page the stack does not hold, such as one already closed, returns here without
            // OnClose being called.
            if (!_stackManager.TryRemove(page)) return;

            await page.OnClose();

            if (page.GetShouldCache())
            {
                page.GameObject.SetActive(false);
            }
            else
            {
                // Cache lookups take the prefab, so the entry is released through the prefab of
                // the page's data before the object is destroyed.
                _cacheManager.ReleasePage(page.Data.Prefab);
                UnityProxy.Destroy(page.GameObject);
            }

            Reorder();
        }

        private void Reorder()
        {
            // Example: A (priority 0), B (1) and C (0), pushed in that order, come back as A, C, B
            // and get sibling indices 0, 1 and 2.
            var pages = _stackManager.GetPages();

            for (var i = 0; i < pages.Length; i++)
            {
                pages[i].GameObject.transform.SetSiblingIndex(i);
            }
        }
    }
}
