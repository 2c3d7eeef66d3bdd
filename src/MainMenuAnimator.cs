/*
 * Public no-argument methods that play one of the assigned clips through the main menu scene or
 * switch on the slideshow, each skipping the call when its target reference is unassigned.
 */
using UnityEngine;
using DG.Tweening;

public class MainMenuAnimator : MonoBehaviour
{
    public AudioClip flySfx;

    public AudioClip stMapSfx;

    public AudioClip hoodUpSfx;

    public AudioClip backgroundMusic;

    public MainMenuScene mainMenu;

    public SlideShowController slideShow;

    public void PlayFlySfx()
    {
        // The null check lets this component run without a menu scene assigned instead of
        // throwing.
        if (mainMenu != null)
        {
            mainMenu.PlaySfx(flySfx);
        }
    }

    public void PlayStMapSfx()
    {
        if (mainMenu != null)
        {
            mainMenu.PlaySfx(stMapSfx);
        }
    }

    public void PlayHoodUpSfx()
    {
        if (mainMenu != null)
        {
            mainMenu.PlaySfx(hoodUpSfx);
        }
    }

    public void PlayMusic()
    {
    }

    public void EnableSlideShow()
    {
        if (slideShow != null)
        {
            // Enabling goes through the controller's Enable property.
            slideShow.Enable = true;
        }
    }
}
