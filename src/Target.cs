using UnityEngine;

public class Target : MonoBehaviour {	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Outside state 1 the aim point is parked at the origin.
		if (Game.gamestate != 1)
		{
			transform.position = new Vector3(0,0,0);
		}
		else
		{
			if (Input.GetButton ("Fire1"))
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				// Aim point sits 10 units along the mouse ray, only while Fire1 is held.
				Vector3 pointat = ray.GetPoint(10f);
				transform.position = pointat;
			}
		}
	}
}
