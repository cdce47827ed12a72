using System;
using UnityEngine;

namespace Host
{
    /// <summary>The players of a level, by the hero each picked.</summary>
    public static class Heroes
    {
        // By character id: 1 knight, 2 barbarian, 3 sorcerer, 4 tinkerer, 5 ranger, 6 thief.
        static readonly Type[] player1 = { null, typeof(Warrior), null, typeof(Sorc), typeof(Tinkerer), typeof(Centaur), typeof(Rogue) };
        static readonly Type[] player2 = { null, typeof(P2Warrior), typeof(P2Barb), typeof(P2Sorc), typeof(P2Tinkerer), null, typeof(P2Rogue) };

        /// <summary>
        /// Player 1 or 2, tagged "Player1" / "Player2", standing with its feet at the position. A
        /// hero with no class for that player gets an object with no controller.
        /// </summary>
        public static GameObject Player(int number, int charId, GameObject camera, GameObject audio, Vector3 position)
        {
            var go = Scenes.Obj("Player" + number, position, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D));
            go.tag = "Player" + number;
            go.layer = 8;
            var box = go.GetComponent<BoxCollider2D>();
            box.size = new Vector2(0.6f, 1);
            box.offset = new Vector2(0, 0.5f);
            Type type = charId >= 0 && charId < 7 ? (number == 1 ? player1 : player2)[charId] : null;
            if (type == null) return go;
            dynamic hero = Scenes.Add(go, type);
            hero.CameraController = camera;
            hero.audioController = audio;
            hero.groundLayer = (LayerMask)(1 << 9);
            var check = Scenes.Child(go, "groundCheck", Vector3.zero);
            hero.groundCheck = check.transform;
            hero.groundCheckGO = check;
            hero.respawn = Scenes.Obj("respawn" + number, position).transform;
            return go;
        }
    }
}
