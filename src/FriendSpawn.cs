/*
 * Wanders the level and releases pickups in batches every 3 seconds. These are usually eggs, and
 * sometimes a bomb or an invincibility pickup when enemies far outnumber friends.
 */
using UnityEngine;

public class FriendSpawn : MonoBehaviour {

	public int amount;
	public float timer;
	public float bombtimer;
	public float scaleuptimer;
	public float invinsibletimer;
	public float interval = 0.001f;
	public float difficulty;
	public Rigidbody egg;
	public Rigidbody bomb;
	public Rigidbody invinsible;
	public Rigidbody scaleup;
	public Misc misc;
	
	void Start () {
		misc = GetComponent<Misc>();
		misc.RandomVel();
	}
	
	void Update () {
		
		if(Game.gamestate != 1)
			return;
		

		// Difficulty gains one point per 50 seconds, capped at 7, so batches range from 3 to 10.
		difficulty += Time.deltaTime/50;
		if(difficulty > 7)
			difficulty = 7;
		
		bombtimer += Time.deltaTime;
		scaleuptimer += Time.deltaTime;
		invinsibletimer += Time.deltaTime;
		
		// Keeps the spawner moving by giving it a fresh random direction whenever it slows below
		// speed 5.
		if(rigidbody.velocity.magnitude < 5)
			misc.RandomVel();
		
		timer += Time.deltaTime;
		if(timer >= 3) { // 3 seconds
			timer = 0;
			amount = (int)difficulty;
			amount += 3; // some more at start
		}
		
		if(amount > 0) {
			
			GameObject near_friend = misc.NearestWithTag("Friend");
			float dist = 999;
			if(near_friend != null) {
				dist = Vector3.Distance(transform.position, near_friend.transform.position );
			}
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
					Rigidbody clone;
					audio.Play();
					// Invincibility wins when 80 seconds have passed and enemies exceed four times
					// the friends, for example 9 enemies against 2. It also cancels the rest of
					// the batch.
					if (invinsibletimer > 80 && Game.enemies_amount > Game.friends_amount*4) {
						invinsibletimer = 0;
						amount = 0;
						clone = (Rigidbody) Instantiate(invinsible, transform.position, transform.rotation);
						Destroy(clone.gameObject, 999);// in seconds
					}
					else if(bombtimer > 40f && Game.enemies_amount > Game.friends_amount*2) {
						bombtimer = 0;
						clone = (Rigidbody) Instantiate(bomb, transform.position, transform.rotation);
						Destroy(clone.gameObject, 999);
					}
					else {
						clone = (Rigidbody) Instantiate(egg, transform.position, transform.rotation);
						Destroy(clone.gameObject, 999);// in seconds
					}
				}
			}
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		misc.RandomVel();
	}
}
