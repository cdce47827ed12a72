/*
 * Plays a short scene after a level. It shows each player whose dead flag in MainMenuController is
 * false. Then it fades a black sprite out, plays a song, shows thank-you text and grants one extra
 * life. After holding for 11.5 seconds it fades back to black and loads the next scene in build
 * order.
 */
using System.Collections;
using System.Collections.Generic;
using E7.Introloop;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PostLvl1 : MonoBehaviour
{
    public IntroloopAudio lvl1Song;
    public GameObject player1;
    public GameObject player2;
    public GameObject blackBG;
    GameObject mmController;
    public GameObject thanksText;

    public int playerId = 0;

    private Player player;

    bool buttonPressed;

    // Start is called before the first frame update
    void Start()
    {
        player = ReInput.players.GetPlayer(playerId);

        mmController = GameObject.Find("MainMenuController");
        // Each player object is switched on only when MainMenuController says that player is
        // alive. Otherwise it stays in whatever state the scene left it.
        if (!GameObject.Find("MainMenuController").GetComponent<MainMenuController>().p1Dead)
        {
            player1.SetActive(true);
        }
        if (!GameObject.Find("MainMenuController").GetComponent<MainMenuController>().p2Dead)
        {
            player2.SetActive(true);
        }
        StartCoroutine(FadeOut());
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The fade steps alpha by 0.2 every 0.22 seconds, about 0.9 seconds in each direction.
    /// extraLife is raised by one each time this scene runs. The music fades over 1 second before
    /// the next build index loads.
    /// </summary>
    IEnumerator FadeOut()
    {
        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.8f);
        yield return new WaitForSeconds(0.22f);
        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.6f);
        yield return new WaitForSeconds(0.22f);
        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.4f);
        yield return new WaitForSeconds(0.22f);
        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.2f);
        yield return new WaitForSeconds(0.22f);
        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0f);
        IntroloopPlayer.Instance.Play(lvl1Song);
        yield return new WaitForSeconds(0.22f);
        thanksText.SetActive(true);
        mmController.GetComponent<MainMenuController>().extraLife += 1;
        yield return new WaitForSeconds(11.5f);
        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.2f);
        yield return new WaitForSeconds(0.22f);
        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.4f);
        yield return new WaitForSeconds(0.22f);
        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.6f);
        yield return new WaitForSeconds(0.22f);
        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.8f);
        yield return new WaitForSeconds(0.22f);
        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
        IntroloopPlayer.Instance.StopFade(1f);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }


}
