using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    [SerializeField] private Text scoreText;
    /// <summary>
    /// Static so the menu scene can still read the score after this scene unloads.
    /// </summary>
    public static int score = 0;
    public static int hp;

    // Start is called before the first frame update
    void Start()
    {
        // Lives reset to 6 each time the game scene starts.
        hp = 6;
        score = 0;
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = "Score: " + score.ToString();

        // Checked every frame; the scene load happens once hp reaches zero or below.
        if (hp <= 0)
            GameOver();
    }

    void GameOver()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
