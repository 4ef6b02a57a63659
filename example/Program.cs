// The example: it does the engine's part for the game's scripts. It registers the scenes "menu",
// "game" and "controls", built here in code with plain values and blank sprites, loads "menu",
// then runs the commands typed on standard input, one a line, and prints what the scripts log.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Public so tests can register the scenes and feed the same command lines that Main reads.
/// </summary>
public static class Example
{
	const string Usage = "usage: frames N | key NAME | release NAME | touch ID X Y | lift ID | mouse X Y [down|up] | call OBJECT METHOD [ARG] | show OBJECT | load SCENE";

	public static void Main ()
	{
		Register ();
		Engine.Load ("menu");
		string line;
		// ReadLine gives null only at end of input, which ends the program; a blank line prints
		// the usage text.
		while ((line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Register ()
	{
		Engine.Scene ("menu", Menu);
		Engine.Scene ("game", Game);
		Engine.Scene ("controls", Controls);
	}

	public static void Run (string line)
	{
		// Empty entries are dropped, so runs of spaces between words are harmless.
		string[] a = line.Split (new [] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// A missing word, a bad number or an unknown object throws here; the message and usage are
		// printed and the next line still runs.
		try {
			switch (a.Length == 0 ? "" : a [0]) {
			case "frames":
				Engine.Frame (int.Parse (a [1]));
				break;
			case "key":
			case "release":
				// Enum.Parse is case-sensitive and needs a KeyCode member name such as UpArrow; a
				// numeric string also parses, even to an undefined value.
				Engine.Key ((KeyCode)Enum.Parse (typeof (KeyCode), a [1]), a [0] == "key");
				break;
			case "touch":
				Engine.Touch (int.Parse (a [1]), Number (a [2]), Number (a [3]));
				break;
			case "lift":
				Engine.Lift (int.Parse (a [1]));
				break;
			case "mouse":
				// Any fourth word other than "down" counts as up; with no fourth word null is
				// passed, so this line only moves the mouse.
				Engine.Mouse (Number (a [1]), Number (a [2]), a.Length > 3 ? a [3] == "down" : (bool?)null);
				break;
			case "call":
				// Only one word is taken for OBJECT here, so an object whose name has a space can
				// be shown but not called.
				Call (Named (a [1]), a [2], a.Length > 3 ? a [3] : null);
				break;
			case "show":
				// The rest of the line is joined back, so names with spaces such as "Main Camera"
				// work.
				Show (Named (string.Join (" ", a.Skip (1))), "");
				break;
			case "load":
				Engine.Load (a [1]);
				break;
			default:
				Console.WriteLine (Usage);
				break;
			}
		} catch (Exception e) {
			Console.WriteLine (e.Message);
			Console.WriteLine (Usage);
		}
	}

	static float Number (string s)
	{
		// Invariant culture, so "0.5" reads the same under a locale that writes a decimal comma.
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The first active object of that name, else the first inactive one.
	/// </summary>
	public static GameObject Named (string name)
	{
		// Engine.Objects includes inactive objects, so hidden templates and screens can still be
		// found by name.
		GameObject[] all = Engine.Objects.Where (o => o.name == name).ToArray ();
		return all.FirstOrDefault (o => o.activeInHierarchy) ?? all.FirstOrDefault () ?? throw new ArgumentException ("no object named " + name);
	}

	/// <summary>
	/// A UI button's click: METHOD on each script of the object that has it.
	/// </summary>
	static void Call (GameObject go, string method, string arg)
	{
		// GetMethod by name alone finds only public methods and throws AmbiguousMatchException on
		// an overloaded name; Run prints that like any other error.
		MonoBehaviour[] scripts = go.GetComponents<MonoBehaviour> ().Where (s => s.GetType ().GetMethod (method) != null).ToArray ();
		if (scripts.Length == 0)
			throw new ArgumentException (go.name + " has no method " + method);
		foreach (MonoBehaviour s in scripts) {
			MethodInfo m = s.GetType ().GetMethod (method);
			// Only the first parameter's type is looked at; null means no parameters, and a method
			// with two or more fails in Invoke.
			Type p = m.GetParameters ().Select (i => i.ParameterType).FirstOrDefault ();
			// An int, an object found by name or its RectTransform; any other type gets the word
			// as it stands, and a missing ARG makes int.Parse and Named throw.
			object value = p == typeof (int) ? int.Parse (arg) : p == typeof (GameObject) ? Named (arg)
				: p == typeof (RectTransform) ? Named (arg).GetComponent<RectTransform> () : (object)arg;
			// DoNotWrapExceptions lets a script's own exception reach Run, so its message is
			// printed instead of a TargetInvocationException's.
			m.Invoke (s, BindingFlags.DoNotWrapExceptions, null, p == null ? null : new [] { value }, null);
		}
	}

	/// <summary>
	/// Prints the object, its public fields per component and then its children, each level
	/// indented two more spaces.
	/// </summary>
	static void Show (GameObject go, string indent)
	{
		Transform t = go.transform;
		// Position and rotation are world values; scale is local.
		Console.WriteLine ("{0}{1}: {2}, position {3}, rotation {4}, scale {5}", indent, go.name, go.activeInHierarchy ? "active" : "inactive", Format (t.position), Format (t.eulerAngles), Format (t.localScale));
		// The first component is the Transform, whose values the line above already gives.
		foreach (Component c in go.GetComponents<Component> ().Skip (1))
			Console.WriteLine ("{0}  {1}: {2}", indent, c.GetType ().Name, Fields (c));
		foreach (Transform child in t)
			Show (child.gameObject, indent + "  ");
	}

	static string Fields (object o)
	{
		// Only public instance fields; properties are not listed.
		return string.Join (", ", o.GetType ().GetFields ().Where (f => !f.IsStatic).Select (f => f.Name + " " + Format (f.GetValue (o))));
	}

	static string Format (object v)
	{
		// Case order matters: Vector3 and Vector2 must come before the general value-type case, or
		// they would print as raw fields without rounding.
		switch (v) {
		case null:
			return "none";
		case Object o:
			// A destroyed object compares false, so it prints "none" like null.
			return o ? o.name : "none";
		case Vector3 p:
			// At most two decimals with trailing zeros dropped: (1.234, 0, 5.5) prints "(1.23, 0,
			// 5.5)".
			return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z);
		case Vector2 p:
			return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", p.x, p.y);
		case Array a:
			return "[" + string.Join (", ", a.Cast<object> ().Select (Format)) + "]";
		// Only structs in the global namespace are expanded to their fields; engine structs such
		// as Rect or Quaternion and all enums fall through to Convert.
		case ValueType s when s.GetType ().Namespace == null && !s.GetType ().IsEnum:
			return "{" + Fields (s) + "}";
		default:
			return Convert.ToString (v, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject (name) { tag = tag };
		if (parent)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	/// <summary>
	/// Returns its argument so a template or screen can start inactive in the same expression.
	/// </summary>
	static GameObject Hidden (GameObject go)
	{
		go.SetActive (false);
		return go;
	}

	static Sprite[] Sprites (int count)
	{
		// Named star0 up to star(count - 1); tests read the index back from the sprite name.
		return Enumerable.Range (0, count).Select (i => new Sprite { name = "star" + i }).ToArray ();
	}

	static void Menu ()
	{
		MenuManager menu = Make ("MenuManager").AddComponent<MenuManager> ();
		menu.MainMenu = Make ("MainMenu").AddComponent<RectTransform> ();
		menu.LevelMenu = Make ("LevelMenu").AddComponent<RectTransform> ();
		menu.blocked = new Sprite { name = "blocked" };
		menu.star = Sprites (5);
		// Eight buttons, Level1 to Level8, under LevelMenu, each with an "Image" child for stars
		// and a "Text" child for its number; tests find these by name.
		menu.lvlButton = Enumerable.Range (1, 8).Select (n => {
			GameObject button = Make ("Level" + n, menu.LevelMenu.gameObject);
			button.AddComponent<Image> ().sprite = new Sprite { name = "button" };
			Make ("Image", button).AddComponent<Image> ();
			Make ("Text", button).AddComponent<Text> ().text = n.ToString ();
			return button;
		}).ToArray ();
		Text loading = Make ("Loading").AddComponent<Text> ();
		loading.text = "Loading...";
		// Starts disabled; a test checks it turns on once LoadLevel accepts a level.
		loading.enabled = false;
		menu.textLoading = loading.gameObject;
		// Matches the eight buttons here and the eight levels built in Game.
		menu.playerInfo.LevelMax = 8;
		Make ("BtnUrl").AddComponent<BtnUrl> ();
	}

	static void Game ()
	{
		Make ("TouchController").AddComponent<TouchController> ();
		GameManager manager = Make ("GameManager").AddComponent<GameManager> ();
		manager.screenGame = Make ("ScreenGame");
		// Only ScreenGame starts active; pause, win and lose are shown by the game.
		manager.screenPause = Hidden (Make ("ScreenPause"));
		manager.screenWin = Hidden (Make ("ScreenWin"));
		Make ("Image", manager.screenWin).AddComponent<Image> ();
		manager.screenLose = Hidden (Make ("ScreenLose"));
		manager.star = Sprites (4);
		manager.playerInfo.LevelCurrent = 1;
		manager.playerInfo.LevelMax = 8;
		// The bullets and particle stay inactive as templates; shots appear as "(Clone)" objects,
		// which tests count.
		GameObject playerBullet = Bullet ("PlayerBullet"), enemyBullet = Bullet ("EnemyBullet"), particle = Hidden (Make ("Particle"));
		// Index 0 holds Level1, so level n is at n - 1.
		manager.levelsall = Enumerable.Range (1, 8).Select (n => Level (n, playerBullet, enemyBullet, particle)).ToArray ();

		// Hull sets 30 health for every hull; the player's lines below override it.
		Ship player = Hull<Ship> ("ShipPlayer", null, 0, 0, "PlayerShip", playerBullet, particle);
		player.health = 100;
		player.speed = 900;
		player.tspeed = 30;
		player.bulletTime = 2;
		player.gameObject.AddComponent<Rigidbody> ().drag = 0.5f;
		// Starts at the same world point as Main Camera but turns with the player; a test checks
		// the two part after a turn.
		Make ("VecCam", player.gameObject, 0, 20, -30);
		Make ("Main Camera", null, 0, 20, -30);
		Make ("EnemyCount").AddComponent<Text> ();
		Make ("hlbr");
		foreach (string sound in new [] { "sound", "SoundBabah1", "SoundBabah2" })
			Make (sound).AddComponent<AudioSource> ();
		GameObject wheels = Make ("WHEELCONTROLLER");
		// Offset 0.1 matches the PedalLeft in Controls, so the same touch point presses it in both
		// scenes.
		Place (wheels.AddComponent<PedalLeft> (), 0.1f);
		Wheel (wheels);
		Make ("Follower").AddComponent<changeparent> ();
		Make ("Rocker").AddComponent<rotate> ();
	}

	static GameObject Bullet (string tag)
	{
		GameObject bullet = Make (tag, null, 0, 0, 0, tag);
		bullet.AddComponent<Rigidbody> ().mass = 0.25f;
		bullet.AddComponent<Collider> ().isTrigger = true;
		return Hidden (bullet);
	}

	/// <summary>
	/// A hull with a trigger collider and one gun left, in the centre and right, for Ship, enemy_ai
	/// and ai_bot alike.
	/// </summary>
	static T Hull<T> (string name, GameObject parent, float x, float z, string tag, GameObject bullet, GameObject particle) where T : MonoBehaviour, new ()
	{
		GameObject go = Make (name, parent, x, 0, z, tag);
		Collider hull = go.AddComponent<Collider> ();
		hull.isTrigger = true;
		hull.radius = 2;
		// Dynamic because Ship, enemy_ai and ai_bot share these field names without a shared type;
		// a missing field throws only at scene load.
		dynamic ship = go.AddComponent<T> ();
		// Guns sit 2 units left and right of the hull's centre, one per side.
		ship.vectorbl = new [] { Make ("GunLeft", go, -2).transform };
		ship.vectorbc = new [] { Make ("GunCentre", go).transform };
		ship.vectorbr = new [] { Make ("GunRight", go, 2).transform };
		ship.bullet = bullet;
		ship.ptcl = particle;
		ship.bulspeed = 500;
		ship.bulletTime = 3;
		ship.health = 30;
		return ship;
	}

	/// <summary>
	/// Level 2 holds a fort (enemy_ai) with its attack zone and a friendly bot on a loop of
	/// waypoints round it; any other level holds that many enemy ships, 60 units round the player.
	/// </summary>
	static GameObject Level (int n, GameObject playerBullet, GameObject enemyBullet, GameObject particle)
	{
		// Hidden, so it serves as a template the game clones.
		GameObject level = Hidden (Make ("Level" + n));
		if (n == 2) {
			enemy_ai fort = Hull<enemy_ai> ("Fort", level, 0, 60, "EnemyShip", enemyBullet, particle);
			fort.health = 60;
			GameObject zone = Make ("Zone", fort.gameObject);
			zone.AddComponent<enemyAttack> ();
			Collider reach = zone.AddComponent<Collider> ();
			reach.isTrigger = true;
			reach.radius = 40;
			// Corners of a 60-unit square round the fort at (0, 60).
			wp[] route = new [] { new Vector2 (-30, 30), new Vector2 (30, 30), new Vector2 (30, 90), new Vector2 (-30, 90) }.Select (p => {
				GameObject point = Make ("WP1", level, p.x, 0, p.y);
				point.AddComponent<Collider> ().isTrigger = true;
				return point.AddComponent<wp> ();
			}).ToArray ();
			for (int i = 0; i < route.Length; i++)
				route [i].nextWp = new [] { route [(i + 1) % route.Length].transform };
			ai_bot bot = Hull<ai_bot> ("Bot", level, -30, 30, "bot", playerBullet, particle);
			bot.Fireleft = true;
			// The bot starts on the first point and heads for the second.
			bot.currWP = route [1].transform;
		} else {
			for (int i = 0; i < n; i++) {
				// Ships sit evenly round a circle: level 3 puts Enemy1 at (60, 0, 0) and the
				// others 120 and 240 degrees on.
				double angle = 2 * Math.PI * i / n;
				Ship enemy = Hull<Ship> ("Enemy" + (i + 1), level, (float)(60 * Math.Cos (angle)), (float)(60 * Math.Sin (angle)), "EnemyShip", enemyBullet, particle);
				enemy.isEnemy = true;
				enemy.autoaim = true;
			}
		}
		return level;
	}

	/// <summary>
	/// Dynamic because the pedals and the transmission share these field names without a shared
	/// type.
	/// </summary>
	static void Place (dynamic pedal, float offSet)
	{
		pedal.ButtonSize = 0.2f;
		pedal.OffSet = offSet;
		pedal.BottomPadding = 0.1f;
	}

	static void Wheel (GameObject go)
	{
		WheelControl wheel = go.AddComponent<WheelControl> ();
		wheel.maxAngle = 90;
		wheel.wheelSize = 0.4f;
		wheel.BottomPadding = 0.1f;
	}

	/// <summary>
	/// One of each control, apart on the screen, over the full-screen DeltaView and OrbitView, which
	/// sort last (World) and in that order.
	/// </summary>
	static void Controls ()
	{
		Make ("TouchController").AddComponent<TouchController> ();
		Make ("ButtonControl").AddComponent<ButtonControl> ();
		// The rects lie 250 apart along x and do not overlap, so a test touch meets only one of
		// them.
		Make ("RepeatButtonControl").AddComponent<RepeatButtonControl> ().ControlRect = new Rect (250, 0, 200, 200);
		Make ("SmartButton").AddComponent<SmartButton> ().ControlRect = new Rect (500, 0, 200, 200);
		Slider slider = Make ("Slider").AddComponent<Slider> ();
		slider.ControlRect = new Rect (750, 0, 400, 100);
		slider.maxValue = 10;
		slider.orientation = Slider.Orientation.Horizontal;
		JoystickControl joystick = Make ("JoystickControl").AddComponent<JoystickControl> ();
		joystick.joyCenter = new Vector2 (0.2f, 0.5f);
		joystick.radius = 0.1f;
		Place (Make ("PedalLeft").AddComponent<PedalLeft> (), 0.1f);
		Place (Make ("PedalRight").AddComponent<PedalRight> (), 0.4f);
		Place (Make ("Transmission").AddComponent<Transmission> (), 0.5f);
		Wheel (Make ("WheelControl"));
		DeltaView delta = Make ("DeltaView").AddComponent<DeltaView> ();
		delta.state = Control.ControlState.World;
		delta.sense = 1;
		OrbitView orbit = Make ("OrbitView").AddComponent<OrbitView> ();
		orbit.state = Control.ControlState.World;
		orbit.target = Make ("Target").transform;
		orbit.xSpeed = orbit.ySpeed = 10;
		orbit.yMinLimit = -20;
		orbit.yMaxLimit = 80;
	}
}
