using UnityEngine;

/// <summary>
/// The unlock message of the level grid. Its confirm button unlocks the level through the grid and
/// closes the message; its cancel button only closes it.
/// </summary>
public class KeyandLocks : MonoBehaviour {
	public GameObject msgScreen;
	public meMenuLevelDisplay levelDisplay;
	public int levelToUnlock;

	public void EnableMsgScreen(int levelNumber) {
		levelToUnlock = levelNumber;
		msgScreen.SetActive(true);
	}

	public void ConfirmUnlock() {
		levelDisplay.Unlockthislevel(levelToUnlock);
		msgScreen.SetActive(false);
	}

	public void CancelUnlock() {
		msgScreen.SetActive(false);
	}
}
