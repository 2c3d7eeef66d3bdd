/*
 * Checks the menu components by building each on inactive objects, activating them, stepping time
 * and calling their event methods directly. Console output is captured, so the lines that
 * Debug.Log and AudioSource write can be compared in order. Every object built goes into a list
 * that Dispose destroys, and the console is then restored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : IDisposable
{
    readonly List<GameObject> built = new List<GameObject>();
    readonly TextWriter standard = Console.Out;
    readonly StringWriter output = new StringWriter();

    public MenuTests()
    {
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(standard);
        built.ForEach(Object.Destroy);
    }

    /// <summary>
    /// Setting fields before activation lets Awake and OnEnable see them.
    /// </summary>
    T Inactive<T>(string name) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        built.Add(gameObject);
        return gameObject.AddComponent<T>();
    }

    string[] Lines()
    {
        // Empty entries are dropped, so blank output adds no line.
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void CheatButtonColoursAlternateWithEachToggle()
    {
        var button = Inactive<Button>("Cheat button");
        var own = new ColorBlock { normalColor = new Color(1f, 1f, 1f), pressedColor = new Color(0.5f, 0.5f, 0.5f), colorMultiplier = 2f };
        button.colors = own;
        var cheatButton = button.gameObject.AddComponent<CheatButton>();
        var green = new Color(0f, 1f, 0f);
        cheatButton.ActivatedColor = green;
        button.gameObject.SetActive(true);
        cheatButton.ToggleCheat();
        // Only normal, highlighted and the multiplier change. The second toggle must restore
        // pressedColor 0.5 and multiplier 2 exactly, since record equality compares every field.
        Assert.Equal(own with { normalColor = green, highlightedColor = green, colorMultiplier = 1f }, button.colors);
        cheatButton.ToggleCheat();
        Assert.Equal(own, button.colors);
    }

    [Fact]
    public void CheatUIIsGoneBeforeTheFirstFrame()
    {
        Inactive<CheatUI>("Cheat menu").gameObject.SetActive(true);
        Time.Step(1f);
        // FindObjectOfType skips inactive objects and removed ones, so null means either happened.
        Assert.Null(Object.FindObjectOfType<CheatUI>());
    }

    [Fact]
    public void CharacterSwitchHidesOnlyTheCurrentCharactersButton()
    {
        var dialog = Inactive<DialogCharacterSwitch>("Character switch");
        // The buttons start inactive, so activating the dialog is what shows the others.
        dialog.characterButtons = Enumerable.Range(0, 3).Select(i => Inactive<Button>("Character " + i)).ToArray();
        dialog.currentCharacterIndex = 1;
        dialog.gameObject.SetActive(true);
        bool[] Shown() => dialog.characterButtons.Select(b => b.gameObject.activeSelf).ToArray();
        Assert.Equal(new[] { true, false, true }, Shown());
        dialog.OnCharacterSelected(2);
        Assert.Equal(new[] { true, true, false }, Shown());
        // 3 is past the last index; all buttons show and nothing throws.
        dialog.SetCharacterButtonVisibility(3);
        Assert.Equal(new[] { true, true, true }, Shown());
    }

    [Fact]
    public void LoadingLogsProgressHoldsAt09AndThenActivatesGame()
    {
        Inactive<LoadingScene>("Loading").gameObject.SetActive(true);
        for (var frame = 0; frame < 5; frame++)
            Time.Step(0.1f);
        // Each step adds 0.25 to progress, capped at 0.9, and the 0.9 value adds no Progress line.
        Assert.Equal(new[] { "Unused assets unloaded", "Progress: 0", "Progress: 0.25", "Progress: 0.5", "Progress: 0.75" }, Lines());
        Time.Step(0.1f);
        // The sixth step finds the load at 0.9 with allowSceneActivation set, so it activates.
        Assert.Equal("Scene Game is now active", Lines()[5]);
    }

    [Fact]
    public void AnimationEventsPlayThroughTheMenuAndEnableTheSlideShowOnlyWhenThere()
    {
        var animator = Inactive<MainMenuAnimator>("Animator");
        animator.flySfx = new AudioClip { name = "fly" };
        animator.stMapSfx = new AudioClip { name = "stage map" };
        animator.hoodUpSfx = new AudioClip { name = "hood up" };
        // Called before mainMenu and slideShow are set, and must neither throw nor print.
        animator.PlayFlySfx();
        animator.EnableSlideShow();
        animator.mainMenu = Inactive<MainMenuScene>("Menu");
        animator.mainMenu.audioSource = animator.mainMenu.gameObject.AddComponent<AudioSource>();
        animator.slideShow = animator.mainMenu.gameObject.AddComponent<SlideShowController>();
        animator.PlayFlySfx();
        animator.PlayStMapSfx();
        animator.PlayHoodUpSfx();
        animator.PlayMusic();
        animator.EnableSlideShow();
        // Each line carries the AudioSource's name, copied from its object "Menu"; PlayMusic adds
        // no line.
        Assert.Equal(new[] { "Menu plays fly", "Menu plays stage map", "Menu plays hood up" }, Lines());
        Assert.True(animator.slideShow.Enable);
    }
}
