/*
 * Keeps open pages in two lists. One is in push order, and its last entry is the top used by peek
 * and pop. The other is sorted by priority, and GetPages copies it out. Push rebuilds the sorted
 * list, while removals delete from both lists without re-sorting.
 */
using System.Collections.Generic;
using System.Linq;
using Mosaic.Pages.Runtime.Core.Abstractions;
using Mosaic.Pages.Runtime.Extensions;
using Mosaic.Pages.Runtime.Pages.Abstractions;

namespace Mosaic.Pages.Runtime.Core
{
    public class PageStackManager : IPageStackManager
    {
        private readonly List<IPage> _pages = new();
        /// <summary>
        /// Sorted by ascending priority, with ties in push order. Priorities are read only when
        /// Reorder runs, so a later change shows up only after the next Push.
        /// </summary>
        private List<IPage> _sortedPages = new();

        public void Push(IPage page)
        {
            // A page opened again while it is held moves to the top instead of being held twice.
            _pages.Remove(page);
            _pages.Add(page);
            Reorder();
        }

        public bool TryPop(out IPage page)
        {
            if (_pages.Count > 0)
            {
                page = _pages[^1];
                _pages.RemoveAt(_pages.Count - 1);
                // Removing an entry from the sorted list leaves the rest of it in order, so no
                // re-sort is needed.
                _sortedPages.Remove(page);
                return true;
            }

            page = null;
            return false;
        }

        public bool TryPeek(out IPage page)
        {
            if (_pages.Count > 0)
            {
                page = _pages[^1];
                return true;
            }

            page = null;
            return false;
        }

        public bool TryRemove(IPage page)
        {
            var removed = _pages.Remove(page);

            _sortedPages.Remove(page);

            // True only if the page was in the push-order list.
            return removed;
        }

        public void Reorder()
        {
            _sortedPages = _pages
                .OrderBy(page => page.GetPriority())
                .ThenBy(page => _pages.IndexOf(page))
                .ToList();
        }

        public IPage[] GetPages()
        {
            // Returns a copy, so callers can change the array without affecting the stack.
            return _sortedPages.ToArray();
        }
    }
}
