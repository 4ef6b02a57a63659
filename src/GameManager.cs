/*
 * Drives a level scene: Start loads saved progress, spawns the prefab for the current level and
 * enters Play. ChangeState sets gameState and freezes or resumes time, while Win and Lose swap UI
 * screens; Ship sets playerInfo.Star and calls these. Progress lives in PlayerPrefs, and each
 * scene-change method saves it and resets timeScale to 1 before loading.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	[Serializable]
	public struct PlayerData
	{
		/// <summary>
		/// LevelCurrent is 1-based; Start indexes levelsall with LevelCurrent - 1.
		/// </summary>
		public int LevelCurrent;
		public int LevelEnded;
		/// <summary>
		/// LevelMax and Star are never written to PlayerPrefs; Star holds only the current run's
		/// rating.
		/// </summary>
		public int LevelMax;
		public int Score;
		public int Star;
	}

	public GameObject screenGame;
	public GameObject screenPause;
	public GameObject screenWin;
	public GameObject screenLose;

	public GameState gameState = GameState.Play;

	public GameObject[] levelsall;

	public PlayerData playerInfo;
	public bool move=false;
	/// <summary>
	/// Indexed by the clamped star count, so it needs at least four sprites, for 0 to 3 stars.
	/// </summary>
	public Sprite[] star;

	private void Start ()
	{	
		LoadPlayerData ();
		Instantiate (levelsall [(playerInfo.LevelCurrent - 1)]);
		playerInfo.Star = 0;
		ChangeState ("Play");
	}

	private void Update ()
	{	
	}


	public enum GameState
	{
		Play,
		Pause,
		Win,
		Lose
	}

	/// <summary>
	/// Matches exact names only; any other string logs a warning and leaves gameState and timeScale
	/// unchanged. Non-Play states set timeScale to 0, and Ship.Update skips its logic outside Play,
	/// so Win and Lose are triggered once.
	/// </summary>
	public void ChangeState (string state)
	{	
		Debug.Log ("Switch game state to " + state);
		switch (state) {
		case "Play":
			gameState = GameState.Play;
			Time.timeScale = 1;
			break;

		case "Pause":
			gameState = GameState.Pause;
			Time.timeScale = 0;
			break;

		case "Win":
			gameState = GameState.Win;
			Time.timeScale = 0;
			break;

		case "Lose":
			gameState = GameState.Lose;
			Time.timeScale = 0;
			break;

		default:
			Debug.LogWarning ("STATE NOT FOUND!");
			break;
		}
	}

	public void moveup ()	{
		move = true;
	}

	public void unmoveup ()	{
		move = false;
	}

	/// <summary>
	/// Keys absent from PlayerPrefs leave the serialized values in place.
	/// </summary>
	private void LoadPlayerData ()
	{
		if (PlayerPrefs.HasKey ("LevelCurrent")) {
			playerInfo.LevelCurrent = PlayerPrefs.GetInt ("LevelCurrent");
		}
		if (PlayerPrefs.HasKey ("LevelEnded")) {
			playerInfo.LevelEnded = PlayerPrefs.GetInt ("LevelEnded");
		}
		if (PlayerPrefs.HasKey ("Score")) {
			playerInfo.Score = PlayerPrefs.GetInt ("Score");
		}
	}

	private void SavePlayerData ()
	{
		PlayerPrefs.SetInt ("LevelCurrent", playerInfo.LevelCurrent);
		PlayerPrefs.SetInt ("LevelEnded", playerInfo.LevelEnded);
		PlayerPrefs.SetInt ("Score", playerInfo.Score);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Returns the stored best star count for the current level, or 0 when none is saved.
	/// </summary>
	private int GetLevelStar ()
	{
		int progress = 0;
		string nameLVL = "lvl" + playerInfo.LevelCurrent.ToString ();
		if (PlayerPrefs.HasKey (nameLVL)) {
			progress = PlayerPrefs.GetInt (nameLVL);
		}
		return progress;
	}

	public void LevelRestart ()
	{		
		SavePlayerData ();
		Time.timeScale = 1f;
		// timeScale is restored first because Pause, Win and Lose left it at 0, and the setting
		// carries over into the loaded scene.
		Application.LoadLevel ("game");
	}

	public void LevelNext ()
	{		
		// Stops advancing at level 8; from there, Next replays level 8.
		if (playerInfo.LevelCurrent < 8) {
			playerInfo.LevelCurrent++;
		}
		SavePlayerData ();
		Time.timeScale = 1f;
		Application.LoadLevel ("game");
	}

	public void LoadMenu ()
	{
		// MenuManager opens the level-select panel only when this is 1; 0 leaves it on the main
		// menu.
		PlayerPrefs.SetInt ("param_level", 0);
		SavePlayerData ();
		Time.timeScale = 1f;
		Application.LoadLevel ("menu");
	}

	public void LoadMenulLevel ()
	{
		PlayerPrefs.SetInt ("param_level", 1);
		SavePlayerData ();
		Time.timeScale = 1f;
		Application.LoadLevel ("menu");
	}

	public void Lose ()
	{
		Debug.Log ("Lose");
		screenGame.SetActive (false);
		screenLose.SetActive (true);
	}

	public void Win ()
	{
		Debug.Log ("Win " + playerInfo.Star.ToString () + " stars");
		screenGame.SetActive (false);
		screenWin.SetActive (true);
		// Clamped to 0..3 before it is saved and used as a sprite index.
		playerInfo.Star = Mathf.Clamp (playerInfo.Star, 0, 3);
		SetLevelStar (playerInfo.Star);

		// Changes only the in-memory LevelEnded; it reaches PlayerPrefs when LevelNext,
		// LevelRestart or a menu loader calls SavePlayerData.
		if (playerInfo.LevelCurrent > playerInfo.LevelEnded) {
			playerInfo.LevelEnded = playerInfo.LevelCurrent;
		}
		screenWin.transform.Find ("Image").GetComponent<Image> ().sprite = star [playerInfo.Star];
	}

	public void PlayerFireLeft()
	{
		GameObject.Find ("ShipPlayer").GetComponent<Ship> ().Fire (-1);
	}

	public void PlayerFireRight()
	{
		GameObject.Find ("ShipPlayer").GetComponent<Ship> ().Fire (1);
	}


	/// <summary>
	/// Keeps the best rating per level under the key lvl plus the level number, e.g. lvl3; a lower
	/// or equal count is not written.
	/// </summary>
	public void SetLevelStar (int stars)
	{
		int progress = 0;
		string nameLVL = "lvl" + playerInfo.LevelCurrent.ToString ();
		if (PlayerPrefs.HasKey (nameLVL)) {
			progress = PlayerPrefs.GetInt (nameLVL);
			if (progress < stars) {
				PlayerPrefs.SetInt (nameLVL, stars);
				Debug.Log ("saved stars: ");
				Debug.Log (stars);
			}
		} else {
			PlayerPrefs.SetInt (nameLVL, stars);
			Debug.Log ("saved stars: ");
			Debug.Log (stars);
		}
	}
}
