using UnityEngine;

namespace Mosaic.Pages.Runtime.Pages.Abstractions
{
    /// <summary>
    /// Describes which prefab a page is built from.
    /// </summary>
    public interface IPageData
    {
        GameObject Prefab { get; }
    }
}
