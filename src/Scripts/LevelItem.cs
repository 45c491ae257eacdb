/*
 * A level-select button. Init stores a level id and sets whether the button can be pressed, and a
 * click loads the scene whose build index equals that id.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
    private int LevelId;
    private Button btn;
    void Awake()
    {
        btn = GetComponent<Button>();
        // The listener and btn are set in Awake, which Unity runs before LevelManager's Start
        // calls Init.
        btn.onClick.AddListener(OnClick);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Init(int id,bool isLock)
    {
        LevelId = id;
        if (isLock)
        {
            btn.interactable = false;
        }
        else
        {
            btn.interactable = true;
        }
        
    }
    
    
    private void OnClick()
    {
        SceneManager.LoadScene(LevelId);
    }
}
