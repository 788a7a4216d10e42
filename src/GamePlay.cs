using UnityEngine;

/// <summary>
/// One level of the GamePlay scene: the help that LevelHelp types, and the level's root object.
/// </summary>
[System.Serializable]
public class LevelInfo {
	public string LevelText;
	public GameObject Level;
}

/// <summary>
/// GamePlay scene controller: shows the level chosen in the level selection and its end screens.
/// </summary>
public class GamePlay : MonoBehaviour {
	public LevelInfo[] LevelsInfo;
	public int LevelNo;
	public GameObject SelectedCar;
	public GameObject LevelCompleteScreen;
	public GameObject LevelFailedScreen;

	void Awake () {
		// Written by LevelSelection.LevelClick before this scene loads.
		LevelNo = PlayerPrefs.GetInt ("LevelNo");
		for (int i = 0; i < LevelsInfo.Length; i++) {
			LevelsInfo [i].Level.SetActive (i == LevelNo);
		}
	}

	public void EnablePlayer () {
		SelectedCar.SetActive (true);
	}

	public void LevelComplete () {
		// Opens the next level in the level selection, never past the last one.
		if (LevelNo + 1 > PlayerPrefs.GetInt ("CurrentLevel") && LevelNo + 1 < PlayerPrefs.GetInt ("TotalLevels")) {
			PlayerPrefs.SetInt ("CurrentLevel", LevelNo + 1);
			PlayerPrefs.Save ();
		}
		LevelCompleteScreen.SetActive (true);
	}

	public void GameOver () {
		LevelFailedScreen.SetActive (true);
	}
}
