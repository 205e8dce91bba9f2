using UnityEngine;

namespace Mosaic.Pages.Runtime.Pages.Abstractions
{
	/// <summary>
	/// Describes which prefab a page is built from.
	/// Base interface for page data. This should not be extended by itself.
	/// An extrapolation of this interface will be required to provide concrete functionality.
	/// </summary>
	public interface IPageData
	{
		/// <summary>
		/// Also serves as the cache key, so all pages made from one template share one cache entry.
		/// </summary>
		GameObject Prefab { get; }
	}
}
