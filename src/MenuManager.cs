using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MenuManager : MonoBehaviour
{
    [SerializeField] private Text scoreTxt;
    int score;

    // Start is called before the first frame update
    void Start()
    {
        // Reads the static score left by the last game, or 0 before any game has run.
        score = GameManager.score;

        // The same script serves menus without a score label, so a missing text is skipped.
        if (scoreTxt != null)
        {
            scoreTxt.text = "Score: " + score.ToString();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //Starts game on button click
    public void PlayGame()
    {
        //Load scene
        SceneManager.LoadScene("GameScene");
    }

    //Quits game on button click
    public void QuitGame()
    {
        // Has no effect in the editor; it only closes a built player.
        Application.Quit();
    }

    //How to Menu
    public void HowTo()
    {
        //Loads HowTo scene
        SceneManager.LoadScene("HowTo");
    }

    //Returns to MainMenu
    public void ToMainMenu()
    {
        //Loads Main Menu scene
        SceneManager.LoadScene("MainMenu");
    }
}
