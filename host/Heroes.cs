/*
 * Builds a player for a level and wires a hero script onto it by reflection. Player makes the body
 * and collider, picks the hero class from the per-player table by character id, and sets the
 * fields all heroes share. It then hands off to a per-hero method that adds spawn points and
 * projectile prefabs. Set skips fields a class lacks, so one list of calls serves every hero, and
 * references still empty are given placeholders when the scene build fills its objects and
 * prefabs.
 */
using System;
using System.Linq;
using UnityEngine;
using static Host.Scenes;

namespace Host
{
    /// <summary>The players of a level, by the hero each picked, wired to their prefabs and HUD bits.</summary>
    public static class Heroes
    {
        // By character id: 1 knight, 2 barbarian, 3 sorcerer, 4 tinkerer, 5 ranger, 6 thief.
        static readonly Type[] player1 = { null, typeof(Warrior), typeof(Barb), typeof(Sorc), typeof(Tinkerer), typeof(Centaur), typeof(Rogue) };
        /// <summary>
        /// Both tables are indexed by character id and must stay aligned. Slot 0 is null, so id 0
        /// gives a player with no hero script.
        /// </summary>
        static readonly Type[] player2 = { null, typeof(P2Warrior), typeof(P2Barb), typeof(P2Sorc), typeof(P2Tinkerer), typeof(P2Centaur), typeof(P2Rogue) };

        /// <summary>
        /// Player 1 or 2, tagged "Player1" / "Player2", standing with its feet at the position. A
        /// hero with no class for that player gets an object with no controller.
        /// </summary>
        public static GameObject Player(int number, int charId, GameObject camera, GameObject audio, Vector3 position)
        {
            var go = Scenes.Obj("Player" + number, position, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D));
            go.tag = "Player" + number;
            // Players go on layer 8. The ground is on layer 9, which the groundLayer mask below
            // selects.
            go.layer = 8;
            var box = go.GetComponent<BoxCollider2D>();
            box.size = new Vector2(0.6f, 1);
            // The 1-high box is raised by half its height, so its bottom edge sits at the object's
            // origin: that is what puts the feet at the given position.
            box.offset = new Vector2(0, 0.5f);
            // Inspector numbers the defaults would break: the ult leap's and knockbacks' forces
            // assume a heavier body (at mass 1 the knight's leap leaves the screen and kills him),
            // and a jump force of 1 is a hop the ground check never leaves.
            go.GetComponent<Rigidbody2D>().mass = 3;
            // Ids outside 0..6 also get a null type and return the bare body. For example, charId
            // 2 for player 2 picks P2Barb.
            Type type = charId >= 0 && charId < 7 ? (number == 1 ? player1 : player2)[charId] : null;
            if (type == null) return go;
            var hero = Scenes.Add(go, type);
            Set(hero, "jumpForce", 10f);
            Set(hero, "CameraController", camera);
            Set(hero, "audioController", audio);
            // 1 << 9 is the mask for layer 9 alone, the layer the level builder gives the ground.
            Set(hero, "groundLayer", (LayerMask)(1 << 9));
            // A zero offset puts the ground check at the feet, the collider's bottom edge.
            var check = Scenes.Child(go, "groundCheck", Vector3.zero);
            Set(hero, "groundCheck", check.transform);
            Set(hero, "groundCheckGO", check);
            Set(hero, "respawn", Scenes.Obj("respawn" + number, position).transform);
            Set(hero, "attack2UI", Scenes.Obj("P" + number + "Attack2UI", typeof(SpriteRenderer)));
            Set(hero, "attack2CDNum", Scenes.Obj("P" + number + "Attack2CDNum", typeof(SpriteRenderer)));
            // The heal effect sits at the collider's centre and starts inactive.
            Set(hero, "healEffect", Hidden(Scenes.Child(go, "healEffect", new Vector3(0, 0.5f), typeof(SpriteRenderer))));
            // The barbarian (id 2) has no case because it needs only the shared fields above.
            switch (charId)
            {
                case 1: Knight(go, hero); break;
                case 3: Sorcerer(go, hero); break;
                case 4: Tinker(go, hero); break;
                case 5: Ranger(go, hero); break;
                case 6: Thief(go, hero); break;
            }
            return go;
        }

        static void Knight(GameObject go, Component hero)
        {
            Spawn(go, hero, "sbSpawn", 0.6f, 0.5f);
            // The two ult effect points flank the knight one unit to each side, at foot height.
            Spawn(go, hero, "ultEffSpawn1", -1, 0);
            Spawn(go, hero, "ultEffSpawn2", 1, 0);
            Set(hero, "ultEff1", Piece("WarUltEff", null));
            // The stun area is a child of the player, tagged "UltStun", and starts inactive.
            var stun = Scenes.Child(go, "ultStun", new Vector3(0, 0.5f));
            stun.tag = "UltStun";
            Set(hero, "ultStun", Hidden(stun));
            Set(hero, "shieldBashPre", Bash("ShieldBash", typeof(ShieldBash)));
            Set(hero, "shieldBashPre2", Bash("SheildBash2", typeof(SheildBash2)));
        }

        static Transform Bash(string name, Type script)
        {
            // A solid box tagged "ShieldBash": the Banshee takes it as a collision.
            var bash = Piece(name, script, typeof(Rigidbody2D), typeof(BoxCollider2D));
            bash.tag = "ShieldBash";
            var rb = bash.GetComponent<Rigidbody2D>();
            // With zero gravity the bash does not fall. Its mass of 50 is far above the player's
            // 3.
            rb.gravityScale = 0;
            rb.mass = 50;
            return bash;
        }

        static void Thief(GameObject go, Component hero)
        {
            Spawn(go, hero, "firePoint1", 0.5f, 0.5f);
            // Both knife fire points start at the same offset in front of the body.
            Spawn(go, hero, "firePoint2", 0.5f, 0.5f);
            Set(hero, "hitBox", Scenes.Child(go, "hitBox", new Vector3(0, 0.5f)));
            Type[] knives = { typeof(Knife1), typeof(Knife2), typeof(Knife3), typeof(Knife4), typeof(Knife5), typeof(Knife6) };
            // knifePre1..knifePre6 take Knife1..Knife6 in order, and each prefab is named after
            // its class.
            for (int i = 0; i < 6; i++) Set(hero, "knifePre" + (i + 1), Piece(knives[i].Name, knives[i]));
        }

        static void Sorcerer(GameObject go, Component hero)
        {
            Spawn(go, hero, "boltSpawn", 0.6f, 0.6f);
            Spawn(go, hero, "iceSpawn", 0, 0.5f);
            Spawn(go, hero, "arcaneATKSP", 0.5f, 0.5f);
            // The fire points run out in front, 1.2 units apart: fire1 at x 1.2 through fire6 at x
            // 7.2.
            for (int i = 1; i <= 6; i++) Spawn(go, hero, "fire" + i, 1.2f * i, 0);
            Set(hero, "boltPre", Piece("ArcaneBolt", typeof(ArcaneBolt)));
            Set(hero, "boltPre2", Piece("ArcaneBolt2", typeof(ArcaneBolt2)));
            var nova = Piece("IceNova", typeof(IceNova), typeof(BoxCollider2D));
            nova.tag = "IceNova";
            // The nova is a 3 by 2 trigger box.
            Trigger(nova, 3, 2);
            Set(hero, "icePre", nova);
            Set(hero, "fire1Pre", Piece("FireColumn", typeof(FireColumn)));
            Set(hero, "arcaneAttack", Piece("SorcArcaneATK", typeof(SorcArcaneATK)));
        }

        static void Tinker(GameObject go, Component hero)
        {
            Spawn(go, hero, "firePoint", 0.6f, 0.55f);
            Spawn(go, hero, "shellSpawn", 0.1f, 0.55f);
            // Above the head, so a thrown bomb leaves without touching its thrower.
            Spawn(go, hero, "bombSpawn", 0.6f, 1.3f);
            // The turret anchor sits up and behind the player. It is only tagged, not stored in a
            // hero field.
            Scenes.Child(go, "TurretFollow", new Vector3(-0.8f, 1.8f)).tag = "TurretFollow";
            Type[] pellets = { typeof(SGBullet1), typeof(SGBullet2), typeof(SGBullet3), typeof(SGBullet4), typeof(SGBullet5), typeof(SGBullet6) };
            for (int i = 0; i < 6; i++) Set(hero, "bullet" + (i + 1), Piece(pellets[i].Name, pellets[i]));
            // One explosion prefab serves both bombs and both of their explode fields.
            var explode = Piece("BombExplode", typeof(BombExplode)).gameObject;
            foreach (var (field, script) in new[] { ("bombPre", typeof(Bomb)), ("bombPre2", typeof(Bomb2)) })
            {
                var bomb = Piece(script.Name, script, typeof(Rigidbody2D), typeof(BoxCollider2D));
                bomb.GetComponent<Rigidbody2D>().mass = 6;
                bomb.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
                // Piece adds the body and collider before the script, so the last component is
                // taken as the bomb script whose fields are set next.
                var fuse = World.Components(bomb.gameObject).Last();
                Set(fuse, "groundExplode", explode);
                Set(fuse, "playerExplode", explode);
                Set(fuse, "explodePoint", Scenes.Child(bomb.gameObject, "explodePoint", Vector3.zero).transform);
                Set(hero, field, bomb);
            }
            var turret = Piece("Turret", typeof(Turret));
            var gun = turret.GetComponent<Turret>();
            gun.bulletPre = Piece("Bullet1", typeof(Bullet1));
            gun.bulletPre2 = Piece("Bullet2", typeof(Bullet2));
            // The turret's own fields are assigned directly, and its fire point is a child of the
            // turret prefab.
            gun.firePoint = Scenes.Child(turret.gameObject, "firePoint", new Vector3(0.5f, 0.2f)).transform;
            Set(hero, "turretPre", turret);
        }

        static void Ranger(GameObject go, Component hero)
        {
            Spawn(go, hero, "arrowSpawn", 0.7f, 0.6f);
            Spawn(go, hero, "ultArrowSpawn", 0.5f, 1);
            Set(hero, "arrowPre", Piece("Arrow1", typeof(Arrow1)));
            Set(hero, "arrowPre2", Piece("Arrow2", typeof(Arrow2)));
            Set(hero, "chargedArrow1", Piece("ChargedArrow1", typeof(ChargedArrow1)));
            Set(hero, "chargedArrow2", Piece("ChargedArrow2", typeof(ChargedArrow2)));
            Type[] rain = { typeof(UltADown1), typeof(UltADown2), typeof(UltADown3), typeof(UltADown4), typeof(UltADown5) };
            // The five rain pieces are built once and shared by both ult arrows.
            var drops = Array.ConvertAll(rain, t =>
            {
                // A trigger with no body of its own: it goes on meeting a body (an enemy), not
                // on meeting its four siblings where they spawn.
                var drop = Piece(t.Name, t, typeof(BoxCollider2D));
                Trigger(drop, 0.3f, 0.3f);
                return drop.gameObject;
            });
            foreach (var (field, script) in new[] { ("ultArrow1", typeof(UltArrow1)), ("ultArrow2", typeof(UltArrow2)) })
            {
                var ult = Piece(script.Name, script);
                var arrow = World.Components(ult.gameObject).Last();
                // arrow1..arrow5 take drops[0]..drops[4] in order.
                for (int i = 0; i < 5; i++) Set(arrow, "arrow" + (i + 1), drops[i]);
                // Each ult arrow has its own flash child, which starts inactive.
                Set(arrow, "flash", Hidden(Scenes.Child(ult.gameObject, "flash", Vector3.zero, typeof(SpriteRenderer))));
                Set(hero, field, ult);
            }
        }

        /// <summary>A prefab with a sprite and an animator, and its script if it has one.</summary>
        static Transform Piece(string name, Type script, params Type[] parts)
        {
            // Prefabs are recorded by Scenes and filled at the end of the scene build. Extra parts
            // go in before the script, which is what lets callers take the last component as the
            // script.
            var p = Scenes.Prefab(name, typeof(SpriteRenderer), typeof(Animator));
            foreach (var t in parts) Scenes.Add(p, t);
            if (script != null) Scenes.Add(p, script);
            return p.transform;
        }

        static void Trigger(Transform piece, float w, float h)
        {
            // The piece must already have a BoxCollider2D; each caller builds one in through
            // Piece.
            var box = piece.GetComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(w, h);
        }

        /// <summary>
        /// Each spawn point is a child named after the field it fills, placed at (x, y) from the
        /// player's origin at the feet.
        /// </summary>
        static void Spawn(GameObject go, Component hero, string field, float x, float y) =>
            Set(hero, field, Scenes.Child(go, field, new Vector3(x, y)).transform);

        static GameObject Hidden(GameObject go)
        {
            // Deactivated at build time and returned, so it can be passed straight into Set.
            go.SetActive(false);
            return go;
        }
    }
}
