/*
 * Drives the game's scripts without an engine. Each scene's components go onto an inactive object,
 * so every reference is set before Awake and OnEnable run. Rewards, a round-end interstitial and
 * the launch difficulty change are then triggered by writing emulator RAM and stepping time, and
 * their results printed. The menu objects are built the same way and their events fired by hand.
 * Dialogs are never held by reference: each click searches for the first active BaseGameDialog.
 */
using System;
using System.Linq;
using Phoenix;
using PhoenixSDK;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Plays the Unity host: builds each scene as a scene load would, steps frames, writes the game's
// state into the emulator's RAM and makes the clicks and animation events that the scenes wire.
var play = Inactive("Play scene");
var gameManager = play.AddComponent<GameManager>();
var scene = play.AddComponent<PlayGameScene>();
var emulator = play.AddComponent<PhoenixManager>();
var ads = play.AddComponent<AdsManager>();
var cheat = play.AddComponent<StreetsOfRageCheat>();
gameManager.PlayGameScene = scene;
scene.adsManager = ads;
scene.phoenixManager = emulator;
play.SetActive(true);
// One step runs every pending Start, so PlayGameScene.Start can pass the ads and emulator managers
// to the cheat the scene holds by then.
Time.Step(1f);
Console.WriteLine($"The cheat registered with the play scene: {scene.cheat == cheat}");

// Puts the state byte at 22, the state the tests use for offering all three cheats.
emulator.SetByteAtAddress(0xFFFF00, 22);
Reward("More continues", 0xFFFF1A, 2, scene.cheat.ApplyFirstCheat);
Reward("More special attacks", 0xFFFF21, 1, scene.cheat.ApplySecondCheat);
// The third cheat is called on the concrete component, since Cheat declares only the first two
// apply methods.
Reward("More lives", 0xFFFF20, 3, cheat.ApplyThirdCheat);

Console.WriteLine("Round end, an interstitial loaded:");
ads.IsInterstitialLoaded = true;
emulator.SetByteAtAddress(0xFFFF00, 26);
cheat.StartEventShowInterstitialAdsOnEndLevel();
foreach (var seconds in new[] { 3f, 1f })
{
    Time.Step(seconds);
    Console.WriteLine($"   game paused: {emulator.isPaused}, by an ad: {scene.isInterruptedByRewardVideo}, ad shown: {cheat.IsAlreadyShowInterstitialAdsOnEndLevel()}");
}
cheat.StopEventShowInterstitialAdsOnEndLevel();

emulator.SetByteAtAddress(0xFFFFC6, 2);
emulator.SetByteAtAddress(0xFFFF00, 18);
// At state 18 the launch event sets the difficulty byte to 0 once, as CheatTests checks.
cheat.StartEventSetEasyLevelOnLaunchGame();
Time.Step(3f);
Console.WriteLine($"Difficulty in RAM at launch, 2 before: {emulator.GetByteAtAddress(0xFFFFC6)}");
// The object leaves the world at once, and its coroutines are dropped on the next step because
// their owner is no longer live.
Object.Destroy(play);

var menu = Inactive("Menu");
var mainMenu = menu.AddComponent<MainMenuScene>();
mainMenu.audioSource = menu.AddComponent<AudioSource>();
var animator = menu.AddComponent<MainMenuAnimator>();
animator.mainMenu = mainMenu;
animator.slideShow = menu.AddComponent<SlideShowController>();
animator.flySfx = new AudioClip { name = "fly" };
animator.stMapSfx = new AudioClip { name = "stage map" };
animator.hoodUpSfx = new AudioClip { name = "hood up" };
var cheatMenu = Inactive("Cheat menu");
cheatMenu.AddComponent<CheatUI>();
var buttonObject = Inactive("Cheat button");
var button = buttonObject.AddComponent<Button>();
// Colours left unset in the block stay zero; the two toggles print the green activated colour,
// then this white again.
button.colors = new ColorBlock { normalColor = new Color(1f, 1f, 1f), highlightedColor = new Color(0.8f, 0.8f, 0.8f), colorMultiplier = 1f };
var cheatButton = buttonObject.AddComponent<CheatButton>();
cheatButton.ActivatedColor = new Color(0f, 1f, 0f);
var dialogObject = Inactive("Character switch");
var characterSwitch = dialogObject.AddComponent<DialogCharacterSwitch>();
characterSwitch.characterButtons = Enumerable.Range(0, 4).Select(i => new GameObject("Character " + i).AddComponent<Button>()).ToArray();
characterSwitch.currentCharacterIndex = 1;
foreach (var sceneObject in new[] { menu, cheatMenu, buttonObject, dialogObject })
    sceneObject.SetActive(true);
Time.Step(1f);

Console.WriteLine("Cheat button, toggled twice:");
for (var press = 0; press < 2; press++)
{
    cheatButton.ToggleCheat();
    Console.WriteLine("   " + button.colors.normalColor);
}
Console.WriteLine($"Cheat menu found after the first frame: {Object.FindObjectOfType<CheatUI>() != null}");
Console.WriteLine($"Character buttons shown with character 1: {Shown()}");
characterSwitch.OnCharacterSelected(3);
Console.WriteLine($"   after choosing 3: {Shown()}");
Console.WriteLine("Loading scene:");
// The new object is already active, so Awake and OnEnable run inside AddComponent and Start runs
// on the next step.
new GameObject("Loading").AddComponent<LoadingScene>();
for (var frame = 0; frame < 6; frame++)
    Time.Step(0.1f);
Console.WriteLine("Menu animation events:");
animator.PlayFlySfx();
animator.PlayStMapSfx();
animator.PlayHoodUpSfx();
animator.PlayMusic();
animator.EnableSlideShow();
Console.WriteLine($"   slideshow enabled: {animator.slideShow.Enable}");

static GameObject Inactive(string name)
{
    var gameObject = new GameObject(name);
    gameObject.SetActive(false);
    return gameObject;
}

// Sets the counter, applies the cheat and clicks Yes. The step lets the ads manager's rewarded
// video end on a later frame and pay out, then the second click closes the result dialog; the
// tests expect one more than before.
void Reward(string cheatName, uint address, uint count, Action apply)
{
    emulator.SetByteAtAddress(address, count);
    Console.WriteLine($"{cheatName}, with {count}:");
    apply();
    Click(0);
    Time.Step(1f);
    Click(0);
    Console.WriteLine($"   in RAM: {emulator.GetByteAtAddress(address)}, cheat enabled in the save: {GameSave.Instance.CheatEnabled}");
}

// OnButtonClicked destroys the dialog before running its callback, so a dialog that callback opens
// is the one the next Click finds.
void Click(int button)
{
    var dialog = Object.FindObjectOfType<BaseGameDialog>();
    Console.WriteLine($"   {dialog.title}: {dialog.content} [{string.Join("] [", dialog.buttonLabels)}], clicks {dialog.buttonLabels[button]}");
    dialog.OnButtonClicked(button);
}

string Shown() => string.Join(", ", characterSwitch.characterButtons.Where(b => b.gameObject.activeSelf).Select(b => b.name));
