using UnityEngine;

public class ballCharacter : MonoBehaviour {
	
	Rigidbody myRB;
	float rotation = 0;
	bool lockXZ = false;
	GameObject lastSquareLanded;
	float timeInAir;
	GameManager myGM;
	bool isDead = false;
	float timeSinceLastClick = 0;
	AudioSource myAudio;
    public AudioClip turnSound;
    public AudioClip dieSound;
	public AudioClip manCanNotBeHot;
	public ParticleSystem deadParticle;
	public ParticleSystem collectPS;
	
	public enum myMoveDir
	{
		forward,
		left,
		right
	};
	
	public myMoveDir myCurrentDirection;
	public myMoveDir myNextDirection;
	public static ballCharacter instance;
	public ParticleSystem ballHitPS;

	public AudioClip hitGroundSound;
	public GameObject myMesh;
	public Vector3 initialMeshRotation;

	public AudioSource hitAndCollectAudio;
	public AudioClip collectSound;
	bool firstTime = false;
	public GameObject[] myItems;

	public myMoveDir beforeLostDirection;

	bool isDying;
	bool justDied;
	public AudioSource myDieSound;

	myMoveDir actualDirection;
	bool wasNotActual;

	// Use this for initialization
	void Start () {
		instance = this;
		myRB = GetComponent<Rigidbody>();
		myRB.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		myGM = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager> ();
		myAudio = GetComponent<AudioSource> ();
		myCurrentDirection = myMoveDir.forward;
		myNextDirection = myMoveDir.forward;
		initialMeshRotation = myMesh.transform.rotation.eulerAngles;
		disableAllImageItems ();

		int selectedOneTop = PlayerPrefs.GetInt ("selectedCharacter");
		myItems [selectedOneTop].SetActive (true);
		myMesh = myItems [selectedOneTop];
		myMesh.GetComponent<Animator>().enabled = false;

	}

	public void disableAllImageItems()
	{
		for (int i = 0; i < myItems.Length; i++) {
			myItems[i].SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
		if (GameManager.gameStarted) {
			if(myCurrentDirection == myMoveDir.forward)
			{
				myRB.velocity = transform.forward*8 + new Vector3 (0, -30, 0);
			}
			if(myCurrentDirection == myMoveDir.left)
			{
				myRB.velocity = -transform.right*8 + new Vector3 (0, -30, 0);
			}
			if(myCurrentDirection == myMoveDir.right)
			{
				myRB.velocity = transform.right*8 + new Vector3 (0, -30, 0);
			}

			if(Input.GetMouseButtonDown(0) )
			{
				makeCharacterTurn();
			}

			timeInAir += Time.deltaTime;

			if(timeInAir > 3 && !isDead)
			{
				beforeLostDirection = myCurrentDirection;
				myGM.lostGame();
			}

			timeSinceLastClick += Time.deltaTime;

		}
	}

	public void startRunning()
	{
		myMesh.GetComponent<Animator>().enabled = true;
	}


	public void continueLive()
	{
		myRB.velocity = Vector3.zero;
		myRB.angularVelocity = Vector3.zero;
		timeInAir = 0;
		timeSinceLastClick = 0;
		justDied = true;
		isDying = false;
		isDead = false;
		myMesh.SetActive (true);
	}

	public void continueDie()
	{
		isDying = false;
		isDead = true;
		
		deadFX ();
	}

	public void hitGround()
	{
		ballHitPS.Clear ();
		ballHitPS.Play ();

		hitAndCollectAudio.clip = hitGroundSound;
		hitAndCollectAudio.Play ();
	}

	public void collectSoundFX()
	{
		collectPS.Clear();
		collectPS.Play();

		hitAndCollectAudio.pitch = 1f;
		hitAndCollectAudio.clip = collectSound;
		hitAndCollectAudio.Play ();
	}

	void OnCollisionEnter(Collision collision)
	{
		if (GameManager.gameStarted) {
			timeInAir = 0;
			
			if(collision.gameObject.tag.Equals("obstacle") && isDead == false)
			{
				myGM.lostGame();
				isDead = true;

				deadFX();
				
			}
		}
	}

	void deadFX()
	{
		myDieSound.Play ();
		playManCanNeverBeHot ();
		deadParticle.Play();
		deadParticle.gameObject.transform.parent = null;
		myMesh.SetActive (false);
	}

	public void playManCanNeverBeHot()
	{
		myAudio.pitch = 0.92f;
		myAudio.clip = manCanNotBeHot;
		myAudio.Play ();
	}

	void playDeadSound()
	{
		myAudio.pitch = 0.92f;
		myAudio.clip = dieSound;
		myAudio.Play ();
	}

	void makeCharacterTurn()
	{
		if (GameManager.gameStarted) {
			if (!isDead) {
				timeSinceLastClick = 0;

				lockXZ = !lockXZ;

				if (lockXZ == false) {
					myRB.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				} else {
					myRB.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				}

				

				rotation -= 90;

				if(myCurrentDirection == myNextDirection )
				{
					//can do left or right
					if(firstTime && !justDied)
					{
						wasNotActual = true;
						if(myCurrentDirection == myMoveDir.forward)
						{
							if(!justDied)
								actualDirection = myCurrentDirection;
							myNextDirection = myMoveDir.left;
						}

						if(myCurrentDirection == myMoveDir.left)
						{
							if(justDied)
								actualDirection = myCurrentDirection;
							myNextDirection = myMoveDir.forward;
						}

						if(myCurrentDirection == myMoveDir.right)
						{
							if(justDied)
								actualDirection = myCurrentDirection;
							myNextDirection = myMoveDir.forward;
						}

					}


				}
				else
				{
					wasNotActual = false;
				}

				if(!firstTime)
					firstTime = true;


				myCurrentDirection = myNextDirection;
				

				if(myCurrentDirection == myMoveDir.forward)
				{
					myMesh.transform.rotation  = Quaternion.Euler(new Vector3(0,0,0));
				}

				if(myCurrentDirection == myMoveDir.left)
				{
					myMesh.transform.rotation  = Quaternion.Euler(new Vector3(0,-90,0));
				}

				if(myCurrentDirection == myMoveDir.right)
				{
					myMesh.transform.rotation  = Quaternion.Euler(new Vector3(0,90,0));
				}

					

				myGM.addOnePointToScore();
				myAudio.clip = turnSound;

				if (!isDead && !isDying) {
					myAudio.Play ();
					#if UNITY_IOS
					iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.Success);
					#endif
					
				}
			
			}

			if(justDied)
			{
				justDied = false;
			}
		}
		
	}
}
