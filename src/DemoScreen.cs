/*
 * Waits for the Rewired player chosen by playerId to release any of Jump, Start, Action1 or
 * Action2, then loads build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;

public class DemoScreen : MonoBehaviour
{
    public int playerId;
    private Player player;
    bool buttonPressed;

    // Start is called before the first frame update
    void Start()
    {
        player = ReInput.players.GetPlayer(playerId);
    }

    // Update is called once per frame
    void Update()
    {
        // buttonPressed blocks a second LoadScene call when several of these buttons are released
        // in the same frame or before the scene change takes effect.
        if (player.GetButtonUp("Jump") && !buttonPressed)
        {
            buttonPressed = true;
            SceneManager.LoadScene(1);
        }

        if (player.GetButtonUp("Start") && !buttonPressed)
        {
            buttonPressed = true;
            SceneManager.LoadScene(1);
        }

        if (player.GetButtonUp("Action1") && !buttonPressed)
        {
            buttonPressed = true;
            SceneManager.LoadScene(1);
        }
        if (player.GetButtonUp("Action2") && !buttonPressed)
        {
            buttonPressed = true;
            SceneManager.LoadScene(1);
        }
    }
}
