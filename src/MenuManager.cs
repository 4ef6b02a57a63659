/*
 * Main-menu script: reads progress from PlayerPrefs, marks each level button as locked, next to
 * play, or completed with its best star rating, and starts a level only when it is unlocked. The
 * level-select panel opens at once when the game scene left param_level at 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MenuManager : MonoBehaviour
{
	[Serializable]
	public struct PlayerData
	{
		public int LevelCurrent;
		public int LevelEnded;
		/// <summary>
		/// LevelMax is not read from PlayerPrefs, so it keeps the inspector value and caps which
		/// levels unlock.
		/// </summary>
		public int LevelMax;
		public int Score;
	}

	public RectTransform MainMenu;
	public RectTransform LevelMenu;
	public Sprite blocked;
	public Sprite[] star;
	public GameObject[] lvlButton;
	public GameObject textLoading;


	public PlayerData playerInfo;


	private void Start()
	{
		HidePanel (LevelMenu);
		if (PlayerPrefs.HasKey ("param_level")) {
			if (PlayerPrefs.GetInt ("param_level") == 1) {
				ShowPanel (LevelMenu);
				HidePanel (MainMenu);
				// Reset so that a later return to the menu opens the main panel.
				PlayerPrefs.SetInt ("param_level", 0);
			}
		}

		LoadPlayerData ();
		UpdateStars (lvlButton.Length);
	}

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

	public void ShowPanel (RectTransform panelRect)
	{
		panelRect.anchoredPosition = Vector2.zero;
	}

	public void HidePanel (RectTransform panelRect)
	{
		// Panels are moved 10000 px aside instead of being deactivated, so they stay active while
		// hidden.
		panelRect.anchoredPosition = new Vector2 (10000, 0);
	}

	public void LoadLevel (int levelID)
	{
		// A level is playable up to one past the last finished level; with LevelEnded 2 and
		// LevelMax 8, IDs 1 to 3 load.
		if ((levelID <= playerInfo.LevelEnded + 1) && (levelID <= playerInfo.LevelMax)) {
			playerInfo.LevelCurrent = levelID;
			SavePlayerData ();
			textLoading.GetComponent<Text> ().enabled = true;
			Debug.Log ("Level " + levelID.ToString () + " loaded");
			Application.LoadLevel ("game");
		}
	}

	/// <summary>
	/// Button i stands for level i + 1. With LevelEnded 2, buttons 0 and 1 show saved stars, button
	/// 2 shows star[0] as the next level, and buttons from 3 up are locked with star[4], so star
	/// needs five sprites.
	/// </summary>
	private void UpdateStars (int n)
	{		
		for (int i = 0; i < n; i++) {			
			if ((i > playerInfo.LevelEnded) || (playerInfo.LevelMax <= i)) {
				lvlButton [i].transform.FindChild ("Image").GetComponent<Image> ().sprite = star [4];
				lvlButton [i].transform.FindChild ("Text").GetComponent<Text> ().enabled = false;						
				lvlButton [i].GetComponent<Image> ().sprite = blocked;
			} else if (i == playerInfo.LevelEnded) {							
				lvlButton [i].transform.FindChild ("Image").GetComponent<Image> ().sprite = star [0]; 

			} else {				
				int progress = 0;

				string nameLVL = "lvl" + (i + 1).ToString ();
				if (PlayerPrefs.HasKey (nameLVL)) {
					progress = PlayerPrefs.GetInt (nameLVL);
				}
				// Only saved values 0 to 3 set a sprite; any other value leaves the button's
				// current image.
				if (progress < 4 && progress >= 0) {					
					lvlButton [i].transform.FindChild ("Image").GetComponent<Image> ().sprite = star [progress];
				}
			}
		}
	}
}
