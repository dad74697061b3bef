// Stand-in for the BepInEx mod loader: the plug-in attribute, base class, logger and config file
// that the plug-in uses, doing plain work.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BepInEx.Configuration;
using BepInEx.Logging;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public readonly string GUID, Name, Version;

        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID; this.Name = Name; this.Version = Version;
        }
    }

    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected ManualLogSource Logger { get; }
        public ConfigFile Config { get; }

        protected BaseUnityPlugin()
        {
            var info = (BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin));
            Logger = new ManualLogSource(info.Name);
            // The path here is relative to the working directory, while BepInEx puts config files
            // under its own config folder in the game directory.
            Config = new ConfigFile(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        private readonly string sourceName;

        public ManualLogSource(string sourceName) => this.sourceName = sourceName;

        /// <summary>
        /// Writes straight to the console, unlike BepInEx, which passes log events to its
        /// registered listeners.
        /// </summary>
        public void LogInfo(object data) => Console.WriteLine($"[Info   :{sourceName}] {data}");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        public T Value { get; set; }
    }

    public class ConfigFile
    {
        // Values read from the file by "section.key", and every bound entry's lines by section.
        private readonly Dictionary<string, string> stored = new Dictionary<string, string>();
        private readonly List<(string Section, Func<string> Lines)> entries = new List<(string, Func<string>)>();

        public string ConfigFilePath { get; }

        public ConfigFile(string path)
        {
            ConfigFilePath = Path.GetFullPath(path);
            string section = "";
            foreach (var line in File.Exists(ConfigFilePath) ? File.ReadAllLines(ConfigFilePath) : new string[0])
            {
                var parts = line.Split(new[] { '=' }, 2);
                if (line.StartsWith("["))
                    section = line.Trim('[', ']');
                else if (!line.StartsWith("#") && parts.Length == 2)
                    stored[section + "." + parts[0].Trim()] = parts[1].Trim();
            }
        }

        /// <summary>
        /// Unlike BepInEx, binding does not save the file, and setting Value later does not save it
        /// either; only Save writes the file.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            var entry = new ConfigEntry<T> { Value = defaultValue };
            if (stored.TryGetValue(section + "." + key, out var text))
                entry.Value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            entries.Add((section, () => $"## {description}\n{key} = {Convert.ToString(entry.Value, CultureInfo.InvariantCulture)}\n"));
            return entry;
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath));
            File.WriteAllText(ConfigFilePath, string.Concat(entries.GroupBy(e => e.Section)
                .Select(s => $"[{s.Key}]\n" + string.Concat(s.Select(e => e.Lines() + "\n")))));
        }
    }
}
