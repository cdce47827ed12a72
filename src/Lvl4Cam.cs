using System.Collections;
using System.Collections.Generic;
using E7.Introloop;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the fourth stage: a pan to the Banshee's arena, the Banshee fight, and the score tally once
/// stoneDestroyed is set. Lvl4BGScroll reads cameraRight, the Banshee reads bossFightStarted and
/// sets bansheeDead.
/// </summary>
public class Lvl4Cam : MonoBehaviour
{
    public GameObject audioController;

    public IntroloopAudio lvl4Song;
    public IntroloopAudio victorySong;

    public GameObject boss;
    public GameObject player1, player2;

    public bool cameraRight;
    public bool bossFightStarted;
    public bool bansheeDead;

    public GameObject pressToCont;
    public Text stageTotalText, totalScoreText;

    private int healthScore, stageScore, totalScore;
    private bool bossFightEnded;
    private bool endStarted;

    // Start is called before the first frame update
    void Start()
    {
        // Players are held until the pan to the arena is over and the fight starts.
        gameObject.GetComponent<LevelController>().playersStop = true;
        StartCoroutine(StartLevel());
    }

    private void FixedUpdate()
    {
        if (gameObject.GetComponent<LevelController>().startEndScene && !endStarted)
        {
            endStarted = true;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }

        // EndLevel sets bossFightEnded before its first yield, so the stage score is added once.
        if (gameObject.GetComponent<LevelController>().stoneDestroyed && !bossFightEnded)
        {
            StartCoroutine(EndLevel());
        }
    }

    private void LateUpdate()
    {
        // The camera moves at 1.2 units per second while cameraRight is set.
        if (cameraRight)
        {
            transform.Translate(Vector3.right * Time.deltaTime * 1.2f);
        }
    }

    IEnumerator StartLevel()
    {
        yield return new WaitForSeconds(0.35f);
        IntroloopPlayer.Instance.Play(lvl4Song);
        if (!gameObject.GetComponent<LevelController>().player1Dead)
        {
            player1.SetActive(true);
        }
        if (!gameObject.GetComponent<LevelController>().player2Dead)
        {
            player2.SetActive(true);
        }
        // The Banshee is enabled with the players, since it looks them up by tag on its Start.
        boss.SetActive(true);
        cameraRight = true;
        // A 6 s pan at 1.2 units per second moves the camera 7.2 units to the arena.
        yield return new WaitForSeconds(6f);
        cameraRight = false;
        bossFightStarted = true;
        gameObject.GetComponent<LevelController>().playersStop = false;
    }

    IEnumerator EndLevel()
    {
        bossFightEnded = true;
        // Combined HP is worth 10 points per point, as on the other stages.
        healthScore = (gameObject.GetComponent<LevelController>().player1HP + gameObject.GetComponent<LevelController>().player2HP) * 10;
        stageScore = gameObject.GetComponent<LevelController>().currentScore + healthScore;
        totalScore = GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore + stageScore;
        GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore = totalScore;

        yield return new WaitForSeconds(1.25f);
        IntroloopPlayer.Instance.Stop();
        IntroloopPlayer.Instance.Play(victorySong);
        yield return new WaitForSeconds(1f);
        audioController.GetComponent<AudioController>().UIScore1();
        stageTotalText.text = "STAGE TOTAL: " + stageScore;
        stageTotalText.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        audioController.GetComponent<AudioController>().UIScore1();
        totalScoreText.text = "TOTAL SCORE: " + totalScore;
        totalScoreText.gameObject.SetActive(true);
        pressToCont.SetActive(true);
        // levelEnded is set only after the totals and the continue prompt are shown.
        gameObject.GetComponent<LevelController>().levelEnded = true;
    }
}
