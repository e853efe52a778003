// Stand-in de BepInEx 5, el cargador de mods: solo lo que usa el plugin.
using System;
using System.IO;
using BepInEx.Configuration;
using BepInEx.Logging;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string GUID, Name;
        public BepInPlugin(string guid, string name, string version) { GUID = guid; Name = name; }
    }

    public abstract class BaseUnityPlugin
    {
        protected ManualLogSource Logger;
        protected ConfigFile Config;

        protected BaseUnityPlugin()
        {
            BepInPlugin info = (BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin));
            Logger = new ManualLogSource { Name = info.Name };
            Config = new ConfigFile { Path = "BepInEx/config/" + info.GUID + ".cfg" };
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public string Name;
        public void LogInfo(object data) { Console.WriteLine("[Info: " + Name + "] " + data); }
        public void LogWarning(object data) { Console.WriteLine("[Warning: " + Name + "] " + data); }
        public void LogError(object data) { Console.WriteLine("[Error: " + Name + "] " + data); }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        public string Path;

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription description)
        {
            object value = defaultValue;
            if (File.Exists(Path))
                foreach (string line in File.ReadAllLines(Path))
                {
                    string[] kv = line.Split('=');
                    // The section argument is ignored and any line with a matching key counts,
                    // unlike BepInEx, which looks the key up under its [Section] header.
                    if (kv.Length == 2 && kv[0].Trim() == key) value = Convert.ChangeType(kv[1].Trim(), typeof(T));
                }
            // A null description throws here, while BepInEx allows it to be null.
            return new ConfigEntry<T> { Value = (T)description.AcceptableValues.Clamp(value) };
        }
    }

    public class ConfigEntry<T>
    {
        public T Value;
    }

    public class ConfigDescription
    {
        public AcceptableValueBase AcceptableValues;
        public ConfigDescription(string description, AcceptableValueBase acceptableValues) { AcceptableValues = acceptableValues; }
    }

    public class AcceptableValueBase
    {
        public IComparable Min, Max;
        public object Clamp(object value) { return Min.CompareTo(value) > 0 ? Min : Max.CompareTo(value) < 0 ? Max : value; }
    }

    public class AcceptableValueRange<T> : AcceptableValueBase where T : IComparable
    {
        public AcceptableValueRange(T minValue, T maxValue) { Min = minValue; Max = maxValue; }
    }
}
