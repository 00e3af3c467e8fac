/*
 * Moves the player each frame from the joystick input at moveSpeed and keeps it inside the arena:
 * x from −106 to −94, z from −4.5 to 4.5.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour {
	public VirtualJoystick joystick;
	public GameObject[] konczyny=new GameObject[0];

	public Vector3 MoveVector { get ; set; }
	public float moveSpeed= 5f;


	void Start () {
	}
	
	
	void Update () {
		MoveVector = PoolInput ();
		Move ();
	}
	Vector3 PoolInput (){
		Vector3 dir = Vector3.zero;
		dir.x = joystick.Horizontal ();
		dir.z = joystick.Vertical ();
		// Only lengths above 1 are normalized, so diagonal key input (1,1) moves at length 1 while
		// a half-tilted stick keeps its lower speed.
		if(dir.magnitude > 1)
			dir.Normalize ();
		return dir;
	}
	void Move(){
		transform.position += MoveVector * moveSpeed * Time.deltaTime;

		if (transform.position.z > 4.5f) {
			transform.position = new Vector3 (transform.position.x,transform.position.y,4.5f) ;
		}
		if(transform.position.z < -4.5f) {
			transform.position = new Vector3 (transform.position.x,transform.position.y,-4.5f) ;
		} if (transform.position.x >-94f) {
			transform.position = new Vector3 (-94,transform.position.y,transform.position.z) ;
		}
		if(transform.position.x < -106f) {
			transform.position = new Vector3 (-106,transform.position.y,transform.position.z) ;
		}
	}
}
