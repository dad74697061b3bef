/*
 * Takes over the Vegvisir's alternate interaction in no-map worlds. It turns the player toward the
 * nearest StartTemple location, shows a centered message and skips the game's own Interact.
 */
using HarmonyLib;
using UnityEngine;


namespace Heimvisir
{
    [HarmonyPatch(typeof(Vegvisir), "Interact")]
    public class Vegvisir_Interact_Patch
    {
       
        [HarmonyPrefix]
        public static bool Prefix(Vegvisir __instance, Humanoid character, bool hold, bool alt, ref bool __result)
        {
            // Held presses, normal presses and worlds with a map all fall through to the original
            // Interact.
            if(hold || !alt || !Game.m_noMap)
                return true;

            ZoneSystem.LocationInstance locationInstance;

            if (ZoneSystem.instance.FindClosestLocation("StartTemple", __instance.transform.position, out locationInstance))
            {
                Vector3 lookDir = locationInstance.m_position - character.transform.position;
                // Setting y to zero keeps the look direction horizontal, so the character turns
                // without tilting up or down.
                lookDir.y = 0;
                character.SetLookDir(lookDir.normalized);
                character.Message(MessageHud.MessageType.Center, "$Heimvisir_Message");
            }

            // The interaction counts as handled even when no StartTemple is found.
            __result = true;
            return false;    // Prefix returns false, so real method won't execute


        }
    

    }  

}
