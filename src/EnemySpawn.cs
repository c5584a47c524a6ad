/*
 * Wanders around the level and releases enemies during play, with the batch size growing by one
 * every 30 seconds.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour {

	public int amount;
	public float timer;
	public float interval = 0.001f;
	public float difficulty;
	public Rigidbody enemy;
	public Misc misc;
	
	void Start () {
		misc = GetComponent<Misc>();
		misc.RandomVel();
	}
	
	void Update () {
		
		if(Game.gamestate != 1)
			return;
		
		difficulty += Time.deltaTime/30;
		
		if(rigidbody.velocity.magnitude < 5)
			misc.RandomVel();
		
		print (rigidbody.velocity.magnitude);
		
		timer += Time.deltaTime;
		if(timer >= 2) {
			// The batch is the whole part of difficulty plus one: after 60 seconds it is 3.
			amount = (int)difficulty;
			amount ++;
		}
		
		if(amount > 0) {
			GameObject near_friend = misc.NearestWithTag("Friend");
			float dist = 999;
			if(near_friend != null) {
				dist = Vector3.Distance(transform.position, near_friend.transform.position );
			}
			// A spawn needs the nearest friend and the nearest enemy both more than 1 unit away;
			// 999 is used when none exists so the check passes.
			if (dist > 1.0f) {
				
				dist = 999;
				GameObject near_enemy = misc.NearestWithTag("Enemy");
				if(near_enemy != null) {
					dist = Vector3.Distance(transform.position, near_enemy.transform.position );
				}
				if (dist > 1.0f) {
					timer = 0;
					amount--;
					misc.RandomVel();
					Instantiate(enemy, transform.position, transform.rotation);
					audio.Play(88200);
				}
			}
		}
		
		
	}
	
	void OnCollisionEnter() {
		misc.RandomVel();
	}
}
