/*
 * Contract for holding open pages, with try-style access to the top page and a priority-sorted
 * snapshot.
 */
using Mosaic.Pages.Runtime.Pages.Abstractions;

namespace Mosaic.Pages.Runtime.Core.Abstractions
{
    public interface IPageStackManager
    {
        void Push(IPage page);
        bool TryPop(out IPage page);
        bool TryPeek(out IPage page);
        bool TryRemove(IPage page);
        void Reorder();

        IPage[] GetPages();
    }
}
