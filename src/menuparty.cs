/*
 * Each frame, moves the object to a random point within ±10 on x and y, hiding it and its first
 * child during gamestate 1.
 */
using UnityEngine;

public class menuparty : MonoBehaviour {

	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(Random.Range(-10f,10f), Random.Range(-10f,10f), 0);
		if (Game.gamestate == 1)
		{
			renderer.enabled = false;
			if (transform.childCount > 0)
			{
				transform.GetChild(0).renderer.enabled = false;
			}
		}
		else
		{
			renderer.enabled = true;
			if (transform.childCount > 0)
			{
				transform.GetChild(0).renderer.enabled = true;
			}
		}
	}
}
