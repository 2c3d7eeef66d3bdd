using UnityEngine;
using UnityEngine.UI;

public class CheatButton : MonoBehaviour
{
    public Color ActivatedColor;
    public string CheatId;

    bool Activated;
    Button button;
    ColorBlock cb;

    void Awake()
    {
        button = GetComponent<Button>();
        // The stored block starts as the button's own colours with the activated look.
        cb = button.colors;
        cb.normalColor = ActivatedColor;
        cb.highlightedColor = ActivatedColor;
        cb.colorMultiplier = 1f;
    }

    public void ToggleCheat()
    {
        Debug.Log("togle");
        Activated = !Activated;
        // Swap the shown colours with the stored block, so each press alternates between the two
        // sets.
        var b = button.colors;
        button.colors = cb;
        cb = b;
    }
}
