using UnityEngine;

public class Cam : MonoBehaviour {

	public Transform target;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The camera eases toward half the target's x and y, closing that gap at half the distance
		// per second.
		transform.Translate(-(transform.position.x-target.position.x/2)*Time.deltaTime/2, -(transform.position.y -target.position.y/2)*Time.deltaTime/2, 0);
	}
}
