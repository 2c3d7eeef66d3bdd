/*
 * Holds one dialog's text and per-button callbacks; a click removes the dialog, then runs that
 * button's callback with the stored data.
 */
using System;
using UnityEngine;

public class BaseGameDialog : MonoBehaviour
{
    public string data;
    public string title;
    public string content;
    public string[] buttonLabels;
    public Action<string>[] buttonCallbacks;

    public void OnButtonClicked(int index)
    {
        Destroy(gameObject);
        buttonCallbacks[index]?.Invoke(data);
    }
}
