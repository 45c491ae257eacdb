/*
 * Shows the player's remaining flight power as the fill of this Image and as text with two
 * decimals.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerBar : MonoBehaviour
{
    private Image powerbar;
    public Text Ptext;
    
    void Start()
    {
        
        powerbar = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Example: PowerTime 2.5 with PowerMax 5 gives a fill of 0.5. fillAmount only shows when
        // the Image type is Filled.
        powerbar.fillAmount = Player.PowerTime/Player.PowerMax;

        if (Player.PowerTime >=0)
        {
            Ptext.text = "P:"+Player.PowerTime.ToString("f2");
        }

    }
}
