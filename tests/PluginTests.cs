/*
 * Each test writes or deletes the plugin's config file, loads the plugin, then checks what the
 * patched game calls receive.
 */
using System;
using System.IO;
using Fusion;
using HarmonyLib;
using Steamworks;
using Xunit;

public class PluginTests
{
    static void Start(string maxPlayers)
    {
        string cfg = "BepInEx/config/" + MorePlayersCS.Plugin.Guid + ".cfg";
        Directory.CreateDirectory("BepInEx/config");
        if (maxPlayers == null) File.Delete(cfg); else File.WriteAllText(cfg, "MaxPlayers = " + maxPlayers);
        Game.Program.LoadPlugin();
    }

    /// <summary>
    /// The cases expect 8 with no file and a written value that is inside the range, with 1 raised
    /// to 2 and 40 lowered to 32 by clamping.
    /// </summary>
    [Theory]
    [InlineData(null, 8)]
    [InlineData("12", 12)]
    [InlineData("1", 2)]
    [InlineData("40", 32)]
    public void LobbyYSesionTomanElLimite(string maxPlayers, int expected)
    {
        Start(maxPlayers);
        Assert.Equal(expected, SteamMatchmaking.CreateLobby(0, 4));
        Assert.Equal(expected, new NetworkRunner().StartGame(new StartGameArgs { PlayerCount = 4 }));
    }

    [Fact]
    public void SinPlayerCountAvisaYNoCambiaLaLlamada()
    {
        Start(null);
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // An int in place of StartGameArgs has no PlayerCount, which forces the warning path.
        object[] args = { 4 };
        AccessTools.Method(typeof(MorePlayersCS.Plugin), "FusionPrefix").Invoke(null, new object[] { args });
        Assert.Equal(4, args[0]);
        Assert.Contains("No encontre StartGameArgs.PlayerCount", output.ToString());
    }
}
