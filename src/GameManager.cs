/*
 * Builds dialogs as new active GameObjects carrying a BaseGameDialog, whose button labels pair by
 * index with callbacks. The confirmation has one OK button with no callback, yes/no runs only
 * onYes, and no-internet offers Retry and Cancel with the given callbacks. Fixed texts come from
 * LoadKey.
 */
using System;
using UnityEngine;
using static MyClasses.MyLocalizationManager;

public class GameManager : MonoBehaviour
{
    public PlayGameScene PlayGameScene;

    public void CreateConfirmationDialog(string data, string title, string content)
    {
        CreateDialog(data, title, content, new[] { LoadKey("_DIALOG_BUTTON_OK") }, new Action<string>[] { null });
    }

    public void CreateYesNoDialog(string data, string title, string content, string buttonYes, string buttonNo, Action<string> onYes)
    {
        CreateDialog(data, title, content, new[] { buttonYes, buttonNo }, new[] { onYes, null });
    }

    public void CreateNoInternetDialog(string data, Action<string> onRetry, Action<string> onCancel, Cheat cheat)
    {
        CreateDialog(data, LoadKey("_DIALOG_NO_INTERNET_TITLE"), LoadKey("_DIALOG_NO_INTERNET_CONTENT"),
            new[] { LoadKey("_DIALOG_BUTTON_RETRY"), LoadKey("_DIALOG_BUTTON_CANCEL") }, new[] { onRetry, onCancel });
    }

    void CreateDialog(string data, string title, string content, string[] buttonLabels, Action<string>[] buttonCallbacks)
    {
        // Nothing keeps this reference; callers reach the dialog by searching for it, which works
        // at once because the object is active.
        var dialog = new GameObject("Dialog").AddComponent<BaseGameDialog>();
        dialog.data = data;
        dialog.title = title;
        dialog.content = content;
        dialog.buttonLabels = buttonLabels;
        dialog.buttonCallbacks = buttonCallbacks;
    }
}
