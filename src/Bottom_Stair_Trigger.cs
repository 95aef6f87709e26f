/*
 * Reacts to the Player entering this trigger: it spawns another stair, adds a point, recolors the
 * stair label and refreshes the score UI.
 */
using UnityEngine;

public class Bottom_Stair_Trigger : MonoBehaviour {
    public TextMesh scoreLBL;
    public Color touchedColor;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (this.enabled && other.tag.Equals("Player"))
        {
            Stair.instance.addStairCase();
            GameManager.score++;
            scoreLBL.color = touchedColor;
            GameManager.instance.addOnePointToScore();
            GameManager.instance.updateUI();
            // Disabling the component makes the enabled check above fail on later entries, so each
            // stair scores only once.
            this.enabled = false;
        }
    }
}
