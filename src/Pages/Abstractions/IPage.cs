using System.Threading.Tasks;
using Mosaic.Pages.Runtime.Core.Abstractions;
using UnityEngine;

namespace Mosaic.Pages.Runtime.Pages.Abstractions
{
	public interface IPage
	{
		/// <summary>
		/// The scene object shown, hidden or destroyed by the handler.
		/// </summary>
		GameObject GameObject { get; }
		// dependency injection of the page handler
		/// <summary>
		/// Page.Close goes through this handler, so it must be assigned before a page is closed.
		/// </summary>
		IPageHandler Handler { get; set; }
		IPageData Data { get; set; }

		// used to initialize the page when it is created
		void Initialize();
		Task OnOpen();
		/// <summary>
		/// Completes when the closing step has finished; only then is the page hidden or destroyed.
		/// </summary>
		Task OnClose();

		// closes page
		void Close();
	}
}
