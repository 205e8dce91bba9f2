/*
 * Reads the optional priority and caching settings from page data, returning a caller-supplied
 * default when the data does not implement the matching interface.
 */
using Mosaic.Pages.Runtime.Pages.Abstractions;

namespace Mosaic.Pages.Runtime.Extensions
{
	public static class PageExtensions
	{
		/// <summary>
		/// For example, data that implements only IPageData gives 0, or the default passed in.
		/// </summary>
		public static int GetPriority(this IPageData pageData, int defaultPriority = 0) =>
			pageData is IPrioritizablePage priorityPage ? priorityPage.Priority : defaultPriority;

		/// <summary>
		/// The IPage overloads read the setting from the page's Data.
		/// </summary>
		public static int GetPriority(this IPage page, int defaultPriority = 0) => page.Data.GetPriority(defaultPriority);

		public static bool GetShouldCache(this IPageData pageData, bool defaultShouldCache = false) =>
			pageData is ICachablePage cachablePage ? cachablePage.ShouldCache : defaultShouldCache;

		public static bool GetShouldCache(this IPage page, bool defaultShouldCache = false) => page.Data.GetShouldCache(defaultShouldCache);
	}
}
