/*
 * One flag that the menu animator's slideshow event turns on.
 */
using UnityEngine;

public class SlideShowController : MonoBehaviour
{
    public bool Enable;
}
