/*
 * Runs after the game sets up a language and adds the mod's own translations to it. Postfix picks
 * the embedded JSON resource for the language stored in PlayerPrefs, falling back to English.
 * LoadEmbeddedJson reads that resource as UTF-8 text and JsonHelper turns it into key/value pairs.
 * Each pair is then registered through the game's non-public AddWord method. Any exception during
 * loading is logged instead of being passed on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using HarmonyLib;

namespace Heimvisir
{
    [HarmonyPatch(typeof(Localization), "SetupLanguage")]
    public static class Localization_Patch
    {

        [HarmonyPostfix]
        private static void Postfix(Localization __instance)
        {
            var asm = typeof(HeimvisirMod).Assembly;
            // This reads the player's chosen language, or "English" when none is saved. The name
            // goes straight into the resource name, so "German" becomes
            // Heimvisir.Languages.German.json.
            var lang = UnityEngine.PlayerPrefs.GetString("language", "English");
            var targetResource = $"Heimvisir.Languages.{lang}.json";
            var fallbackResource = "Heimvisir.Languages.English.json";

            // Alle verfügbaren Resources im Assembly auflisten
            var allResources = asm.GetManifestResourceNames();

            // versuche Zielressource, sonst Fallback
            string toLoad = null;
            // Checking the resource list first lets a missing language fall back to the English
            // file rather than loading nothing.
            if (Array.Exists(allResources, r => r.Equals(targetResource, StringComparison.OrdinalIgnoreCase)))
            {
                toLoad = targetResource;
            }
            else if (Array.Exists(allResources, r => r.Equals(fallbackResource, StringComparison.OrdinalIgnoreCase)))
            {
                UnityEngine.Debug.LogWarning($"[Heimvisir] Language '{lang}' not found. Use Fallback (English).");
                toLoad = fallbackResource;
            }


            if (toLoad != null)
            {
                UnityEngine.Debug.Log($"Loading data {lang}");
                try
                {
                    var keyValuePairs = LoadEmbeddedJson(toLoad);
                    foreach (var keyValuePair in keyValuePairs)
                    {
                        // Pairs are added one at a time. An exception stops the remaining pairs,
                        // and the catch below logs it.
                        AddWordDelegate(__instance, keyValuePair.Key, keyValuePair.Value);
                    }
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.LogError($"[Heimvisir] Error reading '{toLoad}':\n{ex}");
                }
            }
            else
            {
                UnityEngine.Debug.LogError($"[Heimvisir] Neither '{targetResource}' nor fallback '{fallbackResource}' were found in assembly!");
            }
        }

        // Delegate to execute the non-public method
        private static readonly Action<Localization, string, string> AddWordDelegate =
            AccessTools.MethodDelegate<Action<Localization, string, string>>(
                AccessTools.Method(typeof(Localization), "AddWord", new[] { typeof(string), typeof(string) })
            );

        /// <summary>
        /// When the resource stream is missing this returns an empty dictionary, so callers can
        /// loop over the result without a null check. Otherwise the whole resource is read as UTF-8
        /// text and parsed by JsonHelper.
        /// </summary>
        public static Dictionary<string, string> LoadEmbeddedJson(string resourceName)
        {
            // This is the mod's own assembly, the same one Postfix lists resource names from.
            var asm = Assembly.GetExecutingAssembly();
            using (var stream = asm.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    UnityEngine.Debug.LogError($"[Heimvisir] Resource '{resourceName}' nicht gefunden!");
                    return new Dictionary<string, string>();
                }

                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return JsonHelper.ParseFullTextContent(reader.ReadToEnd());
                }
            }
        }
    }
}
