using UnityEngine;

namespace Host
{
    /// <summary>The levels, the interlude and the credits (scenes 4 to 12).</summary>
    public static class Levels
    {
        public static void Build(int index) { }

        /// <summary>One enemy's death: the part of the levels that is not in this code.</summary>
        public static void Kill() { }

        /// <summary>The boss's stone breaks.</summary>
        public static void Stone() { }
    }
}
