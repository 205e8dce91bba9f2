/*
 * Builds a small page scene by hand and walks a PageManager through opening and closing three
 * prefabs, printing the pages under the parent after each step. MenuPage and PopupPage only log
 * their lifecycle hooks, and FadeModule is the popup's open and close animation. The FadeModule is
 * wired into the popup through reflection before any instance exists, so each instance made from
 * the prefab has its animation fields pointing at its own module. Steps run in order against one
 * shared manager. Later steps depend on earlier ones, such as the reopened Menu reusing the
 * instance that was cached when it closed.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Mosaic.Pages.Runtime.Core;
using Mosaic.Pages.Runtime.Modules.Animation.Abstractions;
using Mosaic.Pages.Runtime.Pages;
using Mosaic.Pages.Runtime.Pages.Abstractions;
using UnityEngine;

namespace Mosaic.Pages.Example
{
    public class MenuPage : Page
    {
        /// <summary>
        /// Both OnOpen and OnClose return an already completed task, so opening or closing a Menu
        /// or Hud never waits on the page itself.
        /// </summary>
        public override void Initialize() => Console.WriteLine($"  {GameObject.name}: initialized");

        public override Task OnOpen()
        {
            Console.WriteLine($"  {GameObject.name}: opened");
            return Task.CompletedTask;
        }

        public override Task OnClose()
        {
            Console.WriteLine($"  {GameObject.name}: closed");
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Only the completion hooks are overridden, so the console shows when each animation has ended
    /// but not when it began.
    /// </summary>
    public class PopupPage : AnimatedPage
    {
        protected override void OnOpenAnimationComplete() => Console.WriteLine($"  {GameObject.name}: open animation done");
        protected override void OnCloseAnimationComplete() => Console.WriteLine($"  {GameObject.name}: close animation done");
    }

    public class FadeModule : PageAnimationModule
    {
        /// <summary>
        /// Task.Yield hands control back before the method ends, so even this one-line animation
        /// completes asynchronously and the popup's open really is awaited.
        /// </summary>
        protected override async Task OnPlay()
        {
            Console.WriteLine($"  {gameObject.name}: fading");
            await Task.Yield();
        }
    }

    public static class Program
    {
        public static async Task Main()
        {
            // The host's part, as a game scene would hold it: a parent for the pages and the prefabs.
            var parent = new GameObject("Canvas").transform;
            var menuPrefab = new GameObject("Menu");
            menuPrefab.AddComponent<MenuPage>();
            var hudPrefab = new GameObject("Hud");
            hudPrefab.AddComponent<MenuPage>();
            var popupPrefab = new GameObject("Popup");
            // The component references are kept so the reflection loop below can point both of the
            // popup's animation fields at this same fade module.
            var popup = popupPrefab.AddComponent<PopupPage>();
            var fade = popupPrefab.AddComponent<FadeModule>();
            // In Unity the inspector fills these serialized fields; here they are set as its serializer would.
            foreach (var field in new[] { "openAnimation", "closeAnimation" })
                typeof(AnimatedPage).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(popup, fade);

            // All pages opened through this manager are created as children of the Canvas
            // transform.
            var manager = new PageManager(parent);

            Console.WriteLine("Open Menu (priority 0, cached) with Handler.Open<T>:");
            // The value returned here is reused at the end to check whether the cached Menu comes
            // back as the same object.
            var menu = manager.Handler.Open<MenuPage>(new PrioritizedCachedPageData(menuPrefab, true));
            Print(manager, parent);

            Console.WriteLine("Open Hud (priority 2, not cached) with Handler.Open<T>:");
            // Priority 2 is higher than Menu's 0, so going by the priority ordering the tests
            // check, Hud sorts after Menu among the children.
            manager.Handler.Open<MenuPage>(new SerializablePrioritizedCachedPageData(hudPrefab, false, 2));
            Print(manager, parent);

            Console.WriteLine("Open Popup (priority 1, not cached, animated) with PageManager.Open:");
            // The await returns only once the popup's open, and so its fade, has finished; at
            // priority 1 it sits between Menu and Hud.
            var popupPage = await manager.Open(popupPrefab, new PrioritizedCachedPageData(popupPrefab, false, 1));
            Print(manager, parent);

            Console.WriteLine("Close Menu (cached) with page.Close():");
            // Menu was opened as cached, so closing it hides it rather than destroying it, and the
            // next listing shows it as hidden.
            menu.Close();
            Print(manager, parent);

            Console.WriteLine("Close Popup (not cached) with PageManager.Close:");
            // The popup is not cached, so once its close animation ends it is destroyed and drops
            // out of the parent's children.
            await manager.Close(popupPage);
            Print(manager, parent);

            Console.WriteLine("Open Menu again (priority 3, cached):");
            var again = manager.Handler.Open<MenuPage>(new PrioritizedCachedPageData(menuPrefab, true, 3));
            // Expected to print True, because the cached Menu is reopened with the new data in
            // place of a fresh copy.
            Console.WriteLine($"  same instance as before: {ReferenceEquals(menu, again)}");
            Print(manager, parent);
        }

        private static void Print(PageManager manager, Transform parent)
        {
            // Children are read in sibling order, so the listing shows the order the manager gave
            // the pages, with inactive ones marked as hidden.
            var pages = Enumerable.Range(0, parent.childCount)
                .Select(i => parent.GetChild(i).gameObject)
                .Select(page => page.activeSelf ? page.name : $"{page.name} (hidden)");
            Console.WriteLine($"  under {parent.gameObject.name}: [{string.Join(", ", pages)}]; current page: {manager.CurrentPage?.GameObject.name ?? "none"}");
        }
    }
}
