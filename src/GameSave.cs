/// <summary>
/// One shared instance; a paid-out reward sets CheatEnabled, as the tests check.
/// </summary>
public class GameSave
{
    public static GameSave Instance { get; } = new GameSave();

    public bool CheatEnabled;
}
