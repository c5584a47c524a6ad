/*
 * Drives the example's scenes frame by frame through the stub engine and checks how the game
 * plays: the menu, steering, hatching, enemy waves, fights, bombs, invincibility, arena growth,
 * score and game over, the high-score table, the donation screen, music kept across loads, spawner
 * drops and particles. Open registers the scenes, opens one and seeds the random numbers, so every
 * run draws the same numbers. Play goes from the menu into play. The helpers find objects by type
 * or tag and put down prefab copies, which a test then moves, scales or enables by hand.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The example's scenes, run frame by frame as the start runs them.
public class GameTests {

	static void Open(string level = "Game") {
		Scenes.Register();
		Engine.Open(level);
		// Seeded after the build but before the first frame, so each test's frames draw the same
		// numbers.
		Random.seed = 7;
	}

	static void Frames(int n, bool held = false) {
		for (int i = 0; i < n; i++)
			Engine.Frame(held);
	}

	// Past the menu into play, the friends grown; the spawners stopped unless asked for.
	static void Play(bool friendSpawn = false, bool enemySpawn = false) {
		Open();
		// 35 frames of 1/60 s pass the menu's wait for the start text; the next frame is a click,
		// pressed and held.
		Frames(35);
		Engine.Frame(true, true);
		// A disabled script gets no Update, so only the starting friends and what a test puts down
		// are in play.
		One<FriendSpawn>().enabled = friendSpawn;
		One<EnemySpawn>().enabled = enemySpawn;
		Frames(30);
	}

	static T One<T>() where T : Object {
		// The first live match in creation order; this throws when there is none.
		return Object.FindObjectsOfType<T>()[0];
	}

	static GameObject[] Tagged(string tag) {
		return GameObject.FindGameObjectsWithTag(tag);
	}

	static Rigidbody EnemyPrefab() {
		return One<EnemySpawn>().enemy.GetComponent<SpawnAlert>().enemy;
	}

	static GameObject Put(Rigidbody prefab, Vector3 at) {
		// Instantiate of a Rigidbody returns the copy's Rigidbody; the copy is active and born in
		// the current frame.
		return ((Rigidbody)Object.Instantiate(prefab, at, new Quaternion())).gameObject;
	}

	/// <summary>
	/// Dot product in x and y of the offset to the other object with the first one's velocity:
	/// positive means moving toward it. Offset (2, 0) with velocity (-1, 1) gives -2, moving away.
	/// </summary>
	static float Toward(GameObject from, GameObject to) {
		Vector3 d = to.transform.position - from.transform.position, v = from.rigidbody.velocity;
		return d.x * v.x + d.y * v.y;
	}

	[Fact]
	public void Menu() {
		Open();
		Game game = One<Game>();
		Frames(20);
		Assert.False(game.guiStartGame.enabled);
		Frames(15);
		Assert.True(game.guiStartGame.enabled);
		Assert.Equal("Click to start", game.guiStartGame.text);
		Put(One<FriendSpawn>().egg, new Vector3(3, 3, 0));
		Put(EnemyPrefab(), new Vector3(-3, 3, 0));
		Engine.Frame();
		// The egg and the enemy put down in the menu must not show: no tagged Renderer is enabled.
		Assert.All(Object.FindObjectsOfType<Renderer>(), r => Assert.False(r.enabled && r.tag != "Untagged"));
		Engine.Frame(true, true);
		Assert.Equal(1, Game.gamestate);
		Assert.True(game.menusound.isPlaying);

		Open();
		// Escape in a fresh menu quits.
		Engine.Frame(escape: true);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Steering() {
		Play();
		// Right of the centre at mid height on the 800 by 600 screen, so the aim lands to the
		// right on the centre line.
		Input.mousePosition = new Vector3(700, 300, 0);
		Engine.Frame(true, true);
		Vector3 aim = GameObject.FindWithTag("PlayerTarget").transform.position;
		Assert.InRange(aim.x, 4.9f, 5.1f);
		Assert.InRange(aim.y, -0.1f, 0.1f);
		Frames(60, true);
		Assert.All(Tagged("Friend"), f => Assert.True(f.rigidbody.velocity.x > 2));
		Assert.InRange(Camera.main.transform.position.x, 0.5f, 2.5f);
	}

	[Fact]
	public void Eggs() {
		Play();
		GameObject friend = Tagged("Friend")[0];
		int score = Game.score;
		// 0.3 units aside, the egg's half-unit box overlaps the friend's.
		Put(One<FriendSpawn>().egg, friend.transform.position + new Vector3(0.3f, 0, 0));
		Frames(2);
		Assert.Equal(4, Tagged("Friend").Length);
		Assert.Empty(Tagged("Egg"));
		Assert.Equal(score + 10, Game.score);
		Assert.True(friend.GetComponent<Friend>().scaler.x > 0.8f);

		GameObject enemy = Put(EnemyPrefab(), new Vector3(-5, 3, 0));
		Engine.Frame();
		// An egg on an enemy gives one more enemy, grows it and scores nothing.
		Put(One<FriendSpawn>().egg, enemy.transform.position);
		Frames(2);
		Assert.Equal(2, Tagged("Enemy").Length);
		Assert.Equal(score + 10, Game.score);
		Assert.True(enemy.GetComponent<Enemy>().scaler.x > 0.8f);
	}

	[Fact]
	public void EnemyWaves() {
		Play(enemySpawn: true);
		// After 95 frames one alert waits and no enemy is out; 120 frames later the alert has
		// given exactly one.
		Frames(95);
		Assert.Single(Tagged("SpawnAlert"));
		Assert.Empty(Tagged("Enemy"));
		Frames(120);
		GameObject enemy = Assert.Single(Tagged("Enemy"));
		Frames(90);
		// Hatched next to a friend, it may already have died fighting it.
		Assert.True(enemy == null || Toward(enemy, enemy.GetComponent<Misc>().NearestWithTag("Friend")) > 0);
	}

	[Fact]
	public void Fights() {
		Play();
		GameObject[] friends = Tagged("Friend");
		int score = Game.score;
		Put(EnemyPrefab(), friends[0].transform.position);
		Engine.Frame();
		Assert.Empty(Tagged("Enemy"));
		Assert.Equal(score + 5, Game.score);
		Assert.Equal(2, Object.FindObjectsOfType<diefx>().Length);
		Assert.True(friends[0].GetComponent<Friend>().scaler.x < 0.8f);

		// Put far from the friends first, then after one frame scaled to 1.5, larger than a
		// friend, and moved onto one: now the friend dies and the enemy shrinks.
		GameObject big = Put(EnemyPrefab(), new Vector3(5, 3, 0));
		Engine.Frame();
		big.transform.localScale = new Vector3(1.5f, 1.5f, 1);
		big.transform.position = friends[1].transform.position;
		Engine.Frame();
		Assert.True(friends[1] == null);
		Assert.True(big.GetComponent<Enemy>().scaler.x < 0.8f);
	}

	[Fact]
	public void BombBlast() {
		Play();
		GameObject friend = Tagged("Friend")[0];
		// 3 units above, the enemy is out of contact but within the blast: it is alive after two
		// frames and gone within 20, for 10 points.
		GameObject enemy = Put(EnemyPrefab(), friend.transform.position + new Vector3(0, 3, 0));
		GameObject bomb = Put(One<FriendSpawn>().bomb, friend.transform.position);
		int score = Game.score;
		Frames(2);
		Assert.True(bomb.GetComponent<Bomb>().explode);
		Assert.False(bomb.GetComponent<Renderer>().enabled);
		Assert.False(enemy == null);
		Frames(20);
		Assert.True(enemy == null);
		Assert.Equal(score + 10, Game.score);
		Frames(60);
		Assert.True(bomb == null);
	}

	[Fact]
	public void Invincibility() {
		Play();
		GameObject[] friends = Tagged("Friend");
		Put(One<FriendSpawn>().invinsible, friends[0].transform.position);
		GameObject big = Put(EnemyPrefab(), new Vector3(5, 3, 0));
		Engine.Frame();
		Assert.True(Game.invinsible_timer > 9.9f);
		big.transform.localScale = new Vector3(1.5f, 1.5f, 1);
		// Half a unit aside, the big enemy still overlaps the friend, who survives while
		// invincible.
		big.transform.position = friends[1].transform.position + new Vector3(0.5f, 0, 0);
		Engine.Frame();
		Assert.False(friends[1] == null);
		GameObject far = Put(EnemyPrefab(), new Vector3(-5, -3, 0));
		Frames(90);
		Assert.True(far.transform.localScale.x < 0.5f);
		Assert.True(Toward(far, far.GetComponent<Misc>().NearestWithTag("Friend")) < 0);
	}

	[Fact]
	public void ArenaGrowth() {
		Play();
		// The third child is the top wall, at local y 5.5.
		Transform wall = One<level>().transform.GetChild(2);
		// 59 s at 1/60 s a frame: the height target is still 1. By 61 s it is 1.1, and the width
		// follows by about 121 s.
		Frames(59 * 60);
		Assert.Equal(1f, level.scaleto.y);
		Frames(2 * 60);
		Assert.Equal(1.1f, level.scaleto.y, 3);
		Assert.Equal(1f, level.scaleto.x);
		Frames(60 * 60);
		Assert.Equal(1.1f, level.scaleto.x, 3);
		// The wall's world y is 5.5 times the Level's y scale, so above 5.775 means a scale past
		// 1.05.
		Assert.True(wall.position.y > 5.5f * 1.05f);

		GameObject pickup = One<Scaleup>().gameObject;
		Tagged("Friend")[0].transform.position = pickup.transform.position;
		Engine.Frame();
		// The pickup multiplies the width target: 1.1 × 1.1 = 1.21.
		Assert.Equal(1.21f, level.scaleto.x, 3);
		Assert.True(pickup == null);
	}

	[Fact]
	public void ScoreAndGameOver() {
		Play();
		Frames(120);
		// Two seconds of play give 2 points.
		Assert.Equal(2, Game.score);
		// A slow frame while the shown score trails a hatch's 10 points.
		Put(One<FriendSpawn>().egg, Tagged("Friend")[0].transform.position);
		Engine.Frame();
		Time.deltaTime = 0.2f;
		Engine.Frame();
		Time.deltaTime = 1f / 60;
		Assert.Equal(12, Game.score);
		foreach (GameObject friend in Tagged("Friend"))
			Object.Destroy(friend);
		Frames(2);
		Assert.Equal(2, Game.gamestate);
		Assert.Equal(12, PlayerPrefs.GetInt("highscorePos1"));
		Frames(60);
		Game game = One<Game>();
		Assert.Equal("Final score: 12", game.guiFinalScore.text);
		Assert.True(game.guiGameOver.enabled);
		Engine.Frame(true, true);
		Frames(31);
		Assert.True(game.guiHighscores.enabled);
		Assert.Equal(5, Engine.boxes.Count);
		Engine.Frame(true, true);
		// A load asked for in a frame runs at the start of the next one, so this frame brings a
		// fresh Game scene: the old Game is destroyed, the state is 0 and there are three friends
		// again.
		Engine.Frame();
		Assert.True(game == null);
		Assert.Equal(0, Game.gamestate);
		Assert.Equal(3, Tagged("Friend").Length);

		Play();
		// Escape in play, then the loading frame: back in the menu with the score reset.
		Engine.Frame(escape: true);
		Engine.Frame();
		Assert.Equal(0, Game.gamestate);
		Assert.Equal(0, Game.score);
	}

	[Fact]
	public void Donation() {
		Open("Donation");
		Engine.Frame();
		DonationScreen screen = One<DonationScreen>();
		Assert.Equal("Amount: 5 €", screen.str_amount.text);
		screen.slider_amount.value = 3.456f;
		// 3.456 reads as 3.45, with the third decimal cut off, not rounded.
		Assert.Equal("Amount: 3.45 €", screen.str_amount.text);
		Engine.Frame(escape: true);
		Engine.Frame();
		// Escape on the donation screen asks for Game, and the next frame loads it.
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Single(Object.FindObjectsOfType<Game>());
	}

	[Fact]
	public void MusicKeepsPlaying() {
		Open("Donation");
		Engine.Frame();
		dontDestroy music = One<dontDestroy>();
		Engine.Frame(escape: true);
		Frames(2);
		// The music from Donation survives the load, and the Game scene's own music object leaves
		// no second dontDestroy.
		Assert.Same(music, Assert.Single(Object.FindObjectsOfType<dontDestroy>()));
		Assert.True(music.bgm.isPlaying);
	}

	// Enemies that stand still in a column outside the arena, only to be counted, as the friend
	// left is.
	static void Enemies(int n, float x) {
		for (int i = 0; i < n; i++)
			Put(EnemyPrefab(), new Vector3(x, 4 - i, 0)).GetComponent<Enemy>().enabled = false;
	}

	[Fact]
	public void FriendSpawnDropsBombsAndInvincibilityByEnemyCount() {
		Play(friendSpawn: true);
		FriendSpawn spawn = One<FriendSpawn>();
		GameObject[] friends = Tagged("Friend");
		Object.Destroy(friends[1]);
		Object.Destroy(friends[2]);
		friends[0].GetComponent<Friend>().enabled = false;
		Enemies(3, -20);
		spawn.bombtimer = 41;
		spawn.invinsibletimer = 81;
		// With one friend and three enemies, 160 frames bring a bomb and two eggs but no
		// invincibility; after two more enemies, five in all, invincibility comes.
		Frames(160);
		Assert.Single(Object.FindObjectsOfType<Bomb>());
		Assert.Equal(2, Tagged("Egg").Length);
		Assert.Empty(Object.FindObjectsOfType<Invinsible>());

		Enemies(2, -22);
		Frames(180);
		Assert.Single(Object.FindObjectsOfType<Invinsible>());
		Assert.Single(Object.FindObjectsOfType<Bomb>());
		Assert.Equal(2, Tagged("Egg").Length);
	}

	[Fact]
	public void TopFiveShiftsDownAndKeepsNoZero() {
		Open();
		Engine.Frame();
		foreach (int score in new[] { 5, 3, 9, 0, 1, 7, 4 }) {
			Game.score = score;
			// Each save goes into the table from the top: after 5, 3, 9, 0, 1, 7 and 4, the five
			// best are 9, 7, 5, 4 and 3, so 1 falls out and the sixth key is still 0.
			One<Highscore>().SaveHighScore();
		}
		int[] table = Enumerable.Range(1, 6).Select(i => PlayerPrefs.GetInt("highscorePos" + i)).ToArray();
		Assert.Equal(new[] { 9, 7, 5, 4, 3, 0 }, table);
	}

	[Fact]
	public void SlowFramesStopParticleEffects() {
		Play();
		// Friends much bigger than it keep the enemy away, alive.
		foreach (GameObject friend in Tagged("Friend"))
			friend.GetComponent<Friend>().scaler = new Vector3(1.5f, 1.5f, 1);
		GameObject enemy = Put(EnemyPrefab(), new Vector3(6, 4, 0));
		Frames(120);
		// Each creature prefab has a particle system, so the three friends and the enemy give four
		// copies that play.
		Assert.Equal(4, Object.FindObjectsOfType<ParticleSystem>().Count(p => p.isPlaying));
		Time.deltaTime = 1f / 30;
		// 600 frames at 30 frames a second, with the enemy kept alive, stop all four.
		Frames(600);
		Assert.False(enemy == null);
		Assert.Equal(0, Object.FindObjectsOfType<ParticleSystem>().Count(p => p.isPlaying));
	}
}
