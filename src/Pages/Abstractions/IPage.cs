using System.Threading.Tasks;
using Mosaic.Pages.Runtime.Core.Abstractions;
using UnityEngine;

namespace Mosaic.Pages.Runtime.Pages.Abstractions
{
	public interface IPage
	{
		GameObject GameObject { get; }
		/// <summary>
		/// Page.Close goes through this handler, so it must be assigned before a page is closed.
		/// </summary>
		IPageHandler Handler { get; set; }
		IPageData Data { get; set; }

		void Initialize();
		Task OnOpen();
		Task OnClose();
	}
}
