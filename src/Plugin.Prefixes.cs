/*
 * Replaces the player count of a Steam lobby and a Fusion session with MaxPlayers.Value, logging
 * the old and new counts.
 */
namespace MorePlayersCS
{
    public partial class Plugin
    {
        static void SteamPrefix(ref int cMaxMembers)
        {
            Log.LogInfo("Lobby Steam: " + cMaxMembers + " -> " + MaxPlayers.Value);
            cMaxMembers = MaxPlayers.Value;
        }

        // StartGameArgs es un struct: se cambia en su caja de __args.
        static void FusionPrefix(object[] __args)
        {
            object args = __args[0];
            object before = GetMember(args.GetType(), args, "PlayerCount");
            // If SetMember fails, it only warns and returns, so the call keeps its own count.
            if (!SetMember(args.GetType(), args, "PlayerCount", MaxPlayers.Value)) { Log.LogWarning("No encontre StartGameArgs.PlayerCount"); return; }
            Log.LogInfo("Sesion Fusion: " + before + " -> " + MaxPlayers.Value);
        }
    }
}
