// Stand-ins for Unity's Addressables, which loads assets by key, and for the imported SceneManagement namespace.
namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public static Dictionary<object, object> Assets = [];

        public static AssetHandle<T> LoadAssetAsync<T>(object key) => new(key);
    }

    public class AssetHandle<T>(object key)
    {
        public T WaitForCompletion() => (T)Addressables.Assets[key];
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager { }
}
