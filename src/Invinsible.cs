/*
 * A pickup that, when a Friend touches it, sets the shared invincibility timer to 10 seconds,
 * plays the bomb effect and removes itself.
 */
using UnityEngine;

public class Invinsible : MonoBehaviour {

		void Start() {
			
		}
		void Update() {

		}
		
		void OnCollisionEnter(Collision collision) {
			if(collision.gameObject.tag == "Friend") {
				Game.invinsible_timer = 10;
				
				GameObject FX = GameObject.Find("BombFX");
				Rigidbody clone = (Rigidbody) Instantiate(FX.rigidbody, transform.position, transform.rotation);
				Destroy(clone.gameObject, 1.0f);
				
				Destroy(gameObject);
			}
		}
}
