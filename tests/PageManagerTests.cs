/*
 * xUnit tests drive a PageManager and its Handler against a fresh parent transform, checking where
 * pages are placed, how they are ordered, and how closing, caching, awaiting and animation behave.
 * Each test builds its own manager through Scene.NewManager, so child counts see only that test's
 * pages. GateData lets a test hold a page's OnOpen, OnClose or animation part way through by
 * swapping in an unfinished task. The test then asserts the intermediate state and completes the
 * task to let the operation finish.
 */
using System;
using System.Threading.Tasks;
using Mosaic.Pages.Runtime.Pages;
using UnityEngine;
using Xunit;
using static Mosaic.Pages.Tests.Scene;

namespace Mosaic.Pages.Tests
{
    public class PageManagerTests
    {
        [Fact]
        public void OpenBuildsThePageUnderTheParent()
        {
            var (manager, parent) = NewManager();
            var data = new PrioritizedCachedPageData(Prefab<TestPage>("Menu"), false, 3);

            var page = manager.Handler.Open<TestPage>(data);

            Assert.Same(page.transform, parent.GetChild(0));
            // The instance name is expected to join the prefab name and the priority, here "Menu"
            // and 3.
            Assert.Equal("Menu 3", page.GameObject.name);
            // Initialize and OnOpen each run exactly once for a newly built page.
            Assert.Equal((1, 1), (page.Initialized, page.Opened));
            Assert.Same(data, page.Data);
            Assert.Same(manager.Handler, page.Handler);

            var bare = new PrioritizedCachedPageData(new GameObject("Bare"), false);
            // A prefab with no TestPage component cannot yield the requested page type, and the
            // error message names the offending prefab.
            var error = Assert.Throws<Exception>(() => manager.Handler.Open<TestPage>(bare));
            Assert.Contains("Bare", error.Message);
        }

        [Fact]
        public void SiblingOrderFollowsPriorityThenOpeningOrder()
        {
            var (manager, parent) = NewManager();
            var prefab = Prefab<TestPage>("Page");

            var high = manager.Handler.Open<TestPage>(new PrioritizedCachedPageData(prefab, false, 5));
            var low = manager.Handler.Open<TestPage>(new PrioritizedCachedPageData(prefab, false, 1));
            var laterHigh = manager.Handler.Open<TestPage>(new PrioritizedCachedPageData(prefab, false, 5));

            // Priorities 5, 1 and 5 give the order low, high, laterHigh: ascending priority, with
            // ties kept in the order they were opened.
            Assert.Equal(new[] { low.transform, high.transform, laterHigh.transform },
                new[] { parent.GetChild(0), parent.GetChild(1), parent.GetChild(2) });
        }

        [Fact]
        public async Task CloseWaitsForOnCloseThenDestroysAndReleasesOnce()
        {
            var (manager, parent) = NewManager();
            var data = new GateData(Prefab<TestPage>("Page"), shouldCache: true);
            var page = manager.Handler.Open<TestPage>(data);
            // Caching is switched off after the open so that this close takes the
            // destroy-and-release path instead of hiding the page.
            data.ShouldCache = false;
            var closing = new TaskCompletionSource<bool>();
            // The gate is set only after the open, so OnOpen finished at once and only OnClose
            // will wait.
            data.Gate = closing.Task;

            var close = manager.Handler.Close(page);
            // While OnClose is still pending the page stays under the parent; destruction comes
            // only after it completes.
            Assert.Equal(1, parent.childCount);

            closing.SetResult(true);
            await close;
            // A second close after the first has finished must not run OnClose again, which Closed
            // == 1 confirms.
            page.Close();
            Assert.Equal(0, parent.childCount);
            Assert.False(manager.CacheManager.IsPageCached(data.Prefab));
            Assert.Equal(1, page.Closed);
        }

        [Fact]
        public async Task CachedPageIsHiddenAndReusedWithNewData()
        {
            var (manager, parent) = NewManager();
            var prefab = Prefab<TestPage>("Page");
            var page = manager.Handler.Open<TestPage>(new PrioritizedCachedPageData(prefab, true));

            await manager.Handler.Close(page);
            // A cached page is hidden on close but keeps its place as a child of the parent.
            Assert.False(page.GameObject.activeSelf);
            Assert.Equal(1, parent.childCount);

            var data = new PrioritizedCachedPageData(prefab, true, 2);
            Assert.Same(page, manager.Handler.Open<TestPage>(data));
            Assert.Same(data, page.Data);
            Assert.True(page.GameObject.activeSelf);
            // Reopening swaps in the new data and shows the page again, but Initialize is not
            // called a second time.
            Assert.Equal(1, page.Initialized);

            await manager.Handler.Close(page);
            // Even with data that asks for no caching, the page already cached for this prefab is
            // the one returned.
            Assert.Same(page, manager.Handler.Open<TestPage>(new PrioritizedCachedPageData(prefab, false)));
            Assert.True(page.GameObject.activeSelf);
        }

        [Fact]
        public async Task AwaitableOpenReturnsThisCallsPageAndCloseReturnsIt()
        {
            var (manager, _) = NewManager();
            Assert.Null(manager.CurrentPage);
            Assert.Equal(new[] { manager.Handler }, manager.Handlers);
            var prefab = Prefab<TestPage>("Page");
            var opened = new TaskCompletionSource<bool>();

            // The gated OnOpen keeps this open pending, while CurrentPage already refers to the
            // new page.
            var opening = manager.Open(prefab, new GateData(prefab) { Gate = opened.Task });
            var first = manager.CurrentPage;
            // A second page opens synchronously while the first open is still waiting, and it
            // becomes the current page.
            var second = manager.Handler.Open<TestPage>(new PrioritizedCachedPageData(prefab, false));
            Assert.False(opening.IsCompleted);
            opened.SetResult(true);

            // The awaited Open yields the page that this call opened, not whichever page is
            // current when it finishes.
            Assert.Same(first, await opening);
            Assert.Same(second, manager.CurrentPage);
            Assert.Same(second, await manager.Close(second));
            // Closing the top page returns it and makes the earlier page current again.
            Assert.Same(first, manager.CurrentPage);
        }

        [Fact]
        public async Task AnimatedPagePlaysItsModulesAroundOpenAndClose()
        {
            var (manager, parent) = NewManager();
            var prefab = AnimatedPrefab();
            var data = new GateData(prefab);
            var page = (LogAnimatedPage)await manager.Open(prefab, data);
            // With the gate already complete, the open runs the start hook, then the module's
            // play, then the completion hook.
            Assert.Equal(new[] { "open start", "play", "open complete" }, page.Log);

            var animation = new TaskCompletionSource<bool>();
            data.Gate = animation.Task;
            var closing = manager.Close(page);
            // The page is not destroyed while its close animation waits on the gate.
            Assert.Equal(1, parent.childCount);
            animation.SetResult(true);
            await closing;

            Assert.Equal(new[] { "open start", "play", "open complete", "close start", "play", "close complete" }, page.Log);
            Assert.Equal(0, parent.childCount);
        }

        [Fact]
        public async Task AnimationSkipsNullCallbacksAndStopsWhenOnPlayThrows()
        {
            var (manager, _) = NewManager();
            var prefab = AnimatedPrefab(throws: true);

            // The module throws after logging its play, and the exception surfaces from the
            // awaited Open.
            await Assert.ThrowsAsync<InvalidOperationException>(() => manager.Open(prefab, new GateData(prefab)));
            var page = (LogAnimatedPage)manager.CurrentPage!;
            // The page stays current, but its open completion hook never ran because the animation
            // threw.
            Assert.Equal(new[] { "open start", "play" }, page.Log);

            // Calling Play directly with both callbacks null still logs a play and lets the
            // module's exception through, rather than failing on the missing callbacks.
            await Assert.ThrowsAsync<InvalidOperationException>(() => page.GameObject.GetComponent<LogModule>().Play(null, null));
            Assert.Equal(new[] { "open start", "play", "play" }, page.Log);
        }
    }
}
