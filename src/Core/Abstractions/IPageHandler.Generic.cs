/*
 * Adds a generic Open that returns the opened page cast to a requested page type.
 */
using Mosaic.Pages.Runtime.Pages.Abstractions;

namespace Mosaic.Pages.Runtime.Core.Abstractions
{
    public partial interface IPageHandler
    {
        T Open<T>(IPageData pageData) where T : IPage;
    }
}
