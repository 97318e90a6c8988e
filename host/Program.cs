// The start: does the engine's part for the built game and no more. It registers the scenes Menu, LevelSelection
// and GamePlay, built in code with a blank placeholder for every piece of art, loads LevelSelection and then runs
// the commands read from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Reads until standard input ends, and each line goes to Run, empty ones included.
	/// </summary>
	public static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	/// <summary>Starts the game afresh on mission select.</summary>
	public static void Start() {
		Engine.Reset();
		Engine.AddScene("Menu", MenuScene);
		Engine.AddScene("LevelSelection", LevelSelectionScene);
		Engine.AddScene("GamePlay", GamePlayScene);
		// Scenes get indices in the order they were added, so LevelSelection is index 1. The frame
		// after the load runs Start and OnGUI, so the first click already has drawn buttons to
		// find.
		Engine.Load(Engine.SceneIndex("LevelSelection"));
		Engine.Frame();
	}

	/// <summary>click NAME, touch NAME, wait SECONDS, screen or load SCENE.</summary>
	public static void Run(string line) {
		// Splitting into at most two parts keeps spaces inside the argument: "click play now"
		// gives command click and argument "play now". An empty line gives command "", which does
		// nothing.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
		case "click":
			// The centre of the button drawn last frame with the GUIStyle named NAME.
			Engine.Drawing button = Engine.drawn.Find(d => d.kind == "button" && d.name == arg);
			if (button == null) {
				Console.WriteLine("no button " + arg + " on screen");
				return;
			}
			// The click lands where the button was drawn last frame. GUI.Button tests it during
			// this frame's OnGUI, and the engine clears it at the end of the frame.
			Input.click = button.rect.center;
			Engine.Frame();
			break;
		case "touch":
			// The GUITexture test goes through the implicit bool conversion, so objects without
			// one are skipped.
			GameObject g = Engine.Objects().FirstOrDefault(o => o.name == arg && o.GetComponent<GUITexture>());
			if (g == null) {
				Console.WriteLine("no button " + arg + " on screen");
				return;
			}
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = g.GetComponent<GUITexture>().pixelInset.center } };
			Engine.Frame();
			// Two frames are needed: the touch is Began in the first, and the engine turns it into
			// Ended for the second, so scripts see both phases.
			Engine.Frame();
			break;
		case "wait":
			// The invariant culture makes "0.5" parse the same way under any locale.
			if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
				Console.WriteLine("wait takes seconds, not " + arg);
				return;
			}
			// At 60 frames a second, wait 0.5 runs 30 frames. Wait 0.005 rounds 0.3 down to 0 and
			// runs none, and a negative time also runs none.
			for (int i = 0; i < Math.Round(seconds * 60); i++) {
				Engine.Frame();
			}
			break;
		case "screen":
			Console.WriteLine("scene " + Application.loadedLevelName + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
			Console.WriteLine("objects: " + string.Join(", ", Engine.Objects().Select(o => o.name)));
			foreach (Engine.Drawing d in Engine.drawn) {
				Console.WriteLine(d);
			}
			break;
		case "load":
			// SceneIndex gives -1 for a name that was never added.
			int scene = Engine.SceneIndex(arg);
			if (scene < 0) {
				Console.WriteLine("no scene " + arg);
				return;
			}
			Engine.Load(scene);
			Engine.Frame();
			break;
		case "":
			break;
		default:
			Console.WriteLine("unknown command " + words[0]);
			break;
		}
	}

	static void MenuScene() {
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<AudioSource>();
		Add<MenuplayHelicopterVoice>(menu);
	}

	static void LevelSelectionScene() {
		GameObject select = new GameObject("LevelSelection");
		select.AddComponent<AudioSource>();
		Add<LevelSelection>(select);
	}

	static void GamePlayScene() {
		// The missile is kept out of the scene as a prefab, so it gets no frames itself;
		// BulletPrefab is set to it below.
		GameObject missile = Engine.Prefab(new GameObject("missile"));
		missile.AddComponent<Rigidbody>().useGravity = false;
		missile.AddComponent<BoxCollider>();
		missile.AddComponent<AudioSource>();
		Explosive explosive = Add<Explosive>(missile);
		explosive.detonation = Explosive.Detonation.CollisionBased;
		explosive.blastRadius = 10;
		explosive.lifeTime = 6;
		explosive.Effect = Effect("explosion");
		Add<MissileGuidance>(missile);

		GameObject player = Place(new GameObject("Player"), new Vector3(0, 30, 0), null);
		GameObject head = Place(new GameObject("Main Camera"), player.transform.position, player.transform);
		// HeliCopterMovement finds the player through Camera.main, which looks this tag up.
		head.tag = "MainCamera";
		head.AddComponent<Camera>();
		head.AddComponent<AudioSource>();
		Add<playHelicopterVoice>(head);

		GameObject buttons = new GameObject("buttons");
		// The screen is 1280 wide, so fire covers x 1100 to 1228 and lock covers 950 to 1078, both
		// starting 40 pixels up from the bottom.
		GUITexture fire = Button("fire", buttons, 1100), lockButton = Button("lock", buttons, 950);
		Weapon weapon = Add<Weapon>(player);
		weapon.weaponType = Weapon.WeaponType.MissileLauncher;
		weapon.ammoType = Weapon.AmmoType.Projectile;
		weapon.Damage = 100;
		weapon.enemyTags = new[] { "Enemy" };
		weapon.lockTargetTime = 3;
		weapon.Head = head;
		// The spawn point sits one unit below and two ahead of the player, and parenting keeps
		// that offset as the player moves.
		weapon.BulletSpawnPoint = Place(new GameObject("spawn point"), new Vector3(0, 29, 2), player.transform);
		weapon.BulletPrefab = missile;
		weapon.MuzzleFlashPrefab = Effect("muzzle flash");
		weapon.fireBtnActive = fire.gameObject;
		weapon.btnFire_GUITexture = fire;
		weapon.lockBtnActive = lockButton.gameObject;
		weapon.btnLock_GUITexture = lockButton;

		GameObject gui = new GameObject("GUI");
		gui.AddComponent<AudioSource>();
		GUI_Controller controller = Add<GUI_Controller>(gui);
		controller.buttons = buttons;
		controller.timeraudio = new GameObject("timeraudio");
		controller.timeraudio.SetActive(false);
		gui.AddComponent<DragonCounter>();
		LevelController levels = gui.AddComponent<LevelController>();
		gui.AddComponent<HealthDec>().smoke = new GameObject("smoke");

		// helicopter1 straight ahead, the others spread to both sides and further off.
		for (int i = 1; i <= 10; i++) {
			// The factor (i % 2 * 2 - 1) is +1 for odd i and -1 for even i, and 12 * (i / 2) uses
			// integer division. So i=1 gives x 0, z 100; i=2 gives x -12, z 110; i=3 gives x 12, z
			// 120; i=10 gives x -60, z 190.
			GameObject heli = Place(new GameObject("helicopter" + i), new Vector3((i % 2 * 2 - 1) * 12 * (i / 2), 30, 90 + 10 * i), null);
			heli.tag = "Enemy";
			heli.AddComponent<BoxCollider>().size = new Vector3(6, 3, 10);
			Health health = heli.AddComponent<Health>();
			health.destroyEffect = Effect("destroyEffect");
			health.blastEffect = Effect("blastEffect");
			heli.AddComponent<HeliCopterMovement>();
			// LevelController must have public fields helicopter1 to helicopter10, or GetField
			// gives null and SetValue throws.
			typeof(LevelController).GetField("helicopter" + i).SetValue(levels, heli);
		}

		GameObject ground = Place(new GameObject("Ground"), new Vector3(0, -0.5f, 0), null);
		ground.tag = "Ground";
		// A box one unit high centred at -0.5 puts the ground's top at y 0.
		ground.AddComponent<BoxCollider>().size = new Vector3(4000, 1, 4000);
	}

	/// <summary>
	/// Position is set before the parent, and the parent setter keeps world place, so g ends at
	/// position in world space.
	/// </summary>
	static GameObject Place(GameObject g, Vector3 position, Transform parent) {
		g.transform.position = position;
		g.transform.parent = parent;
		return g;
	}

	static GUITexture Button(string name, GameObject parent, float x) {
		// Going through Add gives the button's texture field a blank placeholder named texture.
		GUITexture button = Add<GUITexture>(Place(new GameObject(name), Vector3.zero, parent.transform));
		button.pixelInset = new Rect(x, 40, 128, 128);
		return button;
	}

	static GameObject Effect(string name) {
		GameObject effect = Engine.Prefab(new GameObject(name));
		effect.AddComponent<DieTimerBullet>().dieTime = 2;
		return effect;
	}

	/// <summary>Adds a component whose art fields (textures, styles, sounds) get blank placeholders named after the field.</summary>
	static T Add<T>(GameObject g) where T : Component, new() {
		T c = g.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.GetValue(c) == null) f.SetValue(c, Placeholder(f.FieldType, f.Name));
		}
		return c;
	}

	static object Placeholder(Type type, string name) {
		if (type == typeof(GUIStyle)) return new GUIStyle { name = name };
		if (type == typeof(AudioClip)) return new AudioClip { name = name };
		if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(64, 64) { name = name };
		// Types with no placeholder give null, and so do arrays of them, which leaves such fields
		// null.
		if (!type.IsArray || Placeholder(type.GetElementType(), name) == null) return null;
		// An AudioClip[] field named sounds gets two clips, named sounds0 and sounds1.
		Array array = Array.CreateInstance(type.GetElementType(), 2);
		for (int i = 0; i < 2; i++) {
			array.SetValue(Placeholder(type.GetElementType(), name + i), i);
		}
		return array;
	}
}
