using UnityEngine;

public class loadNext : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads the loader scene after one second of scaled time.
		Invoke("nextLVL", 1);	
	}
	
	void nextLVL()
	{
		Application.LoadLevel ("loader");
	}
}
