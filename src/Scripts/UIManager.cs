/*
 * Start-menu controller that switches between the start and level panels and quits the
 * application.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public GameObject LevelPanel;
    public GameObject startPanel;
    void Awake()
    {
        // Restores normal time in case the menu is reached while the game is paused.
        Time.timeScale = 1;
    }


    public void Quit()
    {
        Application.Quit();
    }

    public void ClosePanel()
    {
        LevelPanel.SetActive(false);
        startPanel.SetActive(true);
    }
    public void OpenPanel()
    {
        LevelPanel.SetActive(true);
        startPanel.SetActive(false);
    }
}
