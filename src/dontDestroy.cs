using UnityEngine;

public class dontDestroy : MonoBehaviour {

	public AudioSource bgm;

	void Start () {
		GameObject checkDupes = null;
		// Finds another object by this name, kept from an earlier scene; then this copy destroys
		// itself, so one music player persists.
		foreach (dontDestroy other in FindObjectsOfType<dontDestroy>())
			if (other != this && other.name == name)
				checkDupes = other.gameObject;
		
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
