/*
 * Test doubles shared by the page tests. GateData carries a task that pages and modules await, and
 * TestPage counts its lifecycle calls. LogAnimatedPage and LogModule record animation hooks and
 * plays in a single list, so tests can assert their exact order. Scene builds a fresh parent with
 * a manager, and builds prefabs, including an animated one whose module is wired in the same way
 * the inspector would do it.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Mosaic.Pages.Runtime.Core;
using Mosaic.Pages.Runtime.Modules.Animation.Abstractions;
using Mosaic.Pages.Runtime.Pages;
using Mosaic.Pages.Runtime.Pages.Abstractions;
using UnityEngine;

namespace Mosaic.Pages.Tests
{
    /// <summary>
    /// Page data whose Gate the test pages await in OnOpen, OnClose and their animations.
    /// </summary>
    public class GateData : PrioritizedCachedPageData
    {
        /// <summary>
        /// Read at the moment each hook runs, so replacing it between open and close makes only the
        /// later calls wait.
        /// </summary>
        public Task Gate = Task.CompletedTask;
        public GateData(GameObject prefab, bool shouldCache = false, int priority = 0) : base(prefab, shouldCache, priority) { }
        /// <summary>
        /// Data that is not GateData gives back a completed task, so such pages never wait.
        /// </summary>
        public static Task Of(IPage page) => (page.Data as GateData)?.Gate ?? Task.CompletedTask;
    }

    public class TestPage : Page
    {
        public int Initialized { get; private set; }
        public int Opened { get; private set; }
        public int Closed { get; private set; }

        public override void Initialize() => Initialized++;
        /// <summary>
        /// The counter goes up before the gate is returned, so it counts calls that have started
        /// even while they are still waiting.
        /// </summary>
        public override Task OnOpen() { Opened++; return GateData.Of(this); }
        public override Task OnClose() { Closed++; return GateData.Of(this); }
    }

    public class LogAnimatedPage : AnimatedPage
    {
        public List<string> Log { get; } = new();
        protected override void OnOpenAnimationStart() => Log.Add("open start");
        protected override void OnOpenAnimationComplete() => Log.Add("open complete");
        protected override void OnCloseAnimationStart() => Log.Add("close start");
        protected override void OnCloseAnimationComplete() => Log.Add("close complete");
    }

    public class LogModule : PageAnimationModule
    {
        /// <summary>
        /// A public field, so Instantiate carries its value over to each copy made from the prefab.
        /// </summary>
        public bool Throws;

        protected override async Task OnPlay()
        {
            // Looks up the page on its own object, so after instantiation it logs to the copy's
            // list, not the prefab's.
            var page = gameObject.GetComponent<LogAnimatedPage>();
            page.Log.Add("play");
            await GateData.Of(page);
            // The throw comes after the log entry and the gate, so a failing play still shows up
            // as "play".
            if (Throws) throw new System.InvalidOperationException("animation failed");
        }
    }

    public static class Scene
    {
        public static (PageManager, Transform) NewManager()
        {
            // A new parent for each call keeps child counts separate between tests.
            var parent = new GameObject("Pages").transform;
            return (new PageManager(parent), parent);
        }

        public static GameObject Prefab<T>(string name) where T : Component
        {
            var prefab = new GameObject(name);
            prefab.AddComponent<T>();
            return prefab;
        }

        public static GameObject AnimatedPrefab(bool throws = false)
        {
            // The module reference is set on the prefab's page; when a copy is instantiated, this
            // reference is redirected to the copy's own module.
            var prefab = Prefab<LogAnimatedPage>("Animated");
            var module = prefab.AddComponent<LogModule>();
            module.Throws = throws;
            // In Unity the inspector fills these serialized fields; here they are set as its serializer would.
            foreach (var name in new[] { "openAnimation", "closeAnimation" })
                typeof(AnimatedPage).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(prefab.GetComponent<LogAnimatedPage>(), module);
            return prefab;
        }
    }
}
