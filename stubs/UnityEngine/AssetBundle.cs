// Stand-in for Unity's asset bundles and texture downloads (AssetBundle, AssetBundleRequest,
// Caching, UnityWebRequestAssetBundle/Texture, DownloadHandlerAssetBundle/Texture): the request
// is real HTTP; a bundle is a placeholder whose downloaded content is its name, and LoadAsset by
// name gives a blank object of the asked type named after it; a texture takes its size from the
// downloaded image.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public partial class AssetBundle : Object
    {
        readonly List<Object> loaded = new List<Object>();

        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public Object LoadAsset(string name, Type type)
        {
            Object asset;
            if (type == typeof(GameObject))
            {
                var go = new GameObject(name);
                // An asset, not a scene object: it outlives scene loads as assets do.
                go.persistent = true;
                asset = go;
            }
            else if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null && !typeof(Component).IsAssignableFrom(type))
            {
                asset = (Object)Activator.CreateInstance(type);
                asset.name = name;
            }
            else return null;
            loaded.Add(asset);
            return asset;
        }

        /// <summary>The bundle is gone afterwards; with true the assets loaded from it go too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object asset in loaded) DestroyImmediate(asset);
            DestroyImmediate(this);
        }
    }

    public partial class AssetBundleRequest : AsyncOperation { }

    public static partial class Caching
    {
        public static bool ready => true;
    }
}

namespace UnityEngine.Networking
{
    public partial class DownloadHandlerAssetBundle : DownloadHandler
    {
        AssetBundle bundle;
        public AssetBundle assetBundle => bundle;

        internal override void Receive(byte[] body)
        {
            base.Receive(body);
            string name = Encoding.UTF8.GetString(body).Trim();
            bundle = name.Length == 0 ? null : new AssetBundle { name = name };
        }

        public static AssetBundle GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAssetBundle)?.assetBundle;
    }

    public partial class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D image;
        /// <summary>The downloaded image; bytes that are no PNG or JPEG leave a 2x2 blank, as a failed decode does.</summary>
        public Texture2D texture => image;

        internal override void Receive(byte[] body)
        {
            base.Receive(body);
            image = new Texture2D(2, 2);
            image.LoadImage(body);
        }

        public static Texture2D GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerTexture)?.texture;
    }

    public static partial class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri) =>
            new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAssetBundle(), null);
    }

    public static partial class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) =>
            new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(), null);
    }
}
