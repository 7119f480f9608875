// Stand-in for Unity's Resources (UnityEngine): there is no art or data folder, so loads find nothing unless the host registered an asset under that path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        static Resources()
        {
            Engine.OnReset += assets.Clear;
        }

        /// <summary>Makes an asset loadable at a path, as a Resources folder would hold it.</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            return assets.TryGetValue(path, out Object asset) && asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var operation = new AsyncOperation();
            operation.Complete();
            return operation;
        }
    }
}
