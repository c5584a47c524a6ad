/*
 * During play (gamestate 1), grows the object's x and y scale: each axis target rises 10% per 120
 * seconds, and the scale eases toward it.
 */
using UnityEngine;

public class level : MonoBehaviour {

	public float timerx;
	public float timery = 60f;
	public Vector3 scaler;
	public static Vector3 scaleto;

	// Use this for initialization
	void Start () {
		timerx = 0f;
		// Y steps land 60 seconds after x steps.
		timery = 60f;
		scaler = new Vector3(1f,1f,1f);
		scaleto = new Vector3(1f,1f,1f);
	}
	
	// Update is called once per frame
	void Update () {
		if (Game.gamestate != 1)
		{
			return;
		}
		// Five steps from 1 end near 1.61.
		if (timerx > 120f && scaleto.x < 1.6f)
		{
			scaleto.x = scaleto.x * 1.1f;
			timerx = 0f;
		}
		if (timery > 120f && scaleto.y < 1.6f)
		{
			scaleto.y = scaleto.y * 1.1f;
			timery = 0f;
		}
		timerx += Time.deltaTime;
		timery += Time.deltaTime;
		scaler -= (scaler - scaleto)*Time.deltaTime;
		transform.localScale = new Vector3(scaler.x, scaler.y, 1f);
	}
}
