/*
 * Turns one line of a command script into simulated input or a game action, then steps the world
 * by whole frames so the effect lands before the next line is read. Run strips comments, splits
 * words, picks the player and dispatches on the first word. Wait and Frames advance time, and Show
 * prints what is on screen. Words and Number check arguments and throw ArgumentException, which
 * Program catches and reports so the script continues.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The host's commands: input, time, the level parts that are not in this code, and show.</summary>
    public static class Commands
    {
        public static void Run(string line)
        {
            // Everything from a '#' on is a comment, so a blank or comment-only line is dropped by
            // the empty check below.
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            if (words.Count == 0) return;
            string command = words[0];
            words.RemoveAt(0);
            var player = Rewired.ReInput.players.GetPlayer(0);
            // A "p2" right after the command drives the second player (index 1); without it, input
            // goes to player index 0.
            if (words.Count > 0 && words[0] == "p2")
            {
                player = Rewired.ReInput.players.GetPlayer(1);
                words.RemoveAt(0);
            }
            switch (command)
            {
                case "wait":
                    Wait(Number(words, 0));
                    break;
                case "press":
                    // Words only checks that a name is present and returns words[0]. The button is
                    // down for one frame and up for one, so a press costs two frames.
                    player.SetButton(Words(words, 1), true);
                    Frames(1);
                    player.SetButton(words[0], false);
                    Frames(1);
                    break;
                case "hold":
                    // "hold jump 0.5" needs a name and a duration: the button stays down for
                    // Wait(0.5), then is released for a frame.
                    player.SetButton(Words(words, 2), true);
                    Wait(Number(words, 1));
                    player.SetButton(words[0], false);
                    Frames(1);
                    break;
                case "axis":
                    // The last two words are the value and the seconds, and everything before them
                    // is the axis name, so names with spaces work: "axis Move Horizontal 1 0.5"
                    // holds "Move Horizontal" at 1 for half a second. With fewer than two words,
                    // Number gets a negative index and throws.
                    string axis = string.Join(" ", words.Take(words.Count - 2));
                    player.SetAxis(axis, Number(words, words.Count - 2));
                    Wait(Number(words, words.Count - 1));
                    player.SetAxis(axis, 0);
                    Frames(1);
                    break;
                case "key":
                    Input.PressKey(Words(words, 1));
                    Frames(1);
                    break;
                case "click":
                    var level = World.All<LevelController>().FirstOrDefault() ?? throw new ArgumentException("click: no level here");
                    if (Words(words, 1) == "resume") level.unPauseGame();
                    else if (words[0] == "menu") level.ReturnToMenu();
                    else throw new ArgumentException("click: resume or menu");
                    Frames(1);
                    break;
                case "kill":
                    // The count is truncated ("kill 2.7" kills twice), and zero or less kills
                    // nothing but still steps a frame.
                    for (int i = words.Count > 0 ? (int)Number(words, 0) : 1; i > 0; i--) Levels.Kill();
                    Frames(1);
                    break;
                case "stone":
                    Levels.Stone();
                    Frames(1);
                    break;
                case "show":
                    Show();
                    break;
                default:
                    throw new ArgumentException("unknown command: " + command);
            }
        }

        /// <summary>
        /// Math.Round sends halves to even, so a wait of exactly half a step (or less) runs zero
        /// frames.
        /// </summary>
        public static void Wait(float seconds) => Frames((int)Math.Round(seconds / World.FrameStep));

        public static void Frames(int count)
        {
            // Stops early once a quit is requested, so a long wait does not run past the game's
            // end.
            for (int i = 0; i < count && !World.QuitRequested; i++) World.Step();
        }

        static void Show()
        {
            // Newlines are flattened so each enabled, non-empty text prints on one line.
            foreach (var text in World.All<Text>().Where(t => t.enabled && t.text != ""))
                World.Print("text " + text.name + ": " + text.text.Replace("\r\n", " ").Replace("\n", " "));
            var lc = World.All<LevelController>().FirstOrDefault();
            if (lc != null)
                World.Print($"level score={lc.currentScore} p1HP={lc.player1HP} p2HP={lc.player2HP} p1Ult={lc.p1UltCharge} p2Ult={lc.p2UltCharge} enemiesDead={lc.enemiesDead}");
        }

        static string Words(System.Collections.Generic.List<string> words, int count)
        {
            if (words.Count < count) throw new ArgumentException("missing arguments");
            return words[0];
        }

        static float Number(System.Collections.Generic.List<string> words, int index)
        {
            // The invariant culture makes "0.5" parse under any system locale, while "0,5" is
            // rejected.
            if (index < 0 || index >= words.Count || !float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
                throw new ArgumentException("expected a number");
            return f;
        }
    }
}
