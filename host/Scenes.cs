using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using E7.Introloop;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The scenes in build order. Each builder creates the objects its scripts look up or link,
    /// wires those links, and leaves every other public reference to Fill, which gives it a blank
    /// placeholder named after its field.
    /// </summary>
    public static class Scenes
    {
        static readonly List<GameObject> prefabs = new List<GameObject>();

        /// <summary>A fresh world at scene 0.</summary>
        public static void Start()
        {
            World.SceneBuilder = Build;
            World.Reset();
            World.Load(0);
        }

        public static void Build(int index)
        {
            prefabs.Clear();
            switch (index)
            {
                case 0: Intro(); break;
                case 1: MainMenu(); break;
                case 2: DemoScreen(); break;
                case 3: CharacterSelect(); break;
                default: Levels.Build(index); break;
            }
            foreach (var go in World.SceneObjects.Concat(prefabs).ToList()) Fill(go);
        }

        /// <summary>A scene object, with the given scripts added.</summary>
        public static GameObject Obj(string name, params Type[] scripts) => Obj(name, Vector3.zero, scripts);

        public static GameObject Obj(string name, Vector3 position, params Type[] scripts)
        {
            var go = new GameObject(name);
            go.transform.position = position;
            foreach (var t in scripts) Add(go, t);
            return go;
        }

        /// <summary>A prefab (kept out of the scene), filled at the end of the scene's build.</summary>
        public static GameObject Prefab(string name, params Type[] scripts)
        {
            var go = World.Prefab(name, p => { foreach (var t in scripts) Add(p, t); });
            prefabs.Add(go);
            return go;
        }

        /// <summary>A child object at an offset from its parent.</summary>
        public static GameObject Child(GameObject parent, string name, Vector3 offset, params Type[] scripts)
        {
            var go = World.InScene(parent) ? new GameObject(name) : World.Prefab(name);
            go.transform.parent = parent.transform;
            go.transform.localPosition = offset;
            foreach (var t in scripts) Add(go, t);
            return go;
        }

        public static Component Add(GameObject go, Type script) =>
            (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(go, null);

        public static T Get<T>(GameObject go) where T : class => go.GetComponent<T>();

        /// <summary>Sets a script's public field when its class has one.</summary>
        public static void Set(object script, string field, object value) => script.GetType().GetField(field)?.SetValue(script, value);

        /// <summary>The object every scene has: "AudioController", one clip per sound.</summary>
        public static GameObject Audio() => Obj("AudioController", typeof(AudioSource), typeof(AudioController));

        /// <summary>
        /// Gives every unassigned public reference of the scripts on the object (and its children)
        /// a blank placeholder named after its field: an inactive object with a sprite renderer, a
        /// blank prefab for a Transform, an active text, a sprite, a clip or a song.
        /// </summary>
        public static void Fill(GameObject go)
        {
            foreach (var script in World.Components(go).OfType<MonoBehaviour>())
                foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    var value = f.GetValue(script) as UnityEngine.Object;
                    if (value != null) continue;
                    object blank = Placeholder(f.FieldType, f.Name);
                    if (blank != null) f.SetValue(script, blank);
                }
            foreach (Transform child in go.transform) Fill(child.gameObject);
        }

        static object Placeholder(Type type, string name)
        {
            if (type == typeof(GameObject))
            {
                var go = new GameObject(name);
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<Animator>();
                go.SetActive(false);
                return go;
            }
            if (type == typeof(Transform)) return World.Prefab(name).transform;
            if (type == typeof(Text)) return new GameObject(name).AddComponent<Text>();
            if (type == typeof(Button)) return new GameObject(name).AddComponent<Button>();
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (type == typeof(AudioClip)) return new AudioClip { name = name };
            if (type == typeof(IntroloopAudio)) return new IntroloopAudio { name = name };
            return null;
        }

        static void Intro()
        {
            var audio = Audio();
            var intro = Obj("Intro", typeof(Intro));
            Get<Intro>(intro).audioController = audio;
        }

        static void MainMenu()
        {
            var audio = Audio();
            var mm = Obj("MainMenuController", typeof(MainMenuController));
            var arrow = Get<MMArrow>(Obj("MMArrow", typeof(MMArrow)));
            arrow.mmController = mm;
            arrow.audioController = audio;
            Get<MMBG>(Obj("MMBG", typeof(MMBG))).mmController = mm;
        }

        static void DemoScreen() => Obj("DemoScreen", typeof(DemoScreen));

        static readonly (string name, Type showcase)[] heroes =
        {
            ("Barb", typeof(BarbSF)), ("Ranger", typeof(RangerSF)), ("Thief", typeof(ThiefSF)),
            ("Sorc", typeof(SorcSF)), ("Tink", typeof(TinkSF)), ("Knight", typeof(KnightSF)),
        };

        static void CharacterSelect()
        {
            var audio = Audio();
            var menu = Obj("Main Camera", typeof(CSMenu));
            Get<CSMenu>(menu).audioController = audio;
            var slots = heroes.Select((h, i) =>
            {
                var hero = Obj(h.name, new Vector3(-7.24f + 3.1f * i, 0), typeof(Animator), typeof(CSChar));
                Get<CSChar>(hero).showcase = Prefab(h.name + "SF", typeof(SpriteRenderer), h.showcase).transform;
                return hero;
            }).ToArray();
            var p1 = Obj("CSP1", typeof(CSP1));
            var p2 = Obj("CSP2", typeof(CSP2));
            foreach (var cursor in new MonoBehaviour[] { Get<CSP1>(p1), Get<CSP2>(p2) })
            {
                Set(cursor, "CameraController", menu);
                Set(cursor, "audioController", audio);
                string[] fields = { "barb", "ranger", "thief", "sorc", "tink", "knight" };
                for (int i = 0; i < 6; i++) Set(cursor, fields[i], slots[i]);
            }
            Get<CSP1>(p1).CSP2 = p2;
            Get<CSP2>(p2).CSP1 = p1;
            Get<CSMenu>(menu).player1 = p1;
            Get<CSMenu>(menu).player2 = p2;
            Get<CSMenu>(menu).p2Arrow = p2;
        }
    }
}
