using UnityEngine;

public class bombfx : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Sound plays only in game state 1.
		if (Game.gamestate == 1)
		{
			audio.Play();
		}
	}
}
