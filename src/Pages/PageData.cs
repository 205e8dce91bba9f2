/*
 * Provides two page data types that each carry a prefab, a caching flag and a priority, so the
 * extension helpers find both settings. The first is built in code and has settable properties;
 * the second is serialized by Unity and exposes its values read-only.
 */
using System;
using UnityEngine;

namespace Mosaic.Pages.Runtime.Pages
{
    public class PrioritizedCachedPageData : Abstractions.IPageData, Abstractions.ICachablePage, Abstractions.IPrioritizablePage
    {
        #region Public Fields
        public GameObject Prefab { get; set; }
        public bool ShouldCache { get; set; }
        public int Priority { get; set; }
        #endregion // Public Fields

        public PrioritizedCachedPageData(GameObject prefab, bool shouldCache, int priority = 0)
        {
            // A null prefab is rejected here; priority is 0 when the caller omits it.
            Prefab = prefab ?? throw new ArgumentNullException(nameof(prefab));
            ShouldCache = shouldCache;
            Priority = priority;
        }
    }

    /// <summary>
    /// Lets Unity serialize the private fields below, so this data can be edited in the Inspector
    /// when it is a field of a component.
    /// </summary>
    [Serializable]
    public class SerializablePrioritizedCachedPageData : Abstractions.IPageData, Abstractions.ICachablePage, Abstractions.IPrioritizablePage
    {
        #region Serialize Fields
        [SerializeField] private GameObject prefab;
        [SerializeField] private bool shouldCache;
        [SerializeField] private int priority;
        #endregion // Serialize Fields

        #region Public Fields
        /// <summary>
        /// Read-only; the values come from the constructor or from Unity serialization.
        /// </summary>
        public GameObject Prefab => prefab;
        public bool ShouldCache => shouldCache;
        public int Priority => priority;
        #endregion // Public Fields

        public SerializablePrioritizedCachedPageData(GameObject prefab, bool shouldCache, int priority = 0)
        {
            this.prefab = prefab ?? throw new ArgumentNullException(nameof(prefab));
            this.shouldCache = shouldCache;
            this.priority = priority;
        }
    }
}
