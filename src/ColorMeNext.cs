/*
 * Tints each stair mesh with the next color from a palette shared by all instances, and on a
 * hit-effect stair's first Player contact copies that color to the ball's impact particles and
 * plays its ground-hit.
 */
using UnityEngine;


using Gamelogic.Colors;



public class ColorMeNext : MonoBehaviour {

	public static PaletteGenerator myColGen;
	public static int colorIndex = 0; 
	bool alreadyCollided;
	public bool isHitFX;

	public MeshRenderer meshToColor;

	// Use this for initialization
	void Start () {
		if (myColGen == null) {
			myColGen = GameObject.FindGameObjectWithTag("GameManager").GetComponent<PaletteGenerator>();
		}

		// The index is static, so every Start advances it; with 4 colors, successive stairs get
		// indices 1, 2, 3, 0, 1.
		if (colorIndex < myColGen.palette.colors.Length - 1) {
			colorIndex++;
		} else {
			colorIndex = 0;
		}


		meshToColor.materials [0].color = myColGen.palette.colors [colorIndex];
	}

	void OnCollisionEnter(Collision collision)
	{
		if (!alreadyCollided)
		if (isHitFX && collision.gameObject.tag.Equals("Player")) {
			// The flag is set before the effects run, so later collisions on this stair are
			// ignored.
			alreadyCollided = true;

			ballCharacter.instance.ballHitPS.gameObject.GetComponent<ParticleSystemRenderer> ().material.color = meshToColor.materials [0].color;

			ballCharacter.instance.hitGround();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
