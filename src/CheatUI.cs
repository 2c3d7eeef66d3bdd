/*
 * Destroys the game object it is attached to when Start runs.
 */
using UnityEngine;

public class CheatUI : MonoBehaviour
{
    public GameObject CheatMenu;
    public GameObject OpenCheatButton;
    public GameObject CheatButtonPrefabs;

    void Start()
    {
        Destroy(gameObject);
    }
}
