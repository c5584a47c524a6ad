/*
 * Runs the game as a state machine: menu (0), play (1), game over (2) and highscores (3). Each
 * state switches its GUI elements and moves on by Fire1 or Escape. Its statics are the shared
 * state other scripts read each frame: gamestate, score, invinsible_timer, lagging and the friend
 * and enemy counts. The displayed score lags behind the real one and counts up toward it, and
 * states 2 and 3 wait for it to catch up before taking a click.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	public GUIText guiScore;
	public GUIText guiFinalScore;
	public GUIText guiStartGame;
	public GUITexture guiGameOver;
	public GUITexture guiLogo;
	public GUITexture guiHighscores;
	
	public static int score;
	public static int gamestate; // 0 = menu, 1 = game, 2 = gameover, 3 = highscores
	public int last_gamestate;
	public int last_score; // the last score for effect purposes
	public static float level_playtime;
	public static float invinsible_timer;
	public float second_score_timer;
	public float delay = 0;
	public float scoredelay = 0;
	public static bool showHighscore;
	
	public Highscore highscore;
	public Misc misc;
	
	public static int id_counter; // for enemies
	
	public static int friends_amount; // for friendSpawn
	public static int enemies_amount;
	
	public static int num_times_played;
	
	public static bool lagging;
	
	public AudioSource menusound;
	
	
	// Use this for initialization
	void Start () {
		highscore = GetComponent<Highscore>();
		misc = GetComponent<Misc>();
		invinsible_timer = 0;
		// Set to differ from gamestate so the first Update sees a change and starts the 0.5 second
		// input delay.
		last_gamestate = 2;
		gamestate = 0;
		score = 0;
		showHighscore = false;
		last_score = score;
		guiScore.text = "Score: " + score;
		level_playtime = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
		
		// Slower than 30 frames per second counts as lagging; Enemy and Friend then thin out
		// particle effects.
		if (Time.deltaTime >= 1f/30) {
			lagging = true;
		}
		else {
			lagging = false;
		}
		
		
		if (score != last_score && scoredelay <= 0) {
			// The display advances at most once per 0.05 seconds.
			scoredelay = 0.05f;
		
			last_score += 1;
			// The step is scaled by deltaTime, so with small gaps only the +1 moves it, counting
			// up one per step; a slow frame's step stops at the real score.
			last_score -= (int)((last_score - score) * Time.deltaTime * 10);
			if (last_score > score)
				last_score = score;
			guiScore.text = "Score: " + last_score;
		}
		scoredelay -= Time.deltaTime;
		
		
		if (gamestate != last_gamestate) {
			last_gamestate = gamestate;
			// Each state change blocks clicks for half a second, so one press cannot skip through
			// states.
			delay = 0.5f;
		}
		
		if (delay > 0)
			delay -= Time.deltaTime;
		
		if(invinsible_timer > 0)
			invinsible_timer -= Time.deltaTime;
		
		switch(gamestate) {
			
			case 0:
				showHighscore = false;
				guiLogo.enabled = true;
				guiHighscores.enabled = false;
				
				guiScore.enabled = false;
				
				guiFinalScore.enabled = false;
				guiGameOver.enabled = false;

				
				level_playtime = 0;
				if(delay <= 0) {
					guiStartGame.enabled = true;
					guiStartGame.text = "Click to start";
				}
				else {
					guiStartGame.enabled = false;
				}
					
				if(Input.GetButtonDown("Fire1") && delay <= 0) {
					gamestate = 1;
					menusound.Play();
				}
				
				// Exit from Menu to Desktop
				if(Input.GetKeyDown(KeyCode.Escape)) {
					Application.Quit(); // Android back key
				}
				
				break;
				
			case 1:
				showHighscore = false;
				guiLogo.enabled = false;
				
				guiScore.enabled = true;
				
				guiFinalScore.enabled = false;
				guiStartGame.enabled = false;
				guiGameOver.enabled = false;
				guiHighscores.enabled = false;

				
				level_playtime += Time.deltaTime;
				second_score_timer += Time.deltaTime;
				if(second_score_timer >= 1) {
					second_score_timer = 0;
					score ++;
				}
				
				// The round ends when no Friend is left; the highscore is saved at once from the
				// real score.
				if(GameObject.FindWithTag("Friend") == null) {
					gamestate = 2;
					highscore.SaveHighScore();
				}
				
				// Counts are refreshed only during play and are read by FriendSpawn and Enemy for
				// their ratio checks.
				friends_amount = misc.CountTags("Friend");
				enemies_amount = misc.CountTags("Enemy");
				
				// Restart level
				if(Input.GetKeyDown(KeyCode.Escape)) {
					Application.LoadLevel(Application.loadedLevelName);
				}
				
				break;
				
			case 2:
				showHighscore = false;
				guiLogo.enabled = false;
				
				guiScore.enabled = false;
				
				guiFinalScore.enabled = true;
				guiGameOver.enabled = true;
				guiStartGame.enabled = false;
				guiHighscores.enabled = false;

	
				if(delay <= 0) {
					// Waits until the counting display reaches the real score before accepting the
					// click.
					if(last_score == score) {
						if(Input.GetButtonDown("Fire1")) {
							gamestate = 3;
							menusound.Play();
						}
					}
				}
				
				guiFinalScore.text = "Final score: " + last_score;
				
				// Restart level
				if(Input.GetKeyDown(KeyCode.Escape)) {
					Application.LoadLevel(Application.loadedLevelName);
				}
				
				break;
				
			case 3:
				showHighscore = true;
				guiLogo.enabled = false;
				
				guiScore.enabled = false;
				
				guiFinalScore.enabled = false;
				guiGameOver.enabled = false;
				guiStartGame.enabled = false;
				guiHighscores.enabled = true;
				if(delay <= 0) {
					if(last_score == score) {
						if(Input.GetButtonDown("Fire1")) {
							gamestate = 0;
							// Reloading runs Start again, which resets gamestate, score and the
							// invincibility timer.
							Application.LoadLevel(Application.loadedLevelName);
						}
					}
				}
				
				
				
				// Restart level
				if(Input.GetKeyDown(KeyCode.Escape)) {
					Application.LoadLevel(Application.loadedLevelName);
				}
				
				break;
		}
		
	}
}
