/*
 * Helpers shared by the actors: a death effect, a random heading at speed 7, a nearest-object
 * search and a tag count.
 */
using UnityEngine;

	public class Misc : MonoBehaviour {
		public Misc() {
			
		}
		
		public void DieEffect(GameObject victim) {
			
			// Particle FX
			GameObject FX = GameObject.Find("DieFX");
			// The effect spawns at this component's position, not the victim's.
			Rigidbody clone = (Rigidbody) Instantiate(FX.rigidbody, transform.position, transform.rotation);
			Destroy(clone.gameObject, 2); // deletes FX
			Destroy(victim);
		}
		
		public void RandomVel() {
			Vector3 temp = new Vector3(Random.Range(-10f,10f), Random.Range(-10f,10f),0);
			temp.Normalize();
			rigidbody.velocity = temp * 7;
		}
		
		public GameObject NearestWithTag(string tag) {
			GameObject nearest = GameObject.FindGameObjectWithTag(tag);
			GameObject[] array = GameObject.FindGameObjectsWithTag(tag);
			// Compares squared x and y distance only. Anything about 100 or more units away is
			// never picked, which leaves whatever FindGameObjectWithTag returned, or null if none.
			float min = 9999;
			foreach (GameObject item in array) {
				Vector3 temp = item.transform.position - transform.position;
				float sqr_distance = temp.x * temp.x + temp.y * temp.y;
				if(sqr_distance < min) {
					min = sqr_distance;
					nearest = item;
				}
			}
			return nearest;
		}
		
		public int CountTags(string tag) {
			int amount = 0;
			GameObject[] array = GameObject.FindGameObjectsWithTag(tag);
			foreach (GameObject item in array) {
				amount ++;
			}
			return amount;
		}
}
