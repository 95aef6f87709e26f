/*
 * Marks a spawned enemy with a player side, L or R.
 */
using UnityEngine;

public class EnemyShootMode : MonoBehaviour {

	public enum PlayerSide
	{
		L,R
	}
	
	public PlayerSide side;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
