/*
 * Adds a hint line for the alternate-use key combination to the Vegvisir hover text, but only in
 * worlds without a map.
 */
using System;
using HarmonyLib;


namespace Heimvisir
{
    [HarmonyPatch(typeof(Vegvisir), "GetHoverText")]
    public static class Vegvisir_GetHoverText_Patch
    {
        
       

        public static void Postfix(ref string __result)
        {
            // The text stays unchanged when a map is available or when the original text is null
            // or empty.
            if ((!Game.m_noMap) || (String.IsNullOrEmpty(__result)))
                return;

            string strKeyUse = Localization.instance.Localize("$KEY_Use");
            string strKeyAltPlace = Localization.instance.Localize("$KEY_AltPlace");

            // Localize runs over the whole string so that the $Heimvisir_Sacrificial_Stones token
            // is also translated.
            string toAppend = Localization.instance.Localize("\n[<color=yellow><b>" + strKeyAltPlace + " + " + strKeyUse + "</b></color>] $Heimvisir_Sacrificial_Stones");

            __result += toAppend;

        }
    }
}
