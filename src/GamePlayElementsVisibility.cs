/*
 * Hides the listed gameplay objects when the game logic enters challenge mode and shows them again
 * on free mode. It listens only while this component is enabled.
 */
using UnityEngine;

public class GamePlayElementsVisibility : MonoBehaviour
{
	public GameObject [] gameplayElementsToDisable;

	private void OnEnable()
	{
		Scene2GameLogic.OnChallengeModeEnter += DisableAll;
		Scene2GameLogic.OnFreeModeEnter += EnsableAll;
	}

	private void OnDisable()
	{
		Scene2GameLogic.OnChallengeModeEnter -= DisableAll;
		Scene2GameLogic.OnFreeModeEnter -= EnsableAll;
	}

	void DisableAll()
	{
		ChangeElements(false);
	}

	void EnsableAll()
	{
		ChangeElements(true);
	}

	void ChangeElements(bool value)
	{
		foreach(GameObject obj in gameplayElementsToDisable)
		{
			obj.SetActive(value);
		}
	}
}
