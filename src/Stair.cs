/*
 * Builds the endless staircase: about five times a second it checks whether the ball has dropped
 * below a height marker and, if so, spawns twelve stairs. Each addStairCase places a random
 * template at the current attach point, picks the next direction and moves the attach point to the
 * matching anchor on the new piece. It also writes the expected turn into ballCharacter.instance,
 * so that object must exist before any stair spawns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Stair : MonoBehaviour
{
    public Transform stairBottom;
	public Transform worldHeightNode;

    /// <summary>
    /// One entry is picked at random per stair, and each must carry a Stair_Container.
    /// </summary>
    public GameObject[] stairTemplate;
    float stairRotation;
    Queue<GameObject> spawnedStairs;
    float numStairs;
    /// <summary>
    /// Accumulates frame time; the height check runs once it passes 0.2 s.
    /// </summary>
    float efficiencyTimer; //to reduce the update cycle count
    GameObject theBall;

	public enum stairDirection
	{
		left,
		right,
		forward
	};

	public static Stair instance;

	/// <summary>
	/// While false, the next spawn is forced forward with rotation 0, then it is set to true.
	/// </summary>
	bool firstSpawn;
	public Stair_Container lastStairContainer;

	public stairDirection lastStairDirection;

    // Use this for initialization
    void Start()
    {
		instance = this;
		lastStairDirection = stairDirection.forward;

        spawnedStairs = new Queue<GameObject>();

        theBall = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        efficiencyTimer += Time.deltaTime;
        if (efficiencyTimer > 0.2f)
        {
            updateGame();
            efficiencyTimer = 0;
        }		

		// Pressing O spawns a single stair on demand.
		if (Input.GetKeyDown(KeyCode.O)) {
			addStairCase();
		}
    }

    void updateGame()
    {
        if (theBall.transform.position.y < worldHeightNode.position.y)
        {
            generateVisibleStairs();
        }
    }

    void generateVisibleStairs()
    {
        for (int i = 0; i < 12; i++)
        {
            numStairs++;

			// The seventh stair's attach point becomes the new marker, so the next batch is
			// triggered once the ball falls below that stair.
			if(i !=6)
			    addStairCase();
			else 
			{
				worldHeightNode.position = addStairCase();
			}

        }
    }

	public Vector3 addStairCase()
	{
		// This hands the ball the direction chosen by the previous call, before this call picks a
		// new one.
		if (lastStairDirection == stairDirection.forward && ballCharacter.instance.myNextDirection != ballCharacter.myMoveDir.forward) {
			ballCharacter.instance.myNextDirection = ballCharacter.myMoveDir.forward;
		}
		
		if (lastStairDirection == stairDirection.left) {
			ballCharacter.instance.myNextDirection = ballCharacter.myMoveDir.left;
		}
		if (lastStairDirection == stairDirection.right) {
			ballCharacter.instance.myNextDirection = ballCharacter.myMoveDir.right;
		}

        // The new piece is rotated by the angle chosen on the previous call.
        Quaternion rot = Quaternion.Euler(0, stairRotation, 0);
        //spawn the stuff here, receive makeObj and pass it in spawnedStairs
		GameObject makeObj = Instantiate(stairTemplate[Random.Range(0, stairTemplate.Length)], stairBottom.position, rot);

		// A turn is always followed by a forward piece (else branch), so two turns never come in a
		// row.
		if (lastStairDirection != stairDirection.left && 
		     lastStairDirection != stairDirection.right) {
			
			if (firstSpawn) {
				
				// Values 0–9: 0–4 give forward (50%), 5–7 give left (30%), 8–9 give right (20%).
				int myDir = Random.Range (0, 10);
	
				if (myDir <= 4) {
					lastStairDirection = stairDirection.forward;
					stairRotation = 0;
				} else {
					if (myDir <= 7) {
						if (lastStairDirection != stairDirection.left && 
						    lastStairDirection != stairDirection.right) {
							lastStairDirection = stairDirection.left;
							stairRotation = -90;
						} else {
							lastStairDirection = stairDirection.forward;
							stairRotation = 0;
						}
					} else {
						if (lastStairDirection != stairDirection.left && 
						    lastStairDirection != stairDirection.right) {
							lastStairDirection = stairDirection.right;
							stairRotation = 90;
						} else {
							lastStairDirection = stairDirection.forward;
							stairRotation = 0;
						}
					}
				}
			} else {
				firstSpawn = true;
				stairRotation = 0;
				lastStairDirection = stairDirection.forward;
			}

			// The next piece attaches at the anchor matching the chosen direction: TF, TL or TR.
			if (lastStairDirection == stairDirection.forward) {
			
				stairBottom = makeObj.GetComponent<Stair_Container> ().TF;
			} else if (lastStairDirection == stairDirection.left) {
			
				stairBottom = makeObj.GetComponent<Stair_Container> ().TL;
			} else if (lastStairDirection == stairDirection.right) {
			
				stairBottom = makeObj.GetComponent<Stair_Container> ().TR;
			}
		} else {
			
			// After a turn, a left takes the new piece's TR anchor and a right takes TL, and the
			// next piece is unrotated.
			stairRotation = 0;
			
			if (lastStairDirection == stairDirection.left) {
			
				stairBottom = makeObj.GetComponent<Stair_Container> ().TR;
			}
			
			if (lastStairDirection == stairDirection.right) {
			
				stairBottom = makeObj.GetComponent<Stair_Container> ().TL;
			}

			lastStairDirection = stairDirection.forward;
		}
		
        //show stair number
        // The label shows the score at spawn time plus one, so with a score of 7 it reads 8.
        makeObj.GetComponent<Stair_Container>().scoreLBL.text = (GameManager.score + 1).ToString();

		// GameManager respawns the player at this container's RespawnPoint.
		lastStairContainer = makeObj.GetComponent<Stair_Container> ();

        spawnedStairs.Enqueue(makeObj);

		// generateVisibleStairs uses this position to move the height marker.
		return stairBottom.position;

    }
}
