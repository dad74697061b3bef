// Plays the host's part: loads the plug-in as the mod loader does, then the game's side.
// Usage: dotnet run --project example -- [language] [map]
using System.Reflection;
using Heimvisir;
using UnityEngine;

var mod = new HeimvisirMod();
// Awake is non-public, so it is found with Instance and NonPublic binding flags and invoked with
// no arguments.
typeof(HeimvisirMod).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(mod, null);

string language = args.Length > 0 ? args[0] : "English";
PlayerPrefs.SetString("language", language);
Localization.instance.SetupLanguage(language);

// The map is on only when the second argument is exactly "map"; otherwise m_noMap is true.
Game.m_noMap = !(args.Length > 1 && args[1] == "map");
// From the stone at (50,0,50), this temple is about 70.9 away and the next is about 777.8 away.
ZoneSystem.instance.m_locationInstances.Add(new ZoneSystem.LocationInstance { m_name = "StartTemple", m_position = new Vector3(100, 5, 0) });
ZoneSystem.instance.m_locationInstances.Add(new ZoneSystem.LocationInstance { m_name = "StartTemple", m_position = new Vector3(-500, 0, -500) });
var stone = new Vegvisir { m_name = "Waystone" };
stone.transform.position = new Vector3(50, 0, 50);
var player = new Humanoid();
player.transform.position = new Vector3(40, 2, 50);

System.Console.WriteLine("Hover text:\n" + stone.GetHoverText());
// Passes hold false and alt true; the game's own Interact ignores alt.
System.Console.WriteLine("Alt-use returns " + stone.Interact(player, false, true));
System.Console.WriteLine($"Player looks toward {player.m_lookDir}, message: {player.m_lastMessage}");
