/*
 * Plugin entry point: on load it logs where BepInEx keeps the config file, binds the Turnrate
 * setting, writes the config file and then applies every Harmony patch in this assembly.
 */
using HarmonyLib;
using BepInEx;
using BepInEx.Configuration;


namespace Heimvisir
{
    [BepInPlugin("Eldevia.Heimvisir", "Heimvisir Mod", "1.0.0")]
    public class HeimvisirMod : BaseUnityPlugin
    {
        public static string MOD_NAME = "Heimvisir";

        private readonly Harmony harmony = new Harmony("Heimvisir");

        public static ConfigEntry<float> Turnrate;

        private void Awake()
        {
            Logger.LogInfo("Config-Pfad laut BepInEx: " + Config.ConfigFilePath);

            InitConfig();
            // Saving right after binding makes sure the Turnrate entry, with its default of 2, is
            // present in the file.
            Config.Save();
            harmony.PatchAll();
        }

        public void InitConfig()
        {

            Turnrate = Config.Bind<float>("General", "Turnrate", 2f, "Multiplikator für die Turnrate.");
        }

    }
}
