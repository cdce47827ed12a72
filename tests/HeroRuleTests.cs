/*
 * Checks rules each hero class shares (walking, the full ult charge, damage by tag, hit immunity,
 * potions, Action2 cooldowns, death off screen) and a few rules of single classes, mostly as
 * theories over player number and hero. Most tests start a run with HeroTest.Play, drive the hero
 * with Do, then read LevelController fields, scene objects or the printed lines. Heroes are
 * numbered as HeroTests uses them: 1 knight, 2 barbarian, 3 sorcerer, 4 tinkerer, 5 ranger, 6
 * thief.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the heroes rest on, each tried on the classes that carry it.</summary>
public class HeroRuleTests : HeroTest
{
    int HP(int n) => n == 1 ? Level.player1HP : Level.player2HP;

    [Theory]
    [InlineData(1, 1)] [InlineData(1, 3)] [InlineData(1, 4)] [InlineData(1, 5)] [InlineData(1, 6)]
    [InlineData(2, 1)] [InlineData(2, 2)] [InlineData(2, 3)] [InlineData(2, 4)] [InlineData(2, 6)]
    public void HeroesWalkAtMaxSpeedJumpAndLand(int n, int hero)
    {
        Play(n, hero);
        var body = Hero(n).transform;
        float x = body.position.x;
        Do(n, "axis Move Horizontal 1 0.5");
        // The upper bound is 5 units a second over the 0.52 s a half-second axis command spans
        // (the same 0.52 Walk allows for), so the hero must cover 2 to 2.6 units and stay on the
        // ground at y = 0.
        Assert.InRange(body.position.x - x, 2f, 5 * 0.52f);
        Assert.Equal(0, body.position.y, 2);
        Do(n, "hold Jump 0.3");
        Assert.True(body.position.y > 1.5f);
        Do(n, "wait 1.5");
        Assert.Equal(0, body.position.y, 2);
        Assert.Equal(true, Hero(n).GetComponent<Animator>().parameters["Grounded"]);
    }

    [Theory]
    [InlineData(1, 1, "sound playKnightA1")] [InlineData(2, 1, "WarUltEff(Clone)")]
    [InlineData(1, 3, "sound firePillar")] [InlineData(2, 3, "sound firePillar")]
    [InlineData(1, 4, "sound turretShot")] [InlineData(2, 4, "sound turretShot")]
    [InlineData(1, 5, "sound archerUlt")] [InlineData(2, 2, "sound spin1")]
    [InlineData(1, 6, "sound rogueUlt")] [InlineData(2, 6, "-hitBox")]
    public void UltNeedsAFullChargeAndSpendsIt(int n, int hero, string sign)
    {
        Play(n, hero);
        // A "sound" sign is looked for among the printed lines, a leading '-' means the named
        // object must be gone (the thief's hitBox), and anything else means an object of that name
        // must exist.
        bool Seen() => sign.StartsWith("sound") ? printed.Contains(sign)
            : sign[0] == '-' ? GameObject.Find(sign.Substring(1)) == null : GameObject.Find(sign) != null;
        // At 99, one short, Action3 must do nothing and leave the charge at 99; at 100 the same
        // press fires the ult and drops it to 0.
        SetCharge(n, 99);
        Do(n, "press Action3", "wait 1.5");
        Assert.False(Seen());
        Assert.Equal(99, Ult(n));
        SetCharge(n, 100);
        Do(n, "press Action3", "wait 1.5");
        Assert.True(Seen());
        Assert.Equal(0, Ult(n));
    }

    void SetCharge(int n, float charge)
    {
        if (n == 1) Level.p1UltCharge = charge; else Level.p2UltCharge = charge;
    }

    /// <summary>
    /// hp is what is left of the starting 80 after one hit: EnemyAttack1 and Spikes cost 5,
    /// EnemyAttack2 costs 10, and a tag's cost can depend on the hero, as GobBombExplode takes 20
    /// from the thief but 10 from the tinkerer.
    /// </summary>
    [Theory]
    [InlineData(1, 1, "EnemyAttack1", 75)] [InlineData(2, 2, "EnemyAttack2", 70)]
    [InlineData(1, 6, "GobBombExplode", 60)] [InlineData(1, 4, "GobBombExplode", 70)]
    [InlineData(2, 6, "EneKB", 70)] [InlineData(1, 3, "Spikes", 75)] [InlineData(1, 5, "Respawn", 70)]
    public void HitsTakeHPByTagAsShowReports(int n, int hero, string tag, int hp)
    {
        Play(n, hero);
        Touch(tag, n);
        Run("wait 0.1", "show");
        Assert.Equal(hp, HP(n));
        Assert.Contains(printed, l => l.StartsWith("level ") && l.Contains($" p{n}HP={hp} "));
    }

    [Theory]
    [InlineData(1, 1)] [InlineData(2, 3)] [InlineData(1, 4)] [InlineData(2, 6)]
    public void AHitGivesImmunityAndCountsOncePerContact(int n, int hero)
    {
        Play(n, hero);
        // Timeline: the hit at 0 s takes 80 to 75 and starts immunity; a six-unit-wide attack
        // arriving at 0.6 s, while still immune, takes nothing over 1.7 s of contact and plays no
        // second playerHit2; a fresh contact at 2.3 s takes 5 more, to 70.
        var attack = Touch("EnemyAttack1", n);
        Run("wait 0.5");
        Object.Destroy(attack);
        Run("wait 0.1");
        Touch("EnemyAttack1", n, 6);
        Run("wait 1.7");
        Assert.Equal(75, HP(n));
        Assert.Equal(1, Count("sound playerHit2"));
        Touch("EnemyAttack1", n);
        Run("wait 0.1");
        Assert.Equal(70, HP(n));
    }

    [Theory]
    [InlineData(1, 1, "SmallHealthPot", 70, 80)] [InlineData(1, 3, "SmallHealthPot", 50, 70)]
    [InlineData(2, 4, "LargeHealthPot", 10, 80)] [InlineData(1, 5, "SmallUltPot", 30, 40)]
    [InlineData(2, 2, "LargeUltPot", 30, 100)] [InlineData(1, 6, "SmallUltPot", 95, 105)]
    public void TwoPotionsAtOnceArePickedUpOnceAndHealthIsCapped(int n, int hero, string pot, int before, int after)
    {
        Play(n, hero);
        bool ult = pot.Contains("Ult");
        if (ult) SetCharge(n, before);
        else if (n == 1) Level.player1HP = before; else Level.player2HP = before;
        // Two identical potion triggers overlap the hero at once; one playPotion sound and one
        // increase show only one is taken.
        Touch(pot, n);
        Touch(pot, n);
        Run("wait 0.1");
        // A small health potion adds 20 (50 to 70) but 70 stops at 80; a small ult potion adds 10
        // and is expected to carry 95 to 105, past 100.
        Assert.Equal(after, ult ? (int)Ult(n) : HP(n));
        Assert.Equal(1, Count("sound playPotion"));
    }

    [Theory]
    [InlineData(1, 1, "shieldSlam", 5)] [InlineData(1, 6, "throwKnife", 4)] [InlineData(2, 3, "iceSpell", 5)]
    [InlineData(1, 4, "bombToss", 5)] [InlineData(1, 5, "chargedArrow", 5)] [InlineData(2, 2, "axeUpper", 5)]
    public void Action2WaitsOutItsCooldownShownInSeconds(int n, int hero, string sound, int seconds)
    {
        Play(n, hero);
        // The cooldown icons are GameObject fields of whichever hero component declares
        // attack2CDNum, read by reflection so one lookup serves each hero's type.
        var icon = World.Components(Hero(n)).First(c => c.GetType().GetField("attack2CDNum") != null);
        SpriteRenderer Shown(string field) => ((GameObject)icon.GetType().GetField(field).GetValue(icon)).GetComponent<SpriteRenderer>();
        Do(n, "press Action2", "wait 1");
        // One second into a cooldown the counter shows seconds - 1, e.g. CDNum4 for 5 s or CDNum3
        // for the thief's 4 s.
        Assert.Equal("CDNum" + (seconds - 1), Shown("attack2CDNum").sprite.name);
        // This press falls inside the cooldown and must not fire; once it ends the counter sprite
        // is cleared, the icon returns to attack2UI1 and the next press fires.
        Do(n, "press Action2", $"wait {seconds - 1}");
        Assert.Equal(1, Count("sound " + sound));
        Assert.Null(Shown("attack2CDNum").sprite);
        Assert.Equal("attack2UI1", Shown("attack2UI").sprite.name);
        Do(n, "press Action2", "wait 0.6");
        Assert.Equal(2, Count("sound " + sound));
    }

    [Theory]
    [InlineData(1)] [InlineData(2)]
    public void TheThiefStabsOnlyInsideTheComboWindow(int n)
    {
        Play(n, 6);
        // Presses at 0, 0.3, 1.2 and 1.9 s: only the one 0.3 s after a swing stabs; 0.9 s after
        // the stab or 0.7 s after a swing starts a new swing.
        Do(n, "press Action1", "wait 0.3", "press Action1", "wait 0.9", "press Action1", "wait 0.7", "press Action1");
        Assert.Equal(new[] { "sound rogueSwing", "sound rogueStab", "sound rogueSwing", "sound rogueSwing" },
            printed.Where(l => l.StartsWith("sound")));
    }

    [Theory]
    [InlineData(1)] [InlineData(2)]
    public void TheSorcererCastsTheArcaneAttackInsideABoneJail(int n)
    {
        Play(n, 3);
        var jail = Touch("BoneJail", n);
        Do(n, "wait 0.1", "press Action1", "press Jump", "wait 0.3");
        Assert.Equal(1, Copies("SorcArcaneATK"));
        Assert.Equal(0, Copies("ArcaneBolt"));
        Assert.Equal(0, Hero(n).transform.position.y, 2);
        // Lifting the jail 10 units ends the overlap, so the next Action1 casts the normal bolt;
        // sorcSpell1 plays for both casts.
        jail.transform.position += new Vector3(0, 10);
        Do(n, "wait 0.8", "press Action1", "wait 0.2");
        Assert.Equal(1, Copies("ArcaneBolt"));
        Assert.Equal(2, Count("sound sorcSpell1"));
    }

    [Theory]
    [InlineData(1)] [InlineData(2)]
    public void TheTurretFacesAndFiresTheWayTheTinkererTurned(int n)
    {
        Play(n, 4);
        SetCharge(n, 100);
        Do(n, "press Action3", "wait 0.6");
        var turret = Find<Turret>().transform;
        Assert.Equal(1, Copies("Bullet1"));
        // A 0.05 s tap left turns the tinkerer: tinkFlipped is set, the turret mirrors to x scale
        // -1 and fires Bullet2, and a second later it sits on the object tagged TurretFollow.
        Do(n, "axis Move Horizontal -1 0.05", "wait 0.6");
        Assert.True(Level.tinkFlipped);
        Assert.Equal(-1, turret.localScale.x);
        Assert.Equal(1, Copies("Bullet2"));
        Do(n, "wait 1");
        Assert.Equal(0, Vector3.Distance(turret.position, GameObject.FindGameObjectWithTag("TurretFollow").transform.position), 2);
    }

    [Fact]
    public void StopHoldsTheHeroUntilGo()
    {
        Play(1, 5);
        var body = Hero(1).transform;
        float x = body.position.x;
        Touch("STOP");
        Run("wait 0.1", "axis Move Horizontal 1 0.3", "press Action1", "wait 0.3");
        Assert.Equal(x, body.position.x, 2);
        Assert.DoesNotContain("sound archerShoot", printed);
        Touch("GO");
        Run("wait 0.1", "axis Move Horizontal 1 0.3", "press Action1", "wait 0.3");
        Assert.True(body.position.x > x + 1);
        Assert.Contains("sound archerShoot", printed);
    }

    [Theory]
    [InlineData(false)] [InlineData(true)]
    public void AtHP0TheHeroDiesAndAloneEndsTheGame(bool multiplayer)
    {
        // Two ints reach HeroTest.Play with player 1 as the thief; three reach LevelTest.Play,
        // with a knight as player 1 and the thief as player 2, who takes the 5 HP hit.
        if (multiplayer) Play(4, 1, 6); else Play(1, 6);
        int n = multiplayer ? 2 : 1;
        if (n == 1) Level.player1HP = 5; else Level.player2HP = 5;
        Touch("EnemyAttack1", n);
        Run("wait 0.1");
        Assert.Contains("sound playerDeath", printed);
        Run("wait 2.1");
        Assert.Null(Hero(n));
        Assert.True(n == 1 ? Level.player1Dead : Level.player2Dead);
        Run("wait 2", "show");
        // Retry prompt and game-over music must appear only when no other player is alive.
        Assert.Equal(!multiplayer, printed.Contains("text retryText: TRY AGAIN? (0)"));
        Assert.Equal(!multiplayer, printed.Contains("music goverSong"));
    }

    // Only the last time out of view counts: coming back ends the check of the time before.
    [Theory]
    [InlineData(1, 1)] [InlineData(1, 2)] [InlineData(1, 3)] [InlineData(1, 4)] [InlineData(1, 5)] [InlineData(1, 6)]
    [InlineData(2, 1)] [InlineData(2, 2)] [InlineData(2, 3)] [InlineData(2, 4)] [InlineData(2, 5)] [InlineData(2, 6)]
    public void AHeroOutOfViewDiesAfterThreeQuartersOfASecond(int n, int hero)
    {
        Play(n, hero);
        var body = Hero(n).transform;
        Vector3 home = body.position;
        body.position = new Vector3(12, 0);
        Run("wait 0.5");
        body.position = home;
        Run("wait 0.1");
        body.position = new Vector3(12, 0);
        // 0.5 s out, 0.1 s back, then 0.7 s out leaves HP at 80 though the stints add past 0.75 s;
        // 0.1 s more, 0.8 s in one stint, kills the hero.
        Run("wait 0.7");
        Assert.Equal(80, HP(n));
        Run("wait 0.1");
        Assert.Equal(0, HP(n));
        Assert.Contains("sound playerDeath", printed);
    }
}
