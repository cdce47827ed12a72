/*
 * Shared helpers for hero tests, then one test per hero through its three attacks. HeroTest.Play
 * starts scene 4 with only player n in it, Touch places a tagged trigger at that hero, and Do
 * hands commands to Run after marking player 2's inputs; Count, Copies and Copy read the results.
 * Each hero test touches a LargeUltPot to fill the charge before pressing Action3.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>Heroes in level 1 as the host builds it (ground top at y = 0, the camera at the start).</summary>
public abstract class HeroTest : LevelTest
{
    /// <summary>
    /// Returns null once the hero object is gone, which the death test checks.
    /// </summary>
    protected static GameObject Hero(int n) => GameObject.Find("Player" + n);

    /// <summary>A trigger tagged as the thing the hero meets (an enemy attack, a potion, STOP...), at its feet.</summary>
    protected static GameObject Touch(string tag, int n = 1, float w = 1)
    {
        // The box sits 0.5 above the hero's position, so with the hero on ground at y = 0 its
        // height of 1 spans 0 to 1; w sets its width.
        var go = Scenes.Obj(tag, Hero(n).transform.position + new Vector3(0, 0.5f), typeof(BoxCollider2D));
        go.tag = tag;
        var box = go.GetComponent<BoxCollider2D>();
        (box.isTrigger, box.size) = (true, new Vector2(w, 1));
        return go;
    }

    /// <summary>Player n's hero in the run (the other player out of it), driven by its own input.</summary>
    protected void Play(int n, int hero)
    {
        // Player 2 alone passes p1Char 0, which LevelTest.Play turns into p1Dead, so each way one
        // hero is in the run.
        if (n == 1) base.Play(4, hero); else base.Play(4, 0, hero);
    }

    /// <summary>
    /// For player 2, press, hold and axis get " p2" after the verb, e.g. "press Action1" becomes
    /// "press p2 Action1"; other commands pass unchanged.
    /// </summary>
    protected void Do(int n, params string[] commands) =>
        Run(commands.Select(c => n == 2 && c.Split(' ')[0] is "press" or "hold" or "axis" ? c.Insert(c.IndexOf(' '), " p2") : c).ToArray());

    protected float Ult(int n) => n == 1 ? Level.p1UltCharge : Level.p2UltCharge;

    protected int Count(string line) => printed.Count(l => l == line);

    /// <summary>
    /// Counts only active objects named prefab plus "(Clone)", so the prefab itself or a
    /// deactivated copy is left out.
    /// </summary>
    protected static int Copies(string prefab) => World.SceneObjects.Count(o => o.name == prefab + "(Clone)" && o.activeInHierarchy);

    protected static T Copy<T>() where T : class => Find<T>();
}

public class HeroTests : HeroTest
{
    [Fact]
    public void KnightAttacksBashesAndLeaps()
    {
        Play(1, 1);
        Run("press Action1", "wait 0.7", "press Action2", "wait 0.35");
        Assert.Contains("sound playKnightA1", printed);
        Assert.Contains("sound shieldSlam", printed);
        // The bash is read 0.35 s after Action2 and must gain over 0.5 units in the next 0.3 s,
        // then be gone a second later.
        float x = Copy<ShieldBash>().transform.position.x;
        Run("wait 0.3");
        Assert.True(Copy<ShieldBash>().transform.position.x > x + 0.5f);
        Run("wait 1");
        Assert.Equal(0, Copies("ShieldBash"));

        Touch("LargeUltPot");
        Run("wait 0.1", "press Action3", "wait 0.3");
        Assert.Equal(0, Level.p1UltCharge);
        // The leap spends the whole charge, lifts the knight above 0.5 within 0.3 s and lands 1.5
        // s later with two WarUltEff copies.
        Assert.True(Hero(1).transform.position.y > 0.5f);
        Run("wait 1.5");
        Assert.Contains("sound warUltLand", printed);
        Assert.Equal(2, Copies("WarUltEff"));
        Assert.Equal(0, Hero(1).transform.position.y, 1);
    }

    [Fact]
    public void ThiefSwingsStabsThrowsKnivesAndVanishes()
    {
        Play(1, 6);
        // The second Action1 comes 0.2 s after the first, inside the combo window, so it stabs.
        Run("press Action1", "wait 0.2", "press Action1", "wait 0.9", "press Action2", "wait 0.32");
        Assert.Equal(new[] { "sound rogueSwing", "sound rogueStab", "sound throwKnife" }, printed.Where(l => l.StartsWith("sound")));
        // One throw must leave three knives across the Knife1, Knife2 and Knife3 copies.
        Assert.Equal(1, Copies("Knife1") + Copies("Knife2") + Copies("Knife3") - 2);
        float x = Copy<Knife1>().transform.position.x;
        Run("wait 0.2");
        Assert.True(Copy<Knife1>().transform.position.x > x + 1.5f);
        Run("wait 0.25");
        Assert.Equal(0, Copies("Knife1"));

        Touch("LargeUltPot");
        Run("wait 1", "press Action3", "wait 0.5");
        Assert.Contains("sound rogueUlt", printed);
        // During the vanish the material is half transparent and hitBox is absent; it is back
        // within 8 s of the press.
        Assert.Equal(0.5f, Hero(1).GetComponent<SpriteRenderer>().material.color.a);
        Assert.Null(GameObject.Find("hitBox"));
        Run("wait 7.5");
        Assert.NotNull(GameObject.Find("hitBox"));
    }

    [Fact]
    public void SorcererCastsBoltIceNovaAndFirePillars()
    {
        Play(1, 3);
        Run("press Action1", "wait 0.2");
        Assert.Contains("sound sorcSpell1", printed);
        float x = Copy<ArcaneBolt>().transform.position.x;
        Run("wait 0.7", "press Action2", "wait 0.6");
        Assert.True(Copy<ArcaneBolt>().transform.position.x > x + 2);
        Assert.Contains("sound iceSpell", printed);
        Assert.Equal(1, Copies("IceNova"));

        Touch("LargeUltPot");
        Run("wait 0.5", "press Action3", "wait 0.9");
        // Four FireColumn copies stand 0.9 s after the ult, yet by 1.6 s only three firePillar
        // sounds are counted.
        Assert.Equal(4, Copies("FireColumn"));
        Run("wait 0.7");
        Assert.Equal(3, Count("sound firePillar"));
        Assert.Equal(0, Level.p1UltCharge);
    }

    [Fact]
    public void TinkererShootsThrowsABombAndBuildsATurret()
    {
        Play(1, 4);
        Run("press Action1", "wait 0.2");
        Assert.Contains("sound shotGun1", printed);
        // One shot spawns three pellets; 0.6 s later shotGun2 has played and SGBullet1 is gone.
        Assert.Equal(3, Copies("SGBullet1") + Copies("SGBullet2") + Copies("SGBullet3"));
        Run("wait 0.4");
        Assert.Contains("sound shotGun2", printed);
        Assert.Equal(0, Copies("SGBullet1"));

        // Facing right as it starts, then left once the 5 s cooldown is over.
        Run("wait 0.5", "press Action2", "wait 0.55");
        Assert.Contains("sound bombToss", printed);
        Assert.True(Copy<Bomb>().GetComponent<Rigidbody2D>().velocity.x > 0);
        Run("wait 1.5");
        Assert.Contains("sound bombExplode", printed);
        Assert.Null(Copy<Bomb>());

        // This press comes 5.05 s after the first throw, just past the cooldown, and the tap left
        // makes Bomb2 fly left.
        Run("wait 3", "axis Move Horizontal -1 0.05", "press Action2", "wait 0.55");
        Assert.True(Copy<Bomb2>().GetComponent<Rigidbody2D>().velocity.x < 0);
        Run("wait 1.5");
        Assert.Equal(2, Count("sound bombExplode"));
        Assert.Null(Copy<Bomb2>());
        Assert.Equal(1, Copies("BombExplode"));

        Touch("LargeUltPot");
        Run("wait 0.5", "press Action3", "wait 0.7");
        Assert.NotNull(Copy<Turret>());
        Assert.Contains("sound turretShot", printed);
        Assert.Equal(0, Level.p1UltCharge);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void RangerShootsChargesAndRainsArrows(int n)
    {
        Play(n, 5);
        Do(n, "press Action1", "wait 0.25");
        Assert.Contains("sound archerShoot", printed);
        Assert.NotNull(Copy<Arrow1>());
        Do(n, "wait 0.6", "press Action2", "wait 0.45");
        Assert.Contains("sound chargedArrow", printed);
        Assert.NotNull(Copy<ChargedArrow1>());

        Touch("LargeUltPot", n);
        Do(n, "wait 0.5", "press Action3", "wait 0.9");
        Assert.Contains("sound archerUlt", printed);
        // The arrow rain is found by the type name prefix UltADown: five pieces, the first
        // dropping over 2 units in 0.2 s.
        var rain = World.All<MonoBehaviour>().Where(m => m.GetType().Name.StartsWith("UltADown")).ToList();
        Assert.Equal(5, rain.Count);
        float y = rain[0].transform.position.y;
        Run("wait 0.2");
        Assert.True(rain[0].transform.position.y < y - 2);
        Assert.Equal(0, Ult(n));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void BarbarianSwingsUppercutsAndSpins(int n)
    {
        Play(n, 2);
        Do(n, "press Action1", "wait 0.8", "press Action2", "wait 0.1");
        Assert.Contains("sound playBarbA1", printed);
        Assert.Contains("sound axeUpper", printed);
        // Just after the uppercut the icon shows attack2UI2, while a ready icon shows attack2UI1.
        Assert.Equal("attack2UI2", GameObject.Find("P" + n + "Attack2UI").GetComponent<SpriteRenderer>().sprite.name);

        Touch("LargeUltPot", n);
        Do(n, "wait 1", "press Action3");
        Assert.Contains("sound spin1", printed);
        Assert.Equal(0, Ult(n));
    }
}
