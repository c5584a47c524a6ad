using UnityEngine;

public class dontDestroy : MonoBehaviour {

	public AudioSource bgm;

	void Start () {
		var checkDupes = null as GameObject;
		// Finds an existing object by this name; a duplicate left from an earlier scene destroys
		// itself, so one music player persists.
		checkDupes = GameObject.Find(name);
		
		if (checkDupes != null && checkDupes != gameObject)
			Destroy(gameObject);
		else
		{
			DontDestroyOnLoad(gameObject);
			if (bgm != null)
			{
				bgm.Play();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
