/*
 * Lets a spawn marker drift for two seconds, then replaces it with an enemy and a spawn effect
 * that lasts one second.
 */
using UnityEngine;

public class SpawnAlert : MonoBehaviour {

	public float timer;
	public Rigidbody enemy;
	public Rigidbody spawnfx;
	public Misc misc;

	// Use this for initialization
	void Start () {
		misc = GetComponent<Misc>();
		misc.RandomVel();
		// Cuts the velocity left after RandomVel to a tenth.
		rigidbody.velocity /= 10;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if (timer >= 2.0f)
		{
			Instantiate(enemy, transform.position, transform.rotation);
			Rigidbody fx = Instantiate(spawnfx, transform.position, transform.rotation) as Rigidbody;
			Destroy(fx.gameObject, 1f);
			Destroy (gameObject);
		}
	}
}
