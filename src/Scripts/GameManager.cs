/*
 * Per-scene game controller reached through the static instance. It labels the level, records
 * unlocked progress in PlayerPrefs under "level", hands scene changes to SceneFader, and pauses or
 * resumes by setting Time.timeScale alongside the pause panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public GameObject pausePanel;
    public Text levelNumber;
    void Awake()
    {
        // A second GameManager destroys its own GameObject and returns before it touches the label
        // or the time scale.
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        levelNumber.text="Level:" + SceneManager.GetActiveScene().buildIndex.ToString();
        Time.timeScale = 1;
    }
    

    public void NextLevel()
    {
        
        Debug.Log("Maxlevel:"+PlayerPrefs.GetInt("level",1));
        // Only raises the stored level. In build index 2 with 2 stored, 3 is saved; with 5 stored,
        // nothing changes.
        if (SceneManager.GetActiveScene().buildIndex+1>=PlayerPrefs.GetInt("level",1))
        {
            PlayerPrefs.SetInt("level",SceneManager.GetActiveScene().buildIndex+1);
            
            Debug.Log("Save"+(SceneManager.GetActiveScene().buildIndex + 1));
        }
        
        
        // Needs a SceneFader in the scene, which fades out and then loads the next build index.
        FindObjectOfType<SceneFader>().FadeTo();
        
    }

    public void GameOver()
    {
        pausePanel.SetActive(false);
        FindObjectOfType<SceneFader>().ReStartFadeTo();

    }

    public void Quit()
    {
        Application.Quit();
    }

    public void Back()
    {
        Time.timeScale = 1;
        pausePanel.SetActive(false);
        SceneManager.LoadScene("StartScene");
    }

    public void Pause()
    {
        // Time scale 0 halts physics steps and any motion driven by deltaTime; Continue and Back
        // restore it to 1.
        Time.timeScale = 0;
        pausePanel.SetActive(true);
    }

    public void Continue()
    {
        pausePanel.SetActive(false);
        Time.timeScale = 1;
    }
}
