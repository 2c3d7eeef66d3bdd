using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadingScene : MonoBehaviour
{
    void Start()
    {
        // Collect and unload unused assets before loading so the previous scene's memory is freed
        // first.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        StartCoroutine(LoadLevelWithProgress());
    }

    IEnumerator LoadLevelWithProgress()
    {
        // Start loading the scene asynchronously
        AsyncOperation operation = SceneManager.LoadSceneAsync("Game");

        // Do not allow the scene to activate (display) immediately after it's loaded
        operation.allowSceneActivation = false;

        // With activation held back, progress stops at 0.9 and never reaches 1, so waiting for 1
        // would loop forever.
        while (operation.progress < 0.9f) // The loading progress is capped at 0.9 until the scene is fully activated
        {
            PhoenixDebug.Log("Progress: " + operation.progress);
            yield return null; // Wait for the next frame
        }

        // When the loading is finished, allow the scene to be activated
        operation.allowSceneActivation = true;
    }
}
