// Stand-in for the Rewired input library, not the real library: each player's buttons and axes
// are set by the host; a button is "down" in the first frame it is held and "up" in the first
// frame after it is let go.
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly Players players = new Players();
    }

    public class Players
    {
        readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

        public Player GetPlayer(int playerId)
        {
            if (!byId.TryGetValue(playerId, out var p)) byId[playerId] = p = new Player();
            return p;
        }

        public void Reset() => byId.Clear();

        public void NextFrame()
        {
            foreach (var p in byId.Values) p.NextFrame();
        }
    }

    public class Player
    {
        readonly HashSet<string> held = new HashSet<string>(), now = new HashSet<string>(), before = new HashSet<string>();
        readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Host side: holds or lets go of a button from the next frame on.</summary>
        public void SetButton(string name, bool down)
        {
            if (down) held.Add(name); else held.Remove(name);
        }

        /// <summary>Host side: sets an axis value.</summary>
        public void SetAxis(string name, float value) => axes[name] = value;

        internal void NextFrame()
        {
            before.Clear();
            before.UnionWith(now);
            now.Clear();
            now.UnionWith(held);
        }

        public bool GetButton(string name) => now.Contains(name);
        public bool GetButtonDown(string name) => now.Contains(name) && !before.Contains(name);
        public bool GetButtonUp(string name) => !now.Contains(name) && before.Contains(name);
        public float GetAxisRaw(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public float GetAxis(string name) => GetAxisRaw(name);
    }
}
