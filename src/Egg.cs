/*
 * An egg that stays hidden in the menu state and hatches on contact. A Player or Friend turns it
 * into a friend and scores 10; an Enemy turns it into an enemy.
 */
using UnityEngine;

public class Egg : MonoBehaviour {

	public Rigidbody friend;
	public Rigidbody enemy;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Game.gamestate == 0) {
			// The child renderer is toggled too, so the egg needs at least one child.
			renderer.enabled = false;
			transform.GetChild(0).renderer.enabled = false;
		}
		else {
			renderer.enabled = true;
			transform.GetChild(0).renderer.enabled = true;
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Player" || collision.gameObject.tag == "Friend") {
			
			GameObject FX = GameObject.Find("EggFX");
			// The effect copy is cloned from a scene object named EggFX and removed after one
			// second.
			Rigidbody clone = (Rigidbody) Instantiate(FX.rigidbody, transform.position, transform.rotation);
			Destroy(clone.gameObject, 1.0f);
			
			Instantiate(friend, transform.position, transform.rotation);
			Destroy(gameObject);
			Game.score += 10;
		}
		
		else if(collision.gameObject.tag == "Enemy") {
			GameObject FX = GameObject.Find("EggFX");
			Rigidbody clone = (Rigidbody) Instantiate(FX.rigidbody, transform.position, transform.rotation);
			Destroy(clone.gameObject, 1.0f);
			
			Instantiate(enemy, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
}
