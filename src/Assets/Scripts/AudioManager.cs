/*
 * Plays random clips from audioGroup back to back. Start picks an index, Update plays it once, and
 * whenever the source goes silent a new random index is chosen and played on the next frame.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioClip[] audioGroup;
    [SerializeField] private int playingIndex;
    [SerializeField] private bool canPlayAudio;
    public AudioSource audioSource;
    void Start()
    {
        canPlayAudio = true;
        // Integer Random.Range excludes the upper bound, so the index runs from 0 to Length-1, and
        // audioGroup needs at least one clip.
        playingIndex = Random.Range(0, audioGroup.Length);
    }

    void Update()
    {
        if (canPlayAudio)
        {
            PlayAudio();
            canPlayAudio = false;
        }

        if (!audioSource.isPlaying)
        {
            playingIndex = Random.Range(0, audioGroup.Length);
            canPlayAudio = true;
        }
    }

    void PlayAudio()
    {
        audioSource.clip = audioGroup[playingIndex];
        audioSource.Play();
    }
}
