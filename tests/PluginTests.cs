/*
 * Runs the Heimvisir plug-in's startup once and checks its effects through the stub engine and mod
 * loader. PluginFixture clears any old config folder, calls the non-public Awake by reflection and
 * keeps what it printed. The Plugin collection hands that one fixture to every test. Each test
 * first resets the language to English and turns no-map mode on, because tests change that shared
 * static state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using HarmonyLib;
using Heimvisir;
using UnityEngine;
using Xunit;

// Loads the plug-in once, as the mod loader does: Harmony patches are process-wide.
public class PluginFixture
{
    public readonly string Log;

    public PluginFixture()
    {
        // Removing an old folder makes Awake write the config with its defaults, so the Turnrate =
        // 2 check cannot see a value left by an earlier run.
        if (Directory.Exists("BepInEx"))
            Directory.Delete("BepInEx", true);
        // The stub logger writes to Console, so output is redirected into a string for the log
        // assertions and the previous writer is put back afterwards.
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        typeof(HeimvisirMod).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new HeimvisirMod(), null);
        Console.SetOut(console);
        Log = output.ToString();
    }
}

/// <summary>
/// Tests in one xUnit collection share this single fixture and run one after another, which the
/// shared statics here need.
/// </summary>
[CollectionDefinition("Plugin")]
public class PluginCollection : ICollectionFixture<PluginFixture> { }

[Collection("Plugin")]
public class PluginTests
{
    private readonly PluginFixture plugin;

    public PluginTests(PluginFixture plugin)
    {
        this.plugin = plugin;
        PlayerPrefs.SetString("language", "English");
        Localization.instance.SetupLanguage("English");
        Game.m_noMap = true;
    }

    [Fact]
    public void AwakeWritesConfigAndAppliesPatches()
    {
        string path = Path.GetFullPath(Path.Combine("BepInEx", "config", "Eldevia.Heimvisir.cfg"));
        Assert.Contains("Config-Pfad laut BepInEx: " + path, plugin.Log);
        Assert.Matches(@"^\[General\]\n## [^\n]*\nTurnrate = 2\n", File.ReadAllText(path));
        // Names are sorted so the check does not depend on patch order, and it fails if any other
        // method is patched.
        var patched = Harmony.GetAllPatchedMethods().Select(m => m.DeclaringType.Name + "." + m.Name).OrderBy(n => n);
        Assert.Equal(new[] { "Localization.SetupLanguage", "Vegvisir.GetHoverText", "Vegvisir.Interact" }, patched);
    }

    [Fact]
    public void WordsComeInPlayersLanguageWithEnglishFallback()
    {
        PlayerPrefs.SetString("language", "German");
        Localization.instance.SetupLanguage("German");
        Assert.Equal("Du blickst nun zu den Opfersteinen", Localization.instance.Localize("$Heimvisir_Message"));
        // French has no entry, so the English text is expected back.
        PlayerPrefs.SetString("language", "French");
        Localization.instance.SetupLanguage("French");
        Assert.Equal("You now face the Sacrificial Stones", Localization.instance.Localize("$Heimvisir_Message"));
    }

    [Fact]
    public void HoverTextGainsHintOnlyInNoMapWorlds()
    {
        var stone = new Vegvisir { m_name = "Waystone" };
        Game.m_noMap = false;
        string own = stone.GetHoverText();
        Assert.Equal("Waystone\n[<color=yellow><b>E</b></color>] Use", own);
        Game.m_noMap = true;
        Assert.Equal(own + "\n[<color=yellow><b>Left Shift + E</b></color>] Face the Sacrificial Stones", stone.GetHoverText());
        // A stone with no name gives an empty hover text, even with no-map mode on.
        Assert.Equal("", new Vegvisir().GetHoverText());
    }

    private static (Vegvisir, Humanoid) World(params Vector3[] temples)
    {
        ZoneSystem.instance.m_locationInstances.Clear();
        foreach (var position in temples)
            ZoneSystem.instance.m_locationInstances.Add(new ZoneSystem.LocationInstance { m_name = "StartTemple", m_position = position });
        var stone = new Vegvisir { m_name = "Waystone" };
        stone.transform.position = new Vector3(0, 0, 10);
        var player = new Humanoid();
        player.transform.position = new Vector3(-400, 0, 30);
        return (stone, player);
    }

    [Fact]
    public void AltUseTurnsPlayerLevelTowardTempleNearestTheStone()
    {
        // The other temple lies nearer the player than the stone's does.
        var (stone, player) = World(new Vector3(-500, 0, 0), new Vector3(0, 9, 30));
        // The stone at (0,0,10) is about 21.9 from the temple at (0,9,30) and about 500 from
        // (-500,0,0), so that temple is chosen. From the player at (-400,0,30) it lies at
        // (400,9,0), and with height dropped this normalizes to (1,0,0).
        Assert.True(stone.Interact(player, false, true));
        Assert.Equal(new Vector3(1, 0, 0), player.m_lookDir);
        Assert.Equal("You now face the Sacrificial Stones", player.m_lastMessage);
    }

    [Fact]
    public void HoldPlainUseAndMapWorldsRunTheGamesOwnUse()
    {
        var (stone, player) = World(new Vector3(0, 9, 30));
        // Holding use returns false and leaves no message. Plain use, and alt-use in a world with
        // a map, both give the game's own reveal message and never turn the player.
        Assert.False(stone.Interact(player, true, true));
        Assert.Null(player.m_lastMessage);
        Assert.True(stone.Interact(player, false, false));
        Assert.Equal("A location has been revealed", player.m_lastMessage);
        Game.m_noMap = false;
        player.m_lastMessage = null;
        Assert.True(stone.Interact(player, false, true));
        Assert.Equal("A location has been revealed", player.m_lastMessage);
        Assert.Equal(default, player.m_lookDir);
    }

    [Fact]
    public void AltUseWithoutTempleStillSucceedsWithoutTurning()
    {
        var (stone, player) = World();
        Assert.True(stone.Interact(player, false, true));
        // With no temple the player is not turned and gets no message, yet the interaction still
        // counts as done.
        Assert.Equal(default, player.m_lookDir);
        Assert.Null(player.m_lastMessage);
    }
}
