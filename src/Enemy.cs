/*
 * Drives one enemy. Every few frames it picks the nearest Friend and Egg, then steers toward an
 * egg or a friend, backs off from a much larger nearby friend or from its target during
 * invincibility, and eases its visible size toward a growth target. Touching a Friend either kills
 * it or lowers its target size, and eating an Egg raises it. It reads Game's statics: gamestate,
 * invinsible_timer, lagging and the friend and enemy counts.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	public Misc misc;

	public int id;
	public Vector3 scaler;
	public Vector3 scaler2;
	GameObject plr;
	GameObject egg;
	public float spd = 2;
	int everyonowandthen = 10;
	
	// Use this for initialization
	void Start () {
		misc = GetComponent<Misc>();
		
		// Ids cycle 0, 1, 2, 3, then back to 0; id 0 gets no formation offset below.
		id = Game.id_counter ++;
		if(Game.id_counter > 3)
			Game.id_counter = 0;
		
		scaler = new Vector3(0.8f,0.8f,1);
		scaler2 = new Vector3(0.1f,0.1f,0.1f);
		transform.localScale = new Vector3(scaler2.x, scaler2.y, 1);
		// Counted in frames, not seconds, so how often targets refresh depends on frame rate.
		everyonowandthen = Random.Range(10, 60);
	}
	
	// Update is called once per frame
	void Update () {
		if(Game.gamestate == 0) {
			renderer.enabled = false;
			transform.GetChild(0).renderer.enabled = false;
		}
		else {
			renderer.enabled = true;
			transform.GetChild(0).renderer.enabled = true;
		}
		
		if(Game.gamestate != 1)
			return;
		
		everyonowandthen --;
		if(everyonowandthen <= 0) {
			everyonowandthen = Random.Range(10, 60);

			if(plr == null)
				plr = misc.NearestWithTag("Friend");
			
			if (egg == null)
				egg = misc.NearestWithTag("Egg");
			
			if (Game.lagging) {
				if(particleSystem.isPlaying) {
					// When frames are slow, each check has a 30 percent chance to stop this
					// enemy's particles to save work.
					if(Random.Range(0, 100) < 30) {
						particleSystem.Stop(); 
					}
				}
			}
		}
		
		float localspd = spd;
		bool not_chasing_egg = true;
		if (plr != null) {
			float dist = Vector3.Distance(transform.position, plr.transform.position );
			if(egg != null && Game.invinsible_timer <= 0) {
				float egg_dist = Vector3.Distance(transform.position, egg.transform.position );
				if(egg_dist < 5 || Game.enemies_amount <= Game.friends_amount) {
					plr = egg;
					not_chasing_egg = false;
					if (egg_dist < 1.5f) {
						localspd *= 10;
					} 
				}
			}
			
			
			Vector3 offset = new Vector3(0,0,0);
			
			if (not_chasing_egg) {
				// The offset is zero at the starting size 0.8 and rises with growth: 1.0 gives 6,
				// and anything past about 1.03 hits the cap of 7.
				float offset_dist = (scaler.x-0.8f)*30;
				if(offset_dist > 7)
				   offset_dist = 7;
				
				if (dist > offset_dist && offset_dist>0) {
					// ideal distance
					switch(id) {
						case 1: // left
						    offset.x -= 1 * offset_dist;
							offset.y -= 0.5f * offset_dist;
							break;
						case 2: // right
							offset.x += 1 * offset_dist;
							offset.y -= 0.5f * offset_dist;
							break;
						case 3: // up
							offset.y += 1 * offset_dist;
							break;
					}
				}
			}
			
			Vector3 velo = new Vector3(-(transform.position.x-plr.transform.position.x-offset.x), -(transform.position.y-plr.transform.position.y-offset.y),0);
			velo.Normalize();
			velo *= localspd;
			
			if (not_chasing_egg) {
				if(dist < 6 || Game.invinsible_timer > 0.01f) { // What do we do when target is somewhere else
					Vector3 target_scale = plr.transform.localScale;
					if (target_scale.x >= transform.localScale.x + 0.3f || Game.invinsible_timer > 0.0f) {
						velo *= -1;
						if(Game.invinsible_timer > 0.0f)
							velo /= 5;
					}
				}
			}
			
			// Eases the velocity toward velo by a deltaTime fraction of the gap each frame instead
			// of snapping to it.
			rigidbody.velocity -= (rigidbody.velocity - velo) * Time.deltaTime;
			
			if(Game.invinsible_timer > 0.01f) {
				scaler2 -= (scaler2-new Vector3(0.3f, 0.3f,1)) * Time.deltaTime * 10;
			}
			else {
				scaler2 -= (scaler2-scaler) * Time.deltaTime * 10;
			}
			transform.localScale = new Vector3(scaler2.x, scaler2.y, 1);
		}
		
	}
	
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Friend") {
		
			Vector3 own_scale = transform.localScale;
			if(own_scale.x <= collision.gameObject.transform.localScale.x + 0.2f) {
				misc.DieEffect(gameObject);
				
				Game.score += 5;
			}
			else {
				// Example: an enemy at 1.2 hitting a friend at 0.8 survives, since 1.2 exceeds
				// 1.0, and its target drops by about 0.46.
				scaler.x -= (collision.gameObject.transform.localScale.x)/1.75f;
				scaler.y -= (collision.gameObject.transform.localScale.y)/1.75f;
			}
		}
		else if(collision.gameObject.tag == "Egg") {
			audio.Play();
			// Growth shrinks as size rises: at 0.8 the gain is 0.375, at 1.5 only 0.2.
			scaler.x += 0.1f*3 * (1/scaler.x);
			scaler.y += 0.1f*3 * (1/scaler.y);
		}
	}
}
