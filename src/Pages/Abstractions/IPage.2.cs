using System.Threading.Tasks;
using Mosaic.Pages.Runtime.Core.Abstractions;
using UnityEngine;

namespace Mosaic.Pages.Runtime.Pages.Abstractions
{
    /// <summary>
    /// A page that can say whether its instance is kept after closing.
    /// </summary>
    public interface ICachablePage
    {
        bool ShouldCache { get; }
    }

    /// <summary>
    /// A page with a priority used to order it among open pages.
    /// </summary>
    public interface IPrioritizablePage
    {
        int Priority { get; }
    }

    public interface IPage
    {
        // dependency injection of the page handler
        IPageHandler Handler { get; set; }

        IPageData Data { get; set; }
        /// <summary>
        /// The scene object shown, hidden or destroyed by the handler.
        /// </summary>
        GameObject GameObject { get; }

        Task OnOpen();
        /// <summary>
        /// Completes when the closing step has finished; only then is the page hidden or destroyed.
        /// </summary>
        Task OnClose();

        // used to initialize the page when it is created
        void Initialize();

        // closes page
        void Close();
    }
}
