// Stands in for the project's prefab assets that the game loads by path (Resources.Load): the host
// builds each one as the project holds it (a GameObject tree, its components and serialized
// fields). A built prefab stays out of the scene, as an asset does: no Awake, no Update, not found
// by Find; Instantiate copies it into the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>The prefab assets by Resources path.</summary>
        public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// Builds the prefab at `path`: `build` fills the root; objects it creates at the top level
        /// (such as the blanks of Fill) become the root's children, so copies get their own.
        /// </summary>
        public static GameObject Prefab(string path, Action<GameObject> build)
        {
            var outer = loading;
            loading = new List<Component>();
            int first = GameObjects.Count;
            var root = new GameObject(System.IO.Path.GetFileName(path));
            try { build(root); }
            finally { loading = outer; }
            foreach (GameObject go in GameObjects.Skip(first).ToList())
            {
                if (go != root && go.transform.parent == null) go.transform.SetParent(root.transform, false);
                GameObjects.Remove(go);
                behaviours.RemoveAll(b => b.gameObject == go);
            }
            return Prefabs[path] = root;
        }
    }
}
