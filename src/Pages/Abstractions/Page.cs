/*
 * Default MonoBehaviour base for pages: its lifecycle hooks do nothing and complete at once, and
 * closing is passed on to the assigned handler.
 */
using System.Threading.Tasks;
using Mosaic.Pages.Runtime.Core.Abstractions;
using UnityEngine;

namespace Mosaic.Pages.Runtime.Pages.Abstractions
{
	public abstract class Page : MonoBehaviour, IPage
	{
		#region Public Properties
		public GameObject GameObject => gameObject;
		public IPageHandler Handler { get; set; }
		public IPageData Data { get; set; }
		#endregion // Public Properties

		#region Public Methods
		public virtual void Initialize() { }
		public virtual Task OnOpen() => Task.CompletedTask;
		public virtual Task OnClose() => Task.CompletedTask;
		/// <summary>
		/// The handler's Close task is not awaited, so this returns before closing finishes.
		/// </summary>
		public virtual void Close() => Handler.Close(this);
		#endregion // Public Methods
	}
}
