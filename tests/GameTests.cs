/*
 * Loads the "game" and "menu" scenes afresh through Play with chosen saved ints, and drives them
 * with frame, key, touch, call and load commands. The tests check the game manager's states, which
 * levels the menu unlocks, level loading, steering, broadsides, the AI ships and the fort, the
 * star score and the end-screen buttons. Several tests move or kill ships directly between
 * commands to set up a case. Calm moves every enemy out of range when a test must not take fire.
 * Objects are found by name again after each load, because a load replaces the scene's objects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example;
using static Play;

public class GameTests
{
	/// <summary>
	/// Looked up on every use rather than stored, so after a level or scene load it returns the new
	/// scene's manager.
	/// </summary>
	static GameManager Manager { get { return Get<GameManager> ("GameManager"); } }

	/// <summary>
	/// Moves every enemy of the level, spawned on the first frame, out of firing range.
	/// </summary>
	static void Calm ()
	{
		// Enemies are found by their EnemyShip tag. z -1000 lies far past the 85 units within
		// which the enemy test shows them firing.
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag ("EnemyShip"))
			enemy.transform.position = new Vector3 (0, 0, -1000);
	}

	[Fact]
	public void PauseStopsTimeAndPlayStartsItAgain ()
	{
		Start ("game");
		// One frame at timeScale 1 brings time to 1/60. At timeScale 0 each frame's deltaTime is
		// 0, so ten paused frames leave time at 1/60.
		Run ("frames 1", "call GameManager ChangeState Pause", "frames 10");
		Assert.Equal (GameManager.GameState.Pause, Manager.gameState);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (1 / 60f, Time.time, 5);
		// Asking for Sail while paused must leave the state at Pause. Only Play resumes, and one
		// more frame then adds another 1/60.
		Run ("call GameManager ChangeState Sail");
		Assert.Equal (GameManager.GameState.Pause, Manager.gameState);
		Run ("call GameManager ChangeState Play", "frames 1");
		Assert.Equal (GameManager.GameState.Play, Manager.gameState);
		Assert.Equal (2 / 60f, Time.time, 5);
	}

	[Fact]
	public void TheMenuShowsStarsOpensTheNextLevelAndLocksTheRest ()
	{
		// LevelEnded=2 makes level 3 the next to open, lvl1 and lvl2 hold the stars earned, and
		// param_level=1 opens the level menu at start.
		Start ("menu", "LevelEnded=2", "lvl1=3", "lvl2=1", "param_level=1");
		Run ("frames 1");
		// Levels 1 and 2 show their saved stars, and the open level 3 shows none.
		Assert.Equal (new [] { "star3", "star1", "star0", "star4" }, Enumerable.Range (1, 4).Select (n => Named ("Level" + n).transform.Find ("Image").GetComponent<Image> ().sprite.name));
		Assert.Equal (new [] { "button", "blocked" }, new [] { Get<Image> ("Level3").sprite.name, Get<Image> ("Level4").sprite.name });
		Assert.False (Named ("Level4").transform.Find ("Text").GetComponent<Text> ().enabled);
		// A panel is hidden by moving its x to 10000 and shown by putting it at 0.
		Assert.Equal (0, Get<RectTransform> ("LevelMenu").anchoredPosition.x);
		Assert.Equal (10000, Get<RectTransform> ("MainMenu").anchoredPosition.x);
		// Loading the menu a second time brings up the main menu, so the level-menu choice holds
		// for only one load.
		Run ("load menu", "frames 1");
		Assert.Equal (10000, Get<RectTransform> ("LevelMenu").anchoredPosition.x);
		Assert.Equal (0, Get<RectTransform> ("MainMenu").anchoredPosition.x);
		Run ("call MenuManager ShowPanel LevelMenu", "call MenuManager HidePanel MainMenu");
		Assert.Equal (0, Get<RectTransform> ("LevelMenu").anchoredPosition.x);
		Assert.Equal (10000, Get<RectTransform> ("MainMenu").anchoredPosition.x);
	}

	[Fact]
	public void ALevelPastTheNextOrPastLevelMaxDoesNotLoad ()
	{
		Start ("menu", "LevelEnded=1");
		// Level 3 lies past the next level (2), so the request is refused and the menu's manager
		// is still there a frame later.
		Run ("frames 1", "call MenuManager LoadLevel 3", "frames 1");
		Assert.NotNull (GameObject.Find ("MenuManager"));
		Run ("call MenuManager LoadLevel 2");
		// The Loading text appears at once, but the game scene replaces the menu only on the next
		// frame.
		Assert.True (Get<Text> ("Loading").enabled);
		Run ("frames 1");
		Assert.Equal (2, Manager.playerInfo.LevelCurrent);
		// With eight levels ended, level 9 would be next but lies past the last level, so it is
		// refused too.
		Start ("menu", "LevelEnded=8");
		Run ("frames 1", "call MenuManager LoadLevel 9", "frames 1");
		Assert.NotNull (GameObject.Find ("MenuManager"));
	}

	[Fact]
	public void ALevelSpawnsItsPrefabShowsTheEnemyCountAndPlays ()
	{
		Start ("game", "LevelCurrent=3");
		Run ("frames 1");
		// The prefab for LevelCurrent is instantiated, which gives the (Clone) suffix, and the
		// count text reports its three enemies.
		Assert.NotNull (GameObject.Find ("Level3(Clone)"));
		Assert.Equal ("ENEMY SHIPS: 3", Get<Text> ("EnemyCount").text);
		Assert.Equal (GameManager.GameState.Play, Manager.gameState);
	}

	/// <summary>
	/// Each call starts its own game scene, so every assertion below sails from a standstill with
	/// the enemies calmed. It returns the player's transform for checking.
	/// </summary>
	static Transform Sail (params string[] commands)
	{
		Start ("game");
		Run ("frames 1");
		Calm ();
		Run (commands);
		return GameObject.Find ("ShipPlayer").transform;
	}

	[Fact]
	public void KeysButtonPedalAndWheelSteerThePlayer ()
	{
		Assert.True (Sail ("key UpArrow", "frames 30").position.z > 1);
		Assert.True (Sail ("key DownArrow", "frames 30").position.z < -1);
		Assert.True (Sail ("call GameManager moveup", "frames 30").position.z > 1);
		// moveup followed by unmoveup cancels before any frame runs, so the ship stays exactly at
		// z 0.
		Assert.Equal (0, Sail ("call GameManager moveup", "call GameManager unmoveup", "frames 30").position.z);
		// A finger on PedalLeft's point drives the ship forward like the up arrow.
		Assert.True (Sail ("touch 1 216 216", "frames 30").position.z > 1);
		// Below speed 12 the arrow keys don't turn the ship; above it they do.
		Assert.Equal (0, Sail ("key UpArrow", "key RightArrow", "frames 30").eulerAngles.y);
		// Ninety frames of up arrow first bring the ship past speed 12. A right turn then ends
		// between 1 and 180 degrees, and a left turn wraps below 360.
		Assert.InRange (Sail ("key UpArrow", "frames 90", "key RightArrow", "frames 30").eulerAngles.y, 1, 180);
		Assert.InRange (Sail ("key UpArrow", "frames 90", "key LeftArrow", "frames 30").eulerAngles.y, 180, 359.99f);
		// A finger dragging the wheel 20 pixels right sets the wheel to -20 and turns the ship
		// left.
		Assert.InRange (Sail ("touch 1 1500 200", "frames 1", "touch 1 1520 200", "frames 30").eulerAngles.y, 180, 359.99f);
	}

	[Fact]
	public void ABroadsideFiresFromEveryGunOnItsSideThenReloads ()
	{
		Start ("game");
		Run ("frames 1");
		// Enemy1 is placed at x 20 as the target for the broadsides.
		Named ("Enemy1").transform.position = new Vector3 (20, 0, 0);
		Run ("key A", "frames 1");
		Ship player = Get<Ship> ("ShipPlayer");
		// Key A fires a broadside of one bullet for each entry of vectorbl, counted after a single
		// frame.
		Assert.Equal (player.vectorbl.Length, Count ("PlayerBullet(Clone)"));
		Run ("frames 2");
		Assert.True (Get<Rigidbody> ("PlayerBullet(Clone)").velocity.x < 0);
		Assert.NotEqual (Named ("VecCam").transform.position, Named ("Main Camera").transform.position);
		Run ("release A", "call GameManager PlayerFireRight", "frames 30");
		Assert.Equal (1, Count ("PlayerBullet(Clone)"));
		// After seventy more frames the right broadside's hits leave Enemy1 at health 20.
		Run ("frames 70", "call GameManager PlayerFireRight", "frames 30");
		Assert.Equal (20, Get<Ship> ("Enemy1").health);
	}

	[Fact]
	public void EnemiesAimAndFireWithin85AndEachShotCostsThePlayer3 ()
	{
		Start ("game");
		Run ("frames 1");
		Transform enemy = Named ("Enemy1").transform;
		// GunRight sits 2 units toward -x from the enemy's centre.
		Assert.Equal (-2, (enemy.Find ("GunRight").position - enemy.position).x, 3);
		// The enemy has already fired once on the first frame.
		Assert.Equal (1, Count ("EnemyBullet(Clone)"));
		Run ("frames 60");
		Assert.Equal (97, Get<Ship> ("ShipPlayer").health);
		// The health bar's x scale is health over 100, so 97 gives 0.97.
		Assert.Equal (0.97f, Named ("hlbr").transform.localScale.x, 3);
		// At x 86, one unit past its range, the enemy stops firing, and 300 frames bring no new
		// bullets and no damage.
		Named ("Enemy1").transform.position = new Vector3 (86, 0, 0);
		Run ("frames 300");
		Assert.Equal (0, Count ("EnemyBullet(Clone)"));
		Assert.Equal (97, Get<Ship> ("ShipPlayer").health);
	}

	[Fact]
	public void SinkingTheLastEnemyWinsWithStarsByHealthAndKeepsTheBest ()
	{
		// A best of 3 stars for level 1 is saved beforehand, and a win on 40 health earns only 2.
		Start ("game", "lvl1=3");
		Run ("frames 1");
		Calm ();
		Get<Ship> ("ShipPlayer").health = 40;
		Ship enemy = Get<Ship> ("Enemy1");
		// Health 0 starts the sinking: after one frame the enemy is below y 0, it still exists 291
		// frames in, and it is destroyed by frame 321, when the game turns to Win.
		enemy.health = 0;
		Run ("frames 1");
		Assert.True (enemy.transform.position.y < 0);
		Run ("frames 290");
		Assert.True (enemy);
		Assert.Equal (GameManager.GameState.Play, Manager.gameState);
		Run ("frames 30");
		Assert.False (enemy);
		Assert.Equal (GameManager.GameState.Win, Manager.gameState);
		Assert.True (Named ("ScreenWin").activeSelf);
		Assert.Equal ("star2", Named ("ScreenWin").transform.Find ("Image").GetComponent<Image> ().sprite.name);
		// The saved 3 is kept because it beats the new 2, while LevelEnded rises to 1.
		Assert.Equal (3, PlayerPrefs.GetInt ("lvl1"));
		Assert.Equal (1, Manager.playerInfo.LevelEnded);
	}

	/// <summary>
	/// Health above 50 earns 3 stars, 50 earns 2 and 25 earns 1, so 50 is the edge between 2 and 3
	/// stars.
	/// </summary>
	[Theory]
	[InlineData (51, 3)]
	[InlineData (50, 2)]
	[InlineData (25, 1)]
	public void StarsGoByTheHullLeft (int health, int stars)
	{
		// LevelEnded 5 is above the level played, so it must still be 5 after the win.
		Start ("game", "LevelCurrent=3", "LevelEnded=5");
		Run ("frames 1");
		Get<Ship> ("ShipPlayer").health = health;
		// Destroying the enemies outright wins within 20 frames without any sinking.
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag ("EnemyShip"))
			UnityEngine.Object.Destroy (enemy);
		Run ("frames 20");
		Assert.Equal (stars, PlayerPrefs.GetInt ("lvl3"));
		Assert.Equal (5, Manager.playerInfo.LevelEnded);
	}

	[Fact]
	public void RammingAnEnemyEmptiesTheHullAndLoses ()
	{
		Start ("game");
		Run ("frames 1");
		// Placing Enemy1 3 units ahead makes the ships touch. Two frames later the hull is at 0
		// and the lose screen has replaced the game screen.
		Named ("Enemy1").transform.position = new Vector3 (0, 0, 3);
		Run ("frames 2");
		Assert.Equal (0, Get<Ship> ("ShipPlayer").health);
		Assert.True (Named ("ScreenLose").activeSelf);
		Assert.False (Named ("ScreenGame").activeSelf);
		Assert.Equal (GameManager.GameState.Lose, Manager.gameState);
	}

	[Fact]
	public void EndScreenButtonsSaveProgressAndLoadTheirScene ()
	{
		Start ("game", "LevelCurrent=7");
		// From level 7, LevelNext loads level 8. A second LevelNext on level 8 stays there and
		// saves LevelCurrent as 8.
		Run ("frames 1", "call GameManager LevelNext", "frames 1");
		Assert.NotNull (GameObject.Find ("Level8(Clone)"));
		Run ("call GameManager LevelNext", "frames 1");
		Assert.Equal (8, PlayerPrefs.GetInt ("LevelCurrent"));
		// Restarting from Pause reloads the same level and puts timeScale back to 1.
		Run ("call GameManager ChangeState Pause", "call GameManager LevelRestart", "frames 1");
		Assert.NotNull (GameObject.Find ("Level8(Clone)"));
		Assert.Equal (1, Time.timeScale);
		// LoadMenulLevel opens the menu on the level panel, and LoadMenu opens it on the main
		// panel.
		Run ("call GameManager LoadMenulLevel", "frames 1");
		Assert.Equal (0, Get<RectTransform> ("LevelMenu").anchoredPosition.x);
		Run ("load game", "frames 1", "call GameManager LoadMenu", "frames 1");
		Assert.Equal (0, Get<RectTransform> ("MainMenu").anchoredPosition.x);
		Assert.Equal (10000, Get<RectTransform> ("LevelMenu").anchoredPosition.x);
	}

	/// <summary>
	/// Copies the named object and places the copy at the given point, so it can strike a target
	/// there on the next frame.
	/// </summary>
	static GameObject Shot (string prefab, Vector3 at)
	{
		GameObject shot = (GameObject)UnityEngine.Object.Instantiate (Named (prefab));
		shot.transform.position = at;
		return shot;
	}

	[Fact]
	public void TheFortFiresBothBroadsidesEvery41FramesWhileAShipIsInItsZone ()
	{
		// Level 2 holds the Fort and the Bot, and the Bot starts inside the fort's zone.
		Start ("game", "LevelCurrent=2");
		Run ("frames 1");
		enemy_ai fort = Get<enemy_ai> ("Fort");
		Assert.True (fort.Fireleft);
		Run ("frames 1");
		// Each volley is two bullets. The next volley comes 41 frames after the first, with none
		// at 40.
		Assert.Equal (2, Count ("EnemyBullet(Clone)"));
		Run ("frames 40");
		Assert.Equal (2, Count ("EnemyBullet(Clone)"));
		Run ("frames 1");
		Assert.Equal (4, Count ("EnemyBullet(Clone)"));
		// With the Bot sent away, Fireleft clears and no more volleys come. Moving the player to z
		// 30 then puts a ship back in the zone.
		Named ("Bot").transform.position = new Vector3 (0, 0, -500);
		Run ("frames 60");
		Assert.False (fort.Fireleft);
		Assert.Equal (4, Count ("EnemyBullet(Clone)"));
		Named ("ShipPlayer").transform.position = new Vector3 (0, 0, 30);
		Run ("frames 2");
		Assert.Equal (6, Count ("EnemyBullet(Clone)"));
		// One player bullet at the fort leaves it at 40. At health 0 it fires no more, though
		// Fireleft turns true again.
		Shot ("PlayerBullet", fort.transform.position);
		Run ("frames 1");
		Assert.Equal (40, fort.health);
		fort.health = 0;
		Run ("frames 50");
		Assert.True (fort.Fireleft);
		Assert.Equal (6, Count ("EnemyBullet(Clone)"));
	}

	[Fact]
	public void TheBotFollowsItsWaypointsFiresItsFlaggedSideAndSinks ()
	{
		Start ("game", "LevelCurrent=2");
		Run ("frames 1");
		ai_bot bot = Get<ai_bot> ("Bot");
		// The waypoint held after the first frame. Sixty frames later the bot must have moved on
		// to that waypoint's first successor.
		Transform second = bot.currWP;
		Assert.Equal (1, Count ("PlayerBullet(Clone)"));
		// The bot fires player bullets, here heading toward +z.
		Assert.True (Get<Rigidbody> ("PlayerBullet(Clone)").velocity.z > 0);
		Run ("frames 60");
		Assert.Equal (second.GetComponent<wp> ().nextWp [0], bot.currWP);
		Shot ("EnemyBullet", bot.transform.position);
		Run ("frames 1");
		Assert.Equal (20, bot.health);
		bot.health = 0;
		Run ("frames 1");
		// A sunk bot goes below y 0 and is gone 302 frames after its health reached 0.
		Assert.True (bot.transform.position.y < 0);
		Run ("frames 301");
		Assert.False (bot);
	}

	[Fact]
	public void TheFollowerKeepsToThePlayerAndTheRockerStopsWithTime ()
	{
		Start ("game");
		Run ("frames 1");
		Calm ();
		// Pausing after a second of sailing lets the follower's position be compared with the
		// player's, and 30 paused frames show that the rocker holds still.
		Run ("key UpArrow", "frames 60", "call GameManager ChangeState Pause", "frames 1");
		Assert.Equal (Named ("ShipPlayer").transform.position, Named ("Follower").transform.position);
		Vector3 rocked = Named ("Rocker").transform.eulerAngles;
		Assert.NotEqual (0, rocked.x);
		Run ("frames 30");
		Assert.Equal (rocked, Named ("Rocker").transform.eulerAngles);
	}

	[Fact]
	public void TheUrlButtonHandsItsAddressToThePlatform ()
	{
		Start ("menu");
		// Console output is captured because the stub's OpenURL writes the address there. The
		// finally block puts stdout back even if Run throws, so later tests print normally.
		TextWriter stdout = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			Run ("call BtnUrl OpenGameURL https://example.com/game");
		} finally {
			Console.SetOut (stdout);
		}
		Assert.Equal ("OpenURL https://example.com/game", output.ToString ().Trim ());
	}
}
