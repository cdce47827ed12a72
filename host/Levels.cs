using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    /// <summary>A potion's own part, not in this code: it goes once a player takes it.</summary>
    public class Pickup : MonoBehaviour
    {
        void OnTriggerEnter2D(Collider2D col)
        {
            if (col.gameObject.tag == "Player1" || col.gameObject.tag == "Player2") Destroy(gameObject);
        }
    }

    /// <summary>The levels, the interlude and the credits (scenes 4 to 12).</summary>
    public static class Levels
    {
        // The level's camera script and, in kill order, its fields that hold enemies.
        static Component levelScript;
        static List<string> enemies = new List<string>();

        public static void Build(int index)
        {
            enemies.Clear();
            switch (index)
            {
                case 4: Level1(); break;
                case 5: Interlude(); break;
                case 6: Level2(); break;
                case 7: Level3(); break;
                case 8: Level4(); break;
                case 9: Level(typeof(Lvl5Cam), Fields<Lvl5Cam>("lancer1", "endMummy").Where(f => f != "boss")); break;
                case 10: Level6(); break;
                case 11: Level7(); break;
                case 12: Credits(); break;
            }
        }

        /// <summary>One enemy's death: the part of the levels that is not in this code.</summary>
        public static void Kill()
        {
            var level = World.All<LevelController>().FirstOrDefault() ?? throw new ArgumentException("kill: no level here");
            var enemy = enemies.Select(f => levelScript.GetType().GetField(f).GetValue(levelScript) as GameObject)
                .FirstOrDefault(e => e != null && e.activeInHierarchy);
            // Some of a level's enemies are not linked to its camera script; they die all the same.
            if (enemy != null) UnityEngine.Object.Destroy(enemy);
            level.enemiesDead++;
        }

        /// <summary>The boss's stone breaks.</summary>
        public static void Stone()
        {
            var level = World.All<LevelController>().FirstOrDefault() ?? throw new ArgumentException("stone: no level here");
            level.stoneDestroyed = true;
        }

        /// <summary>The script's public fields from first to last, in the order they are declared.</summary>
        static List<string> Fields<T>(string first, string last)
        {
            var names = typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name).ToList();
            int from = names.IndexOf(first);
            return names.GetRange(from, names.IndexOf(last) - from + 1);
        }

        /// <summary>
        /// What every level has: "Camera" (main camera, LevelController and the level's camera
        /// script), "AudioController", the HUD, GoArrow, StopGo, the game-over UI, the ground and the
        /// players.
        /// </summary>
        static GameObject Level(Type cameraScript, IEnumerable<string> enemyFields)
        {
            var audio = Audio();
            var cam = Obj("Camera", new Vector3(0, 3, -10), typeof(Camera), typeof(LevelController));
            cam.tag = "MainCamera";
            var script = Add(cam, cameraScript);
            levelScript = script;
            enemies = enemyFields.ToList();
            var level = Get<LevelController>(cam);
            level.player1UI = Obj("Player1UI");
            level.player2UI = Obj("Player2UI");
            Set(script, "p1UI", level.player1UI);
            Set(script, "p2UI", level.player2UI);
            Set(script, "audioController", audio);

            var arrow = Obj("GoArrow", typeof(SpriteRenderer), typeof(GoArrow));
            arrow.SetActive(false);
            Set(script, "goArrow", arrow);
            // The stop line is at the far end of the ground, out of the players' way.
            var stop = Obj("StopGo", new Vector3(540, 1), typeof(BoxCollider2D), typeof(StopGo));
            stop.tag = "STOP";
            Get<BoxCollider2D>(stop).isTrigger = true;
            Get<StopGo>(stop).CameraController = cam;

            level.goverBG = Obj("GameOverBG", typeof(SpriteRenderer), typeof(GameOverBG));
            level.goverBG.SetActive(false);
            level.retryText = Get<Text>(Obj("retryText", typeof(Text)));
            level.retryText.gameObject.SetActive(false);
            level.goverArrow = Obj("GOverArrow", typeof(GOverArrow));
            level.goverArrow.SetActive(false);
            Get<GOverArrow>(level.goverArrow).audioController = audio;
            Get<GOverArrow>(level.goverArrow).retryText = level.retryText;

            var ground = Obj("Ground", new Vector3(250, -0.5f), typeof(BoxCollider2D));
            ground.layer = 9;
            Get<BoxCollider2D>(ground).size = new Vector2(600, 1);

            var run = GameObject.Find("MainMenuController").GetComponent<MainMenuController>();
            var p1 = Heroes.Player(1, run.player1Char, cam, audio, new Vector3(-3, 0));
            var p2 = Heroes.Player(2, run.player2Char, cam, audio, new Vector3(-4.5f, 0));
            // A player dead earlier in the run stays out; the living are in from the start, as
            // their scripts read the story skip.
            p1.SetActive(!run.p1Dead);
            p2.SetActive(!run.p2Dead);
            Set(script, "player1", p1);
            Set(script, "player2", p2);
            return cam;
        }

        static void Level1()
        {
            var cam = Level(typeof(Level1Cam), Fields<Level1Cam>("snake1", "bombGob2"));
            Get<Lvl1OceanBG>(Obj("Lvl1OceanBG", typeof(SpriteRenderer), typeof(Animator), typeof(Lvl1OceanBG))).CameraController = cam;
            Get<Lvl1Hole>(Obj("Lvl1Hole", typeof(Lvl1Hole))).CameraController = cam;
            // A pickup on the way, which the heroes' ults need.
            var pot = Obj("LargeUltPot", new Vector3(2, 0.5f), typeof(BoxCollider2D), typeof(Pickup));
            pot.tag = "LargeUltPot";
            Get<BoxCollider2D>(pot).isTrigger = true;
        }

        static void Interlude()
        {
            Audio();
            Obj("PostLvl1", typeof(PostLvl1));
        }

        static void Credits()
        {
            Audio();
            Obj("CreditsController", typeof(CreditsController));
        }

        static void Level2()
        {
            var cam = Level(typeof(Lvl2Cam), Fields<Lvl2Cam>("archer1", "endWarrior"));
            Get<Lvl2BGScroll>(Obj("Lvl2BGScroll", typeof(Lvl2BGScroll))).CameraController = cam;
            var npc = Get<Lvl2BossNPC>(Obj("Lvl2BossNPC", typeof(SpriteRenderer), typeof(Animator), typeof(Lvl2BossNPC)));
            npc.CameraController = cam;
            npc.audioController = GameObject.Find("AudioController");
        }

        static void Level3()
        {
            var cam = Level(typeof(Lvl3Cam), Fields<Lvl3Cam>("lancer1", "endLancer"));
            var clouds = Obj("CloudMoveLvl3", typeof(CloudMoveLvl3));
            typeof(CloudMoveLvl3).GetField("CameraController", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Get<CloudMoveLvl3>(clouds), cam);
            Obj("WaterMovement1", typeof(SpriteRenderer), typeof(WaterMovement1));
        }

        static void Level4()
        {
            var cam = Level(typeof(Lvl4Cam), new string[0]);
            Get<Lvl4BGScroll>(Obj("Lvl4BGScroll", typeof(Lvl4BGScroll))).CameraController = cam;
            // The Banshee floats in its arena, at the end of the opening pan.
            var banshee = Obj("Banshee", new Vector3(11, 0), typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Banshee));
            Get<Rigidbody2D>(banshee).gravityScale = 0;
            Get<Banshee>(banshee).CameraController = cam;
            Get<Banshee>(banshee).audioController = GameObject.Find("AudioController");
            banshee.SetActive(false);
            Get<Lvl4Cam>(cam).boss = banshee;
        }

        static void Level6()
        {
            var cam = Level(typeof(Lvl6Cam), Fields<Lvl6Cam>("archer1", "bat3"));
            Get<Lvl6Ocean>(Obj("Lvl6Ocean", typeof(SpriteRenderer), typeof(Animator), typeof(Lvl6Ocean))).CameraController = cam;
        }

        static void Level7()
        {
            // The boss is there from the start and is the last to fall.
            var cam = Level(typeof(Lvl7Cam), Fields<Lvl7Cam>("devilMage1", "endPatDevil").Append("boss"));
            Get<Lvl7BGScroll>(Obj("Lvl7BGScroll", typeof(Lvl7BGScroll))).CameraController = cam;
        }
    }
}
