using UnityEngine;

public class cameraController : MonoBehaviour {

	ballCharacter myCharacter;
	//can be from the inspector
	public Transform target;
	public Vector3 offset;

	// Use this for initialization
	void Start () {
		myCharacter = GameObject.FindGameObjectWithTag ("Player").GetComponent<ballCharacter> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The follow rate uses scaled time, so each game speed-up also makes the camera catch up
		// faster.
		transform.position = Vector3.Slerp(transform.position, target.position + offset , Time.deltaTime * 1.5f);
	}
}
