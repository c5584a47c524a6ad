/*
 * Builds the game's two scenes in code. Register ties index 0 to Game and 1 to Donation, so a
 * level load by number or by name finds its builder. The Game builder makes a camera that follows
 * a target object, the Game object with its GUI elements, a walled arena, effect objects parked
 * off the field, inactive prefabs wired into one another's fields, two spawners and the starting
 * friends. Prefabs stay inactive, so only their Instantiate copies take part in frames.
 */
using UnityEngine;

// The game's two scenes, as the engine loads them: their objects, components and the references
// that the scripts are handed. Prefabs are kept out of the scene, inactive.
public static class Scenes {

	public static void Register() {
		Engine.Register(0, "Game", BuildGame);
		Engine.Register(1, "Donation", BuildDonation);
	}

	/// <summary>
	/// Only x and y are scaled; z stays 1. A collider is a box as large as the world scale, so size
	/// is also the hit box.
	/// </summary>
	static GameObject Make(string name, float x, float y, float size = 1, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(size, size, 1);
		return go;
	}

	/// <summary>
	/// Prefabs are half a unit wide. Each gets a Rigidbody, which is what Creature and Pickup
	/// return for Instantiate.
	/// </summary>
	static GameObject Prefab(string name, string tag = "Untagged") {
		GameObject go = Make(name, 0, 0, 0.5f, tag);
		go.SetActive(false);
		go.AddComponent<Rigidbody>();
		return go;
	}

	// A Renderer, and a child with a Renderer.
	static void Shape(GameObject go) {
		go.AddComponent<Renderer>();
		// The child is made at the origin with scale 1 and then parented, so it sits on the
		// parent's centre at the parent's size. Being untagged, it is not counted by tag.
		Make(go.name + " detail", 0, 0).AddComponent<Renderer>().transform.parent = go.transform;
	}

	static Rigidbody Creature<T>(string tag) where T : Component, new() {
		// The tag doubles as the name, so copies are found and counted by tag.
		GameObject go = Prefab(tag, tag);
		go.AddComponent<Collider>();
		Shape(go);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<AudioSource>();
		go.AddComponent<Misc>();
		go.AddComponent<T>();
		return go.rigidbody;
	}

	static Rigidbody Pickup<T>(string name) where T : Component, new() {
		GameObject go = Prefab(name);
		go.AddComponent<Collider>();
		go.AddComponent<T>();
		return go.rigidbody;
	}

	static GameObject Spawner(string name, float x, float y) {
		GameObject go = Make(name, x, y, 0.5f);
		go.AddComponent<Rigidbody>();
		go.AddComponent<Collider>();
		go.AddComponent<AudioSource>();
		go.AddComponent<Misc>();
		return go;
	}

	static void Music() {
		GameObject music = Make("Music", 0, 0);
		// Both scenes make a music object whose dontDestroy holds its own AudioSource.
		music.AddComponent<dontDestroy>().bgm = music.AddComponent<AudioSource>();
	}

	static void Wall(GameObject level, float x, float y, float width, float height) {
		// Made at the origin, then parented and placed in the level's local space, so a change of
		// the Level object's scale moves and stretches every wall with it. Having a Collider and
		// no Rigidbody, a wall is fixed, and bodies bounce off it.
		GameObject wall = Make("Wall", 0, 0);
		wall.transform.parent = level.transform;
		wall.transform.localPosition = new Vector3(x, y, 0);
		wall.transform.localScale = new Vector3(width, height, 1);
		wall.AddComponent<Collider>();
	}

	static void BuildGame() {
		GameObject target = Make("PlayerTarget", 0, 0, 1, "PlayerTarget");
		target.AddComponent<Target>();
		GameObject cam = Make("Main Camera", 0, 0, 1, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<Cam>().target = target.transform;

		GameObject go = Make("Game", 0, 0);
		Game game = go.AddComponent<Game>();
		go.AddComponent<Highscore>();
		go.AddComponent<Misc>();
		game.menusound = go.AddComponent<AudioSource>();
		game.guiScore = Make("Score", 0, 0).AddComponent<GUIText>();
		game.guiFinalScore = Make("FinalScore", 0, 0).AddComponent<GUIText>();
		game.guiStartGame = Make("StartGame", 0, 0).AddComponent<GUIText>();
		game.guiGameOver = Make("GameOver", 0, 0).AddComponent<GUITexture>();
		game.guiLogo = Make("Logo", 0, 0).AddComponent<GUITexture>();
		game.guiHighscores = Make("Highscores", 0, 0).AddComponent<GUITexture>();
		Music();

		// The field is about 14 x 10 units inside the walls.
		GameObject arena = Make("Level", 0, 0);
		arena.AddComponent<level>();
		Wall(arena, -7.5f, 0, 1, 11);
		Wall(arena, 7.5f, 0, 1, 11);
		Wall(arena, 0, 5.5f, 16, 1);
		Wall(arena, 0, -5.5f, 16, 1);

		// The effect objects are parked at y 50, far outside the walls, with no Collider.
		GameObject fx = Make("DieFX", 0, 50);
		fx.AddComponent<Rigidbody>();
		fx.AddComponent<AudioSource>();
		fx.AddComponent<diefx>();
		fx = Make("BombFX", 0, 50);
		fx.AddComponent<Rigidbody>();
		fx.AddComponent<AudioSource>();
		fx.AddComponent<bombfx>();
		Make("EggFX", 0, 50).AddComponent<Rigidbody>();

		Rigidbody friend = Creature<Friend>("Friend");
		Rigidbody enemy = Creature<Enemy>("Enemy");
		GameObject prefab = Prefab("Egg", "Egg");
		prefab.AddComponent<Collider>();
		Shape(prefab);
		Egg egg = prefab.AddComponent<Egg>();
		egg.friend = friend;
		egg.enemy = enemy;
		prefab = Prefab("SpawnAlert", "SpawnAlert");
		prefab.AddComponent<Misc>();
		SpawnAlert alert = prefab.AddComponent<SpawnAlert>();
		alert.enemy = enemy;
		// The spawn effect prefab has only a Rigidbody.
		alert.spawnfx = Prefab("SpawnFX").rigidbody;
		// From here on prefab holds the bomb, which the friend spawner is handed below.
		prefab = Prefab("Bomb");
		prefab.AddComponent<Collider>();
		Shape(prefab);
		prefab.AddComponent<Misc>();
		prefab.AddComponent<Bomb>();
		Rigidbody scaleup = Pickup<Scaleup>("Scaleup");

		FriendSpawn drops = Spawner("FriendSpawn", 3, 2).AddComponent<FriendSpawn>();
		drops.egg = egg.rigidbody;
		drops.bomb = prefab.rigidbody;
		drops.invinsible = Pickup<Invinsible>("Invinsible");
		drops.scaleup = scaleup;
		// The enemy spawner is handed the alert prefab, not the enemy; the alert holds the enemy
		// prefab.
		Spawner("EnemySpawn", -3, -2).AddComponent<EnemySpawn>().enemy = alert.rigidbody;

		// Three friends are placed at x -1, 0 and 1 on the centre line, as active copies.
		for (int i = -1; i <= 1; i++)
			Object.Instantiate(friend, new Vector3(i, 0, 0), new Quaternion());
		// One growth pickup is placed in the field from the start.
		Object.Instantiate(scaleup, new Vector3(4, -3, 0), new Quaternion());
		GameObject party = Make("MenuParty", 0, 0);
		Shape(party);
		party.AddComponent<menuparty>();
	}

	static void BuildDonation() {
		Music();
		DonationScreen screen = Make("DonationScreen", 0, 0).AddComponent<DonationScreen>();
		screen.str_amount = Make("Amount", 0, 0).AddComponent<UnityEngine.UI.Text>();
		screen.slider_amount = Make("Slider", 0, 0).AddComponent<UnityEngine.UI.Slider>();
		// Setting 5 before any listener is added calls nobody, since the list is still empty.
		screen.slider_amount.value = 5;
		// Later changes call OnSliderChange; the new value is not passed on.
		screen.slider_amount.onValueChanged.AddListener(v => screen.OnSliderChange());
	}
}
