// Stand-in for the game: the classes and members that the plug-in patches and calls, doing plain
// work, in the global namespace as the game has them.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class Game
{
    public static bool m_noMap;
}

public class Localization
{
    public static Localization instance { get; } = new Localization();

    private readonly Dictionary<string, string> words = new Dictionary<string, string>();

    // Clears the word table and adds the game's own words for the language.
    public void SetupLanguage(string language)
    {
        words.Clear();
        AddWord("KEY_Use", "E");
        AddWord("KEY_AltPlace", "Left Shift");
        AddWord("piece_use", "Use");
        AddWord("piece_register_location", "A location has been revealed");
    }

    private void AddWord(string key, string value) => words[key] = value;

    // Replaces each $word that the table holds; others stay as they are.
    public string Localize(string text) =>
        Regex.Replace(text, @"\$(\w+)", m => words.TryGetValue(m.Groups[1].Value, out var word) ? word : m.Value);
}

public class MessageHud
{
    public enum MessageType { TopLeft, Center }
}

public class Humanoid : MonoBehaviour
{
    public Vector3 m_lookDir;
    public string m_lastMessage;

    public void SetLookDir(Vector3 dir) => m_lookDir = dir;

    public void Message(MessageHud.MessageType type, string msg)
    {
        m_lastMessage = Localization.instance.Localize(msg);
        Console.WriteLine($"[{type}] {m_lastMessage}");
    }
}

public class Vegvisir : MonoBehaviour
{
    public string m_name = "";

    public string GetHoverText() => string.IsNullOrEmpty(m_name) ? ""
        : Localization.instance.Localize(m_name + "\n[<color=yellow><b>$KEY_Use</b></color>] $piece_use");

    // The game's own use: nothing on hold, else it tells the character and reports success.
    public bool Interact(Humanoid character, bool hold, bool alt)
    {
        if (hold)
            return false;
        character.Message(MessageHud.MessageType.Center, "$piece_register_location");
        return true;
    }
}

public class ZoneSystem
{
    public static ZoneSystem instance { get; } = new ZoneSystem();

    public struct LocationInstance
    {
        public string m_name;
        public Vector3 m_position;
    }

    public readonly List<LocationInstance> m_locationInstances = new List<LocationInstance>();

    public bool FindClosestLocation(string name, Vector3 point, out LocationInstance closest)
    {
        closest = default;
        float best = float.MaxValue;
        foreach (var location in m_locationInstances)
        {
            if (location.m_name != name)
                continue;
            float distance = (location.m_position - point).magnitude;
            if (distance < best)
            {
                best = distance;
                closest = location;
            }
        }
        return best < float.MaxValue;
    }
}
