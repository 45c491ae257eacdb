/*
 * Sets up each child LevelItem. Child i gets level i + 1 and is locked when that number is above
 * the level stored in PlayerPrefs; every child needs a LevelItem.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        LoadLevel();
    }
    private void LoadLevel()
    {
        int currentLevel = PlayerPrefs.GetInt("level",1);
        for (int i = 0; i < transform.childCount; i++)
        {
            // Example: a stored level of 3 with five children unlocks levels 1 to 3 and locks 4
            // and 5. With no stored value, only level 1 is open.
            if (i+1>currentLevel)
            {
                transform.GetChild(i).GetComponent<LevelItem>().Init(i+1,true);
            }
            else
            {
                transform.GetChild(i).GetComponent<LevelItem>().Init(i+1,false);
            }
        }
    }
    
}
