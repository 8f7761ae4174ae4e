/*
 * Shows the score and the death message by listening to the static scoreCounter and playerDied
 * events. It toggles pause by switching the global time scale and the paused text. The score
 * starts at 0 and rises by one per event.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Controller : MonoBehaviour
{
    [SerializeField] GameObject pausedText;
    [SerializeField] GameObject scoreObj;
    [SerializeField] GameObject deadObj;
    TextMeshProUGUI scoreText;
    private int scoreValue;
    
    private bool paused = false;
    
    void Awake()
    {
        scoreText = scoreObj.GetComponent<TextMeshProUGUI>();
        scoreText.text = scoreValue.ToString();
    }

    //Subscribe methods to events involving UI
    void OnEnable()
    {
        score_trigger.scoreCounter += increaseScore;
        PlayerMovement.playerDied += enableDeadText;
    }

    void OnDisable()
    {
        score_trigger.scoreCounter -= increaseScore;
        PlayerMovement.playerDied -= enableDeadText;
    }
    
    /// <summary>
    /// Each call flips the state: running pauses with the text shown, and paused resumes with it
    /// hidden.
    /// </summary>
    void PauseGame()
    {
        if (paused)
        {
            Time.timeScale = 1;
            pausedText.SetActive(false);
        }
        else
        {
            Time.timeScale = 0;
            pausedText.SetActive(true);
        }
        

       
        paused = !paused;
    }

    void HomeButton()
    {
        // The scene name must match a scene in the build.
        SceneManager.LoadScene("Main_menu");
    }

    void increaseScore()
    {
        scoreValue++;
        scoreText.text = scoreValue.ToString();
        Debug.Log("Score: " + scoreText.text);
    }

    void enableDeadText()
    {
        deadObj.SetActive(true);
    }
}
