/*
 * Declares the handler contract: open a page from a prefab with its data, or close a given page.
 */
using System.Threading.Tasks;
using Mosaic.Pages.Runtime.Pages.Abstractions;
using UnityEngine;

namespace Mosaic.Pages.Runtime.Core.Abstractions
{
    public partial interface IPageHandler
    {
        Task Open(GameObject pagePrefab, IPageData data);
        Task Close(IPage page);
    }
}
