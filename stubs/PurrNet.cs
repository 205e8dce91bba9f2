// Stand-in for PurrNet's UnityProxy, which is not to be had here: it hands on to the engine stand-in.
using UnityEngine;

namespace PurrNet
{
    public static class UnityProxy
    {
        public static GameObject Instantiate(GameObject original, Transform parent) => Object.Instantiate(original, parent);
        public static void Destroy(Object obj) => Object.Destroy(obj);
    }
}
