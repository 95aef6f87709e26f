using UnityEngine;
using DG.Tweening;

public class FoldChildren : MonoBehaviour {

	public GameObject enableNext;
	Vector3 initialRot;
	// Use this for initialization
	void Start () {
		initialRot = transform.localRotation.eulerAngles;
		// From() slides the object in from 10 units left to where it stands. The next object is
		// enabled once it lands.
		transform.DOLocalMoveX (transform.localPosition.x - 10, .6f).From ().OnComplete(loadNext);
		Application.targetFrameRate = 120;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void loadNext()
	{
		if(enableNext != null)
		{
			enableNext.SetActive(true);
		}
	}
}
