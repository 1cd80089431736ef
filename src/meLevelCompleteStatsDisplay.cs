using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The end of level stats screen. Once shown, its score display starts counting.
/// </summary>
public class meLevelCompleteStatsDisplay : MonoBehaviour {
	public List<meLevelStatsButtonHandler> buttons;
	public GameObject tryAgainText;
	public meScoreHudController scoreHud;

	void OnEnable() {
		scoreHud.isScoreToDisplayed = true;
	}
}
