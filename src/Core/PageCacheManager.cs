/*
 * Keeps at most one page per prefab in a dictionary keyed by the page data's prefab. Lookups
 * return null when no page is stored for that prefab, and releasing a page only removes its entry.
 */
using System.Collections.Generic;
using Mosaic.Pages.Runtime.Core.Abstractions;
using Mosaic.Pages.Runtime.Pages.Abstractions;
using UnityEngine;

namespace Mosaic.Pages.Runtime.Core
{
	public class PageCacheManager : IPageCacheManager
	{
		#region Private Fields
		private readonly Dictionary<GameObject, IPage> _cache = new();
		#endregion // Private Fields

		#region Public Methods
		/// <summary>
		/// Replaces any page already stored under the same prefab; page.Data must be set before
		/// this is called.
		/// </summary>
		public void CachePage(IPage page) => _cache[page.Data.Prefab] = page;
		public IPage? GetCachedPage(GameObject prefab) => _cache.GetValueOrDefault(prefab);
		public void ReleasePage(GameObject prefab) => _cache.Remove(prefab);
		public bool IsPageCached(GameObject prefab) => _cache.ContainsKey(prefab);
		#endregion // Public Methods
	}
}
