/*
 * A pickup that, on contact with a Friend, multiplies x and y of level.scaleto by 1.1, plays the
 * bomb effect and removes itself.
 */
using UnityEngine;

public class Scaleup : MonoBehaviour {

		void Start() {
			
		}
		void Update() {

		}
		
		void OnCollisionEnter(Collision collision) {
			if(collision.gameObject.tag == "Friend") {
				
				level.scaleto.x *= 1.1f;
				level.scaleto.y *= 1.1f;
				
				GameObject FX = GameObject.Find("BombFX");
				Rigidbody clone = (Rigidbody) Instantiate(FX.rigidbody, transform.position, transform.rotation);
				Destroy(clone.gameObject, 1.0f);
				
				Destroy(gameObject);
			}
		}
}
