/*
 * Builds one cache and one stack, plus one handler that shares both, and forwards open and close
 * to that handler. CurrentPage is the most recently pushed page still held, which need not be the
 * one with the highest priority.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Mosaic.Pages.Runtime.Core.Abstractions;
using Mosaic.Pages.Runtime.Pages.Abstractions;
using UnityEngine;

namespace Mosaic.Pages.Runtime.Core
{
    public class PageManager : IPageManager
    {
        public IPageStackManager StackManager { get; }
        public IPageCacheManager CacheManager { get; }
        public IPageHandler Handler { get; }
        public IPage? CurrentPage => StackManager.TryPeek(out var page) ? page : null;
        public IReadOnlyList<IPageHandler> Handlers { get; }

        public PageManager(Transform parentTransform)
        {
            CacheManager = new PageCacheManager();
            StackManager = new PageStackManager();
            Handler = new PageHandler(CacheManager, StackManager, parentTransform);
            // Handlers holds exactly this single handler.
            Handlers = new[] { Handler };
        }

        public async Task<IPage> Open(GameObject pagePrefab, IPageData data)
        {
            var opening = Handler.Open(pagePrefab, data);
            // Read before awaiting, so a page opened meanwhile is not the one returned.
            var page = CurrentPage;
            await opening;
            return page;
        }

        public async Task<IPage> Close(IPage page)
        {
            // The same page is returned even when the stack did not hold it and nothing was
            // closed.
            await Handler.Close(page);
            return page;
        }
    }
}
