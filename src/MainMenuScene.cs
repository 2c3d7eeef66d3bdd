/*
 * Plays one-shot clips through audioSource, which must be assigned before any call.
 */
using UnityEngine;

public class MainMenuScene : MonoBehaviour
{
    public AudioSource audioSource;

    public void PlaySfx(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}
