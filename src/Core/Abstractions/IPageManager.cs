/*
 * Declares the manager contract: it exposes the current page and its handlers, and opens or closes
 * pages, returning the affected page.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Mosaic.Pages.Runtime.Pages.Abstractions;
using UnityEngine;

namespace Mosaic.Pages.Runtime.Core.Abstractions
{
    public partial interface IPageManager
    {
        IPage? CurrentPage { get; }
        IReadOnlyList<IPageHandler> Handlers { get; }

        Task<IPage> Open(GameObject pagePrefab, IPageData data);
        Task<IPage> Close(IPage page);
    }
}
