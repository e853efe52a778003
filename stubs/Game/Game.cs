// Stand-in del juego con Steamworks y Photon Fusion, y de la carga del plugin por BepInEx.
using System;
using HarmonyLib;

namespace Steamworks
{
    public static class SteamMatchmaking
    {
        /// <summary>
        /// Returns the member count, whereas Steamworks.NET returns a call handle.
        /// </summary>
        public static int CreateLobby(int eLobbyType, int cMaxMembers)
        { Console.WriteLine("Lobby creado para " + cMaxMembers + " jugadores"); return cMaxMembers; }
    }
}

namespace Fusion
{
    public struct StartGameArgs
    {
        public int? PlayerCount;
    }

    public class NetworkRunner
    {
        public int? StartGame(StartGameArgs args)
        { Console.WriteLine("Sesion iniciada para " + args.PlayerCount + " jugadores"); return args.PlayerCount; }
    }
}

namespace Game
{
    public static class Program
    {
        // BepInEx crea el plugin y Unity llama a su Awake.
        public static void LoadPlugin()
        {
            object plugin = new MorePlayersCS.Plugin();
            AccessTools.Method(plugin.GetType(), "Awake").Invoke(plugin, null);
        }

        static void Main()
        {
            LoadPlugin();
            Steamworks.SteamMatchmaking.CreateLobby(0, 4);
            new Fusion.NetworkRunner().StartGame(new Fusion.StartGameArgs { PlayerCount = 4 });
        }
    }
}
