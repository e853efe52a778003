/*
 * Raises the per-room player limit by patching, through reflection, the Steam lobby creation
 * method and the Fusion StartGame overload that takes StartGameArgs with prefixes from this class.
 * Awake first binds the MaxPlayers setting, then tries each patch on its own and logs how many of
 * the two succeeded. GetMember and SetMember read or write a field or property by name.
 */
using System;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;

namespace MorePlayersCS
{
    [BepInPlugin(Guid, "More Players", "1.0.0")]
    public partial class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// Also used as the Harmony instance id, so the patches are grouped under the plugin's id.
        /// </summary>
        public const string Guid = "examplemodder.crimesim.moreplayers";
        internal static ManualLogSource Log;
        /// <summary>
        /// Default 8, and the config description limits it to the range 2 to 32.
        /// </summary>
        internal static ConfigEntry<int> MaxPlayers;

        // Flags para acceder tanto a miembros publicos como privados.
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        void Awake()
        {
            Log = Logger;
            MaxPlayers = Config.Bind(
                "General", "MaxPlayers", 8,
                new ConfigDescription("Maximo de jugadores por sala (el juego trae 4).",
                    new AcceptableValueRange<int>(2, 32)));
            Harmony harmony = new Harmony(Guid);
            // Each patch method catches its own exceptions, so one failing does not block the
            // other; if only Fusion is found, the log reads "1/2".
            int patched = 0;
            if (PatchSteam(harmony)) patched++;
            if (PatchFusion(harmony)) patched++;
            Log.LogInfo("More Players cargado: limite = " + MaxPlayers.Value + ", parches aplicados = " + patched + "/2");
        }

        // ---------- Steam ----------
        static bool PatchSteam(Harmony harmony)
        {
            try
            {
                Type t = AccessTools.TypeByName("Steamworks.SteamMatchmaking");
                // The type is checked for null first, so when Steamworks is absent this becomes a
                // warning instead of an exception.
                MethodInfo m = t != null ? AccessTools.Method(t, "CreateLobby") : null;
                if (m == null) { Log.LogWarning("No encontre SteamMatchmaking.CreateLobby"); return false; }
                harmony.Patch(m, prefix: new HarmonyMethod(typeof(Plugin), nameof(SteamPrefix)));
                return true;
            }
            catch (Exception e) { Log.LogError("Fallo parche Steam: " + e); return false; }
        }

        static bool PatchFusion(Harmony harmony)
        {
            try
            {
                Type t = AccessTools.TypeByName("Fusion.NetworkRunner");
                if (t == null) { Log.LogWarning("No encontre Fusion.NetworkRunner"); return false; }
                int patched = 0;
                // Parcheamos la sobrecarga que recibe StartGameArgs.
                foreach (MethodInfo m in AccessTools.GetDeclaredMethods(t))
                {
                    if (m.Name != "StartGame") continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length != 1) continue;
                    if (ps[0].ParameterType.Name != "StartGameArgs") continue;
                    harmony.Patch(m, prefix: new HarmonyMethod(typeof(Plugin), nameof(FusionPrefix)));
                    patched++;
                }
                if (patched == 0) Log.LogWarning("No encontre NetworkRunner.StartGame(StartGameArgs)");
                return patched > 0;
            }
            catch (Exception e) { Log.LogError("Fallo parche Fusion: " + e); return false; }
        }

        // ---------- helpers de reflexion ----------
        static object GetMember(Type t, object o, string name)
        {
            // A field wins over a property of the same name, and null is returned both for a
            // missing member and for a null value.
            FieldInfo f = t.GetField(name, Flags);
            if (f != null) return f.GetValue(o);
            PropertyInfo p = t.GetProperty(name, Flags);
            if (p != null && p.CanRead) return p.GetValue(o, null);
            return null;
        }
        static bool SetMember(Type t, object o, string name, object value)
        {
            FieldInfo f = t.GetField(name, Flags);
            if (f != null) { f.SetValue(o, value); return true; }
            PropertyInfo p = t.GetProperty(name, Flags);
            // Returns false for a missing member or a read-only property.
            if (p != null && p.CanWrite) { p.SetValue(o, value, null); return true; }
            return false;
        }
    }
}
