/*
 * Unit tests for the pieces PageManager is built from, each used on its own: the priority stack,
 * the per-prefab cache, the priority and cache extension methods, and the two page-data classes.
 * Pages come from PageWith, which sets their data directly, so no manager or parent is involved.
 */
using System;
using Mosaic.Pages.Runtime.Core;
using Mosaic.Pages.Runtime.Extensions;
using Mosaic.Pages.Runtime.Pages;
using Mosaic.Pages.Runtime.Pages.Abstractions;
using UnityEngine;
using Xunit;

namespace Mosaic.Pages.Tests
{
    public class PartsTests
    {
        private class PlainData : IPageData
        {
            public GameObject Prefab { get; } = new GameObject("Plain");
        }

        /// <summary>
        /// Builds a bare page whose data is always cached and has the given priority, so the stack
        /// and cache can be tested without opening anything.
        /// </summary>
        private static TestPage PageWith(GameObject prefab, int priority = 0)
        {
            var page = new GameObject("Page").AddComponent<TestPage>();
            page.Data = new PrioritizedCachedPageData(prefab, true, priority);
            return page;
        }

        [Fact]
        public void StackPopsByOpeningOrderAndSortsByPriority()
        {
            var stack = new PageStackManager();
            // On an empty stack both TryPeek and TryPop return false, and the out value that
            // TryPop sets last is null.
            Assert.False(stack.TryPeek(out var none) || stack.TryPop(out none));
            Assert.Null(none);

            var prefab = new GameObject("Page");
            TestPage high = PageWith(prefab, 2), low = PageWith(prefab, 1), laterLow = PageWith(prefab, 1);
            stack.Push(high);
            stack.Push(low);
            stack.Push(laterLow);

            var pages = stack.GetPages();
            // GetPages sorts by ascending priority with ties kept in push order: low and laterLow
            // at 1 come before high at 2.
            Assert.Equal(new IPage[] { low, laterLow, high }, pages);
            pages[0] = high;
            // GetPages hands back a separate array, so writing into it leaves the stack unchanged.
            Assert.Same(low, stack.GetPages()[0]);
            Assert.True(stack.TryRemove(low));
            // Removal succeeds once; a second attempt for the same page returns false.
            Assert.False(stack.TryRemove(low));
            Assert.True(stack.TryPeek(out var top));
            Assert.True(stack.TryPop(out var popped));
            Assert.Same(laterLow, top);
            // Peek and pop take the most recently pushed page still present, not the one with the
            // highest priority.
            Assert.Same(laterLow, popped);
            Assert.Equal(new IPage[] { high }, stack.GetPages());
        }

        [Fact]
        public void CacheKeepsOnePagePerPrefab()
        {
            var cache = new PageCacheManager();
            var prefab = new GameObject("Page");
            var other = new GameObject("Other");
            TestPage first = PageWith(prefab), second = PageWith(prefab);

            cache.CachePage(first);
            cache.CachePage(second);
            // Releasing a prefab that was never cached does nothing and throws nothing.
            cache.ReleasePage(other);

            // A second page cached for the same prefab replaces the first one.
            Assert.Same(second, cache.GetCachedPage(prefab));
            Assert.Null(cache.GetCachedPage(other));
            Assert.False(cache.IsPageCached(other));
            cache.ReleasePage(prefab);
            Assert.False(cache.IsPageCached(prefab));
        }

        [Fact]
        public void ExtensionsFallBackToTheGivenDefault()
        {
            var plain = new PlainData();
            // Data without priority or caching falls back to 0 and false, or to whatever defaults
            // are passed in.
            Assert.Equal((0, false), (plain.GetPriority(), plain.GetShouldCache()));
            Assert.Equal((4, true), (plain.GetPriority(4), plain.GetShouldCache(true)));
            var page = PageWith(plain.Prefab, 7);
            // On a page, the values come from its data, so priority 7 wins over the passed default
            // of 4.
            Assert.Equal((7, true), (page.GetPriority(4), page.GetShouldCache()));
        }

        [Fact]
        public void PageDataCarriesItsValuesAndRejectsANullPrefab()
        {
            var prefab = new GameObject("Page");
            var data = new PrioritizedCachedPageData(prefab, true);
            var serializable = new SerializablePrioritizedCachedPageData(prefab, false, 6);

            Assert.Equal((prefab, true, 0), (data.Prefab, data.ShouldCache, data.Priority));
            Assert.Equal((prefab, false, 6), (serializable.Prefab, serializable.ShouldCache, serializable.Priority));
            // Both data classes reject a null prefab in their constructors.
            Assert.Throws<ArgumentNullException>(() => new PrioritizedCachedPageData(null!, true));
            Assert.Throws<ArgumentNullException>(() => new SerializablePrioritizedCachedPageData(null!, true));
        }
    }
}
