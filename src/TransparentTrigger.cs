using UnityEngine;

public class TransparentTrigger : MonoBehaviour {

	// Use this for initialization

    void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Both tag checks lead to an empty block, so entering this trigger changes nothing.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!other.tag.Equals("stair"))
        {
            if (other.tag.Equals("squareStair"))
            {
            }
        }
    }
}
