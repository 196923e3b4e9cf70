// Stand-in for the BepInEx plugin loader: the plugin attribute and BaseUnityPlugin with its console log.
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string Name;

        public BepInPlugin(string GUID, string Name, string Version) => this.Name = Name;
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        protected LogSource Logger => new(GetType().GetCustomAttribute<BepInPlugin>().Name);
    }

    public class LogSource(string name)
    {
        public void LogInfo(object data) => Console.WriteLine($"[Info   :{name}] {data}");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile { }
}
