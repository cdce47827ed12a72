using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the run's state across scenes: the menu choice, the mode, each player's hero (1 knight,
/// 2 barbarian, 3 sorcerer, 4 tinkerer, 5 ranger, 6 thief), death flags, the running score, extra
/// lives and the saved high scores. The menu scene's own copy lives on, as the menu's scripts are
/// linked to it; one left from an earlier visit is destroyed.
/// </summary>
public class MainMenuController : MonoBehaviour
{
    public int arrowSelection;
    public bool multiplayer;
    public int player1Char;
    public int player2Char;
    public bool p1Dead;
    public bool p2Dead;
    public int totalScore;
    public int extraLife;
    public int p1HighScore;
    public int p2HighScore;

    static MainMenuController current;

    void Awake()
    {
        if (current != null && current != this)
            Destroy(current.gameObject);
        current = this;
        DontDestroyOnLoad(gameObject);
        // The keys the levels, game over and credits save under.
        p1HighScore = PlayerPrefs.GetInt("p1Score");
        p2HighScore = PlayerPrefs.GetInt("p2Score");
    }

    /// <summary>Player 2 is out of a single-player run from the start.</summary>
    public void StartSinglePlayer()
    {
        multiplayer = false;
        p2Dead = true;
        SceneManager.LoadScene(3);
    }

    public void StartMultiplayer()
    {
        multiplayer = true;
        SceneManager.LoadScene(3);
    }
}
