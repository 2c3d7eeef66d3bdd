/*
 * Hides the button of the selected character and shows every other button, so the dialog only
 * offers switching to a different character; the stored index is reapplied whenever the dialog is
 * enabled.
 */
using UnityEngine.UI;

public class DialogCharacterSwitch : BaseGameDialog
{
	public int currentCharacterIndex;

	public StreetsOfRageCheat cheat;

	public Button[] characterButtons;

	private void OnEnable()
	{
		SetCharacterButtonVisibility(currentCharacterIndex);
	}

	public void OnCharacterSelected(int id)
	{
		SetCharacterButtonVisibility(id);
	}

	public void SetCharacterButtonVisibility(int cIndex)
	{
		currentCharacterIndex = cIndex;
		for (int i = 0; i < characterButtons.Length; i++)
		{
			if (i != currentCharacterIndex)
			{
				characterButtons[i].gameObject.SetActive(value: true);
			}
			else
			{
				characterButtons[i].gameObject.SetActive(value: false);
			}
		}
	}
}
