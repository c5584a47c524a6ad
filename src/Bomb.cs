/*
 * A bomb pickup. When a Friend touches it, it plays an effect and hides itself, then grows a kill
 * radius over about a second. Every Enemy inside that radius is destroyed and adds 10 points.
 */
using UnityEngine;




public class Bomb : MonoBehaviour {

	public Misc misc;
	public bool explode = false;
	public float wave = 0;

	// Use this for initialization
	void Start () {
		misc = GetComponent<Misc>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Game.gamestate != 1)
			return;
		
		if(explode) {
			wave += Time.deltaTime * 10;
			
			if (wave > 10)
				Destroy(gameObject);
			
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			foreach (GameObject e in enemies) {
				Vector3 dist = e.transform.position - transform.position;
				if (dist.magnitude < wave) {
					// DieEffect spawns its effect at this object's own position, so the bomb steps
					// onto the enemy and then back to place the effect there.
					transform.position += dist;
					misc.DieEffect(e);
					transform.position -= dist;
					Game.score += 10;
				}
			}
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Friend") {
			GameObject FX = GameObject.Find("BombFX");
			Rigidbody clone = (Rigidbody) Instantiate(FX.rigidbody, transform.position, transform.rotation);
			Destroy(clone.gameObject, 1.0f);
			
			explode = true;
			transform.GetChild(0).renderer.enabled = false;
			renderer.enabled = false;
			gameObject.collider.enabled = false;
		}
	}
}
