/*
 * Drives one friend. It follows the nearest PlayerTarget while Fire1 is held, and dashes at an
 * egg, or at an enemy during invincibility, when one is within 1.5 units. It eases its size toward
 * a target that eggs raise and bigger enemies lower. Collisions settle fights by comparing current
 * scales with a 0.2 margin.
 */
using UnityEngine;

public class Friend : MonoBehaviour {
	
	public Misc misc;
	public Vector3 scaler;
	public Vector3 scaler2;
	GameObject plr;
	GameObject egg;
	public float spd = 6;
	int everyonowandthen = 10;
	
	// Use this for initialization
	void Start () {
		misc = GetComponent<Misc>();
		
		scaler = new Vector3(0.8f,0.8f,1);
		scaler2 = new Vector3(0.1f,0.1f,0.1f);
		transform.localScale = new Vector3(scaler2.x, scaler2.y, 1);
		// A shorter frame countdown than enemies use, so friends retarget more often.
		everyonowandthen = Random.Range(5, 20);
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
			everyonowandthen = Random.Range(5, 20);
			if(plr == null)
				plr = misc.NearestWithTag("PlayerTarget");
			
			if (egg == null)
				egg = misc.NearestWithTag("Egg");
			
			if (Game.lagging) {
				if(particleSystem.isPlaying) {
					if(Random.Range(0, 100) < 30) {
						particleSystem.Stop(); 
					}
				}
			}
		}
		
		float localspd = spd;
		// Dash speed is five times normal, 30 with the default spd of 6.
		float running = spd * 5;
		bool input = Input.GetButton("Fire1");
		GameObject target = plr;
		
		if (egg != null) {
			float dist = Vector3.Distance(transform.position, egg.transform.position );
			if(dist < 1.5f) {
				target = egg;
				localspd = running;
				// A close egg makes the friend move even when Fire1 is up.
				input = true;
			}
		}
		
		if(Game.invinsible_timer > 0.0f) {
			GameObject enemy = misc.NearestWithTag("Enemy");
			if(enemy != null) {
				float dist = Vector3.Distance(transform.position, enemy.transform.position );
				if(dist < 1.5f) {
					target = enemy;
					localspd = running;
					input = true;
				}
			}
		}
		
		if(input && target != null) {
			Vector3 velo = new Vector3(-(transform.position.x-target.transform.position.x), -(transform.position.y-target.transform.position.y),0);
			velo.Normalize();
			velo *= localspd;	
			// A doubled easing rate, so friends turn toward a new direction faster than enemies
			// do.
			rigidbody.velocity -= (rigidbody.velocity - velo) * Time.deltaTime * 2;
		}
		
		scaler2 -= (scaler2-scaler) * Time.deltaTime * 10;
		// Unlike Enemy, all three axes are eased here, so z also grows from 0.1 toward scaler.z.
		transform.localScale = scaler2;
		
	}
	
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Enemy") {
			
			Vector3 own_scale = transform.localScale;
			// Friends die only when not invincible; the last-enemy bonus of 100 comes only when the
			// hit also kills the enemy.
			if(own_scale.x <= collision.gameObject.transform.localScale.x + 0.2f) {
				if(Game.invinsible_timer <= 0) {
					misc.DieEffect(gameObject);
				}
				
				if(misc.CountTags("Enemy") <= 1 && collision.gameObject.transform.localScale.x <= own_scale.x + 0.2f) {
					Game.score += 100;
				}
			}
			else if(Game.invinsible_timer <= 0) {
				// The shrink is skipped while invincible, so an outsized enemy cannot hurt a
				// friend then.
				scaler.x -= (collision.gameObject.transform.localScale.x)/1.75f;
				scaler.y -= (collision.gameObject.transform.localScale.y)/1.75f;
			}
		}
		else if(collision.gameObject.tag == "Egg") {
			audio.Play();
			// Same diminishing growth as Enemy: at 0.8 the target grows by 0.375.
			scaler.x += 0.1f*3 * (1/scaler.x);
			scaler.y += 0.1f*3 * (1/scaler.y);
		}
	}
}
