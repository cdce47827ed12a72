/*
 * Exercises single game pieces in scene 4. Spawn installs a scene builder that adds audio, a main
 * camera and a prefab carrying the piece's script, runs it by loading the scene, then returns one
 * instantiated copy. The tests then advance simulated time with Wait or single frames and check
 * the copy's position, the sign of its x scale, its Animator parameters, the printed sound lines,
 * and whether Unity's overloaded == null reports it destroyed. Box adds unit colliders that act as
 * hits, blocks or walls.
 */
using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using static Host.Scenes;

/// <summary>
/// Jobs 24 and 25: pieces whose spawners are not in this code. Each test builds a small scene and
/// instantiates the piece from a prefab, as the missing spawner would.
/// </summary>
public class PieceTests : WorldTest
{
    /// <summary>
    /// A scene with the AudioController and a main camera at the origin, plus what `setup` adds
    /// (it also gets the prefab); then one copy of the piece's prefab at (x, 0).
    /// </summary>
    static GameObject Spawn(Type piece, float x, Action<GameObject> setup = null)
    {
        // The builder lambda assigns this only when World.Load runs it, so it stays null until the
        // Load call below.
        GameObject prefab = null;
        // The builder ignores the scene index i and replaces any earlier builder, so each Spawn
        // defines the whole scene.
        World.SceneBuilder = i =>
        {
            Audio();
            Obj("Main Camera", typeof(Camera)).tag = "MainCamera";
            prefab = Prefab(piece.Name, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), piece);
            // With gravity off, the only motion the tests measure is the piece's own.
            prefab.GetComponent<Rigidbody2D>().gravityScale = 0;
            prefab.GetComponent<BoxCollider2D>().isTrigger = true;
            // Setup runs after these defaults, so it can override them, as ShotGoesOnContact does
            // with isTrigger.
            setup?.Invoke(prefab);
            // The prefab is appended so it gets the same Fill as every scene object, and ToList
            // takes the sequence before any Fill call runs.
            foreach (var go in World.SceneObjects.Append(prefab).ToList()) Fill(go);
        };
        // Load runs the builder straight away, so prefab is set when Instantiate runs.
        World.Load(4);
        // Tests track this copy, not the prefab.
        return UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0), Quaternion.identity);
    }

    /// <summary>A unit box collider at (x, 0).</summary>
    static GameObject Box(string tag, float x, int layer = 0, bool trigger = true)
    {
        // The tag string also serves as the object's name.
        var go = Obj(tag, new Vector3(x, 0), typeof(BoxCollider2D));
        go.tag = tag;
        // The layer lets a case put the block on layer 9 instead of the default 0.
        go.layer = layer;
        go.GetComponent<BoxCollider2D>().isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Takes a double so test data such as 0.06 needs no f suffix.
    /// </summary>
    static void Wait(double seconds) => Commands.Wait((float)seconds);

    /// <summary>
    /// Tests read a trigger name that is present in the Animator's parameters as the piece having
    /// set it.
    /// </summary>
    static bool Set(GameObject go, string trigger) => go.GetComponent<Animator>().parameters.ContainsKey(trigger);

    [Fact]
    public void BoneJailBreaksAfterTwoHits()
    {
        var jail = Spawn(typeof(BoneJail), 0);
        var hit = Box("PlayerAttack1", 5);
        // Each call moves the attack box onto the jail for 0.06 s and back out to x = 5, giving
        // one contact.
        void Hit()
        {
            hit.transform.position = jail.transform.position;
            Wait(0.06);
            hit.transform.position = new Vector3(5, 0);
            Wait(0.06);
        }
        Hit();
        Hit(); // within the 0.44 s after a hit: ignored
        Assert.Single(printed, "sound playHit1");
        Assert.False(Set(jail, "JailDown"));
        // This moves past the 0.44 s window, so the next hit counts.
        Wait(0.5);
        Hit();
        Assert.Equal(2, printed.Count(l => l == "sound playHit1"));
        Assert.True(Set(jail, "JailDown"));
        // The jail outlives the break by 1.0 s but is gone by 1.14 s.
        Wait(1.0);
        Assert.True(jail != null);
        Wait(0.14);
        Assert.True(jail == null);
    }

    [Theory]
    [InlineData(typeof(EnemyArrow), 10, false)]
    [InlineData(typeof(EnemyArrow2), -10, true)]
    [InlineData(typeof(Spear), 10, false)]
    [InlineData(typeof(WhiteCross), -10, false)]
    [InlineData(typeof(WCDown), -6, false)]
    public void ShotFliesStraightAndGoesOffScreen(Type type, float speed, bool mirrored)
    {
        var shot = Spawn(type, 0);
        Wait(0.5);
        Assert.True(shot != null);
        // The expected x is speed times 0.5 s. For example, EnemyArrow at 10 ends near 5, and
        // WCDown at -6 ends near -3.
        Assert.Equal(speed * 0.5, shot.transform.position.x, 0.01);
        Assert.Equal(0, shot.transform.position.y, 0.01);
        // A mirrored shot has a negative x scale.
        Assert.Equal(mirrored ? -1 : 1, Math.Sign(shot.transform.localScale.x));
        // By 1.7 s in all, every case has left the screen and been destroyed.
        Wait(1.2);
        Assert.True(shot == null);
    }

    [Theory]
    [InlineData(typeof(EnemyArrow), 2, 0, true, true)]
    [InlineData(typeof(EnemyArrow2), -2, 0, false, true)]
    [InlineData(typeof(WCDown), -2, 0, true, false)]
    [InlineData(typeof(WCDown), -2, 9, false, true)]
    [InlineData(typeof(WCDown), -2, 9, true, true)]
    public void ShotGoesOnContact(Type type, float at, int layer, bool trigger, bool goes)
    {
        var shot = Spawn(type, 0, p =>
        {
            p.GetComponent<BoxCollider2D>().isTrigger = trigger;
            // The block sits at x = at, two units away, on the given layer. The WCDown cases only
            // survive with a trigger block on layer 0.
            Box("Block", at, layer, trigger);
        });
        Wait(0.4);
        // goes means destroyed within 0.4 s.
        Assert.Equal(goes, shot == null);
    }

    [Theory]
    [InlineData(typeof(EnemySB1), 0.85, 18, 0, true, null)]
    [InlineData(typeof(EnemySB2), 0.85, -18, 0, true, null)]
    [InlineData(typeof(NecroAttack2), 0.85, 0, 18, false, null)]
    [InlineData(typeof(PharA1), 0.85, 40, 0, false, null)]
    [InlineData(typeof(PharA12), 0.85, -40, 0, false, null)]
    [InlineData(typeof(PharA3), 0.85, 32, 32, false, null)]
    [InlineData(typeof(PharA32), 0.85, -32, 32, false, null)]
    [InlineData(typeof(RogueSlash1), 0.08, 7, 0, false, null)]
    [InlineData(typeof(RogueSlash2), 0.08, -7, 0, true, null)]
    [InlineData(typeof(Surprised), 1.25, 0, 0, false, null)]
    [InlineData(typeof(LightningBolt), 2.2, 0, 0, false, "lightning")]
    public void PieceMovesThenGoesOnTime(Type type, double seconds, float vx, float vy, bool mirrored, string sound)
    {
        var piece = Spawn(type, 0);
        Wait(0.06);
        // The expected offset is velocity times 0.06 s. For example, PharA1 at 40 is near 2.4, and
        // PharA3 moves 1.92 on both axes.
        Assert.Equal(vx * 0.06, piece.transform.position.x, 0.01);
        Assert.Equal(vy * 0.06, piece.transform.position.y, 0.01);
        Assert.Equal(mirrored ? -1 : 1, Math.Sign(piece.transform.localScale.x));
        // The piece is still alive at `seconds` and gone 0.04 s later, which bounds its lifetime
        // to that gap.
        Wait(seconds - 0.06);
        Assert.True(piece != null);
        if (sound != null) Assert.Contains("sound " + sound, printed);
        Wait(0.04);
        Assert.True(piece == null);
    }

    [Fact]
    public void PharNadoTurnsAwayFromWallsThenEnds()
    {
        // Unit wall boxes at ±2 have inner faces at ±1.5.
        var nado = Spawn(typeof(PharNado), 0, p => { Box("Wall", -2); Box("Wall", 2); });
        float min = 0, max = 0;
        for (int i = 0; i < 305; i++)
        {
            // Stepping one frame at a time records the extreme x reached between walls.
            Commands.Frames(1);
            min = Math.Min(min, nado.transform.position.x);
            max = Math.Max(max, nado.transform.position.x);
        }
        // It reached both walls (its box touches one at 1 from the middle) and never passed them.
        Assert.InRange(min, -1.1, -0.95);
        Assert.InRange(max, 0.95, 1.1);
        // By the end of the run the End trigger is present, and the piece is gone 0.2 s later.
        Assert.True(Set(nado, "End"));
        Wait(0.2);
        Assert.True(nado == null);
    }

    [Theory]
    [InlineData(typeof(UltArrow1), 1)]
    [InlineData(typeof(UltArrow2), -1)]
    public void UltArrowSplitsIntoFiveAndStopsWhereItSplit(Type type, int dir)
    {
        var ult = Spawn(type, 0, p =>
        {
            // The piece script is the last component because Spawn adds its type last.
            var script = World.Components(p).Last();
            // Reflection fills the public fields arrow1 to arrow5 with the prefabs UltADown1 to
            // UltADown5.
            for (int i = 1; i <= 5; i++) type.GetField("arrow" + i).SetValue(script, World.Prefab("UltADown" + i));
        });
        Wait(0.5);
        // After 0.5 s it has moved 4.5 along x in the direction of dir and 4.5 up.
        Assert.Equal(dir * 4.5, ult.transform.position.x, 0.01);
        Assert.Equal(4.5, ult.transform.position.y, 0.01);
        Wait(0.1);
        var split = World.SceneObjects.Where(o => o.name.StartsWith("UltADown")).Select(o => o.transform.position).ToList();
        Assert.Equal(5, split.Count);
        // All five split arrows appear at one shared point.
        Assert.All(split, p => Assert.Equal(split[0], p));
        // Once it has split, the arrow is hidden by zero alpha.
        Assert.Equal(0, ult.GetComponent<SpriteRenderer>().material.color.a);
        Wait(0.9);
        // It stays at the split point until it is destroyed, which happens by 1.7 s.
        Assert.Equal(split[0], ult.transform.position);
        Wait(0.2);
        Assert.True(ult == null);
    }
}
