/*
 * Fades a full-screen black image. Start fades in from opaque, while FadeTo and ReStartFadeTo fade
 * out and, one second later, load the next or the current build index. Both fades share the alpha
 * field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneFader : MonoBehaviour
{
    public Image blackImage;
    [SerializeField]
    private float alpha;
    // Start is called before the first frame update

    void Start()
    {
        Time.timeScale = 1;
        StartCoroutine(FadeIn());
        
    }
    public void FadeTo()
    {
        StartCoroutine(FadeOut());
        Invoke("LoadNextScene",1f);
    }
    public void ReStartFadeTo()
    {
        // Resets the time scale first because the game may be paused. At a time scale of 0,
        // deltaTime stays 0 and the one-second Invoke never fires.
        Time.timeScale = 1;
        StartCoroutine(FadeOut());
        Invoke("LoadThisScene",1f);
    }
    IEnumerator FadeIn()
    {
        alpha = 1f;
        // Alpha drops by the frame time, so the fade takes about one second, roughly 60 frames at
        // 60 fps. WaitForSeconds(0) resumes on the next frame.
        while (alpha>0f)
        {
            alpha -= Time.deltaTime;
            blackImage.color =new Color(0f,0f,0f,alpha);
            yield return new WaitForSeconds(0f);
        }
        
        
    }

    IEnumerator FadeOut()
    {
        alpha = 0f;
        while (alpha < 1f)
        {
            alpha += Time.deltaTime;
            blackImage.color =new Color(0f,0f,0f,alpha);
            yield return new WaitForSeconds(0f);
        }
        
    }

    private void LoadNextScene()
    {
        // A scene must exist at the next build index.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    private void LoadThisScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
