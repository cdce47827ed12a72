/*
 * Plays the game's sound effects: each public method plays the clip in its matching field once
 * through the AudioSource on the same object. The source is looked up once when the object wakes
 * and reused by every call. Scripts reach this class through the AudioController object that each
 * scene builder creates and passes to them as audioController.
 */
using UnityEngine;

/// <summary>
/// Sits on the object named "AudioController" in every scene. Each method plays its own clip once
/// through the AudioSource beside it. PlayOneShot does not depend on game time, so PauseIn and
/// PauseOut still play while timeScale is 0.
/// </summary>
public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Each clip field backs the method of the same name below. A field left unassigned is given a
    /// blank clip named after it when the host fills the scene's objects.
    /// </summary>
    public AudioClip archerShoot;
    public AudioClip archerUlt;
    public AudioClip axeUpper;
    public AudioClip bansheeDead;
    public AudioClip bombExplode;
    public AudioClip bombToss;
    public AudioClip catSound;
    public AudioClip chargedArrow;
    public AudioClip chickSound;
    public AudioClip fallHole;
    public AudioClip firePillar;
    public AudioClip goArrow;
    public AudioClip iceSpell;
    public AudioClip lancerA1;
    public AudioClip laugh;
    public AudioClip lightning;
    public AudioClip pauseIn;
    public AudioClip pauseOut;
    public AudioClip playBarbA1;
    public AudioClip playHit1;
    public AudioClip playKnightA1;
    public AudioClip playPotion;
    public AudioClip playerDeath;
    public AudioClip playerHit2;
    public AudioClip playerLand;
    public AudioClip rogueStab;
    public AudioClip rogueSwing;
    public AudioClip rogueUlt;
    public AudioClip shieldSlam;
    public AudioClip shotGun1;
    public AudioClip shotGun2;
    public AudioClip sorcSpell1;
    public AudioClip spikes;
    public AudioClip spin1;
    public AudioClip throwKnife;
    public AudioClip turretShot;
    public AudioClip uiError;
    public AudioClip uiScore1;
    public AudioClip uiSelect;
    public AudioClip uiSelection;
    public AudioClip warUltLand;

    /// <summary>
    /// Cached so the play methods do not look up the component on every call. They assume an
    /// AudioSource sits beside this script.
    /// </summary>
    AudioSource source;

    void Awake()
    {
        // The host's Audio builder adds the AudioSource before this script, so the lookup finds it
        // when Awake runs.
        source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// PlayOneShot lets clips overlap instead of cutting off a sound already playing, so rapid
    /// attacks layer their sounds.
    /// </summary>
    public void ArcherShoot() { source.PlayOneShot(archerShoot); }
    public void ArcherUlt() { source.PlayOneShot(archerUlt); }
    public void AxeUpper() { source.PlayOneShot(axeUpper); }
    public void BansheeDead() { source.PlayOneShot(bansheeDead); }
    public void BombExplode() { source.PlayOneShot(bombExplode); }
    public void BombToss() { source.PlayOneShot(bombToss); }
    public void CatSound() { source.PlayOneShot(catSound); }
    public void ChargedArrow() { source.PlayOneShot(chargedArrow); }
    public void ChickSound() { source.PlayOneShot(chickSound); }
    public void FallHole() { source.PlayOneShot(fallHole); }
    public void FirePillar() { source.PlayOneShot(firePillar); }
    public void GoArrow() { source.PlayOneShot(goArrow); }
    public void IceSpell() { source.PlayOneShot(iceSpell); }
    public void LancerA1() { source.PlayOneShot(lancerA1); }
    public void Laugh() { source.PlayOneShot(laugh); }
    public void Lightning() { source.PlayOneShot(lightning); }
    /// <summary>
    /// Pause sounds use the same path as the rest; only their clips differ.
    /// </summary>
    public void PauseIn() { source.PlayOneShot(pauseIn); }
    public void PauseOut() { source.PlayOneShot(pauseOut); }
    public void PlayBarbA1() { source.PlayOneShot(playBarbA1); }
    public void PlayHit1() { source.PlayOneShot(playHit1); }
    public void PlayKnightA1() { source.PlayOneShot(playKnightA1); }
    public void PlayPotion() { source.PlayOneShot(playPotion); }
    public void PlayerDeath() { source.PlayOneShot(playerDeath); }
    public void PlayerHit2() { source.PlayOneShot(playerHit2); }
    public void PlayerLand() { source.PlayOneShot(playerLand); }
    public void RogueStab() { source.PlayOneShot(rogueStab); }
    public void RogueSwing() { source.PlayOneShot(rogueSwing); }
    public void RogueUlt() { source.PlayOneShot(rogueUlt); }
    public void ShieldSlam() { source.PlayOneShot(shieldSlam); }
    public void ShotGun1() { source.PlayOneShot(shotGun1); }
    public void ShotGun2() { source.PlayOneShot(shotGun2); }
    public void SorcSpell1() { source.PlayOneShot(sorcSpell1); }
    public void Spikes() { source.PlayOneShot(spikes); }
    public void Spin1() { source.PlayOneShot(spin1); }
    public void ThrowKnife() { source.PlayOneShot(throwKnife); }
    public void TurretShot() { source.PlayOneShot(turretShot); }
    /// <summary>
    /// The UI sounds follow the same pattern as the combat sounds, so menus and levels share this
    /// one component.
    /// </summary>
    public void UIError() { source.PlayOneShot(uiError); }
    public void UIScore1() { source.PlayOneShot(uiScore1); }
    public void UISelect() { source.PlayOneShot(uiSelect); }
    public void UISelection() { source.PlayOneShot(uiSelection); }
    /// <summary>
    /// A new sound needs both a clip field above and a method like these. Only the field gets a
    /// placeholder when the host fills the scene's objects.
    /// </summary>
    public void WarUltLand() { source.PlayOneShot(warUltLand); }
}
