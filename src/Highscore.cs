/*
 * Keeps the five best scores in PlayerPrefs and draws them while the highscore state is shown,
 * blinking the entry that matches the current score.
 */
using UnityEngine;

public class Highscore : MonoBehaviour {
	public string highscorePos;
	public int temp;
	public int score;
	public float t;
	public float blinkspd = 0.2f;
	
	// Use this for initialization
	void Start () {
	}
	
	public void SaveHighScore() {
		score = Game.score;
		// Inserts by carrying displaced values down: slots 50, 30, 20, 10, 5 with score 25 become
		// 50, 30, 25, 20, 10.
		for(int i = 1; i <= 5; i++) {
			if(PlayerPrefs.GetInt("highscorePos" + i) < score) {
				temp = PlayerPrefs.GetInt("highscorePos" + i);
				PlayerPrefs.SetInt("highscorePos" + i, score);
				score = temp;
			}
		}
	}
	
	public void OnGUI() {
		if(Game.showHighscore) {
			bool once = false;
			
			t += Time.deltaTime;
			if(t > blinkspd) {
				t = 0;
			}
			
			for(int i = 1; i <= 5; i++) {
				if(Game.score == PlayerPrefs.GetInt("highscorePos" + i) && !once) {
					// Blank for the first half of each blinkspd period, then the number.
					if(t < blinkspd/2) {
						GUI.Box(new Rect (Screen.width /2 -75, Screen.height /2 -112 + 32*i, 150, 24), string.Empty);
					}
					else {
						GUI.Box(new Rect (Screen.width /2 -75, Screen.height /2 -112 + 32*i, 150, 24), PlayerPrefs.GetInt("highscorePos" + i).ToString());
					}
					once = true;
				}
				else {
					GUI.Box(new Rect (Screen.width /2 -75, Screen.height /2 -112 + 32*i, 150, 24), PlayerPrefs.GetInt("highscorePos" + i).ToString());
				}
			}
		}
	}
}
