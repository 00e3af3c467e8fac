/*
 * Handles a two-handed push. After StartPush each hand is driven toward pushPointer. A hand pushes
 * toward its limb's pointer once both it and the opposite hand sit within 0.5 units. While moving,
 * the hand's weapon is on layer 15 and gets the hand's layer back 0.5 s after the push. A hand
 * striking an opposing body part on layer 9 knocks that fighter's first root child away.
 */
using UnityEngine;
using System.Collections;

public class Odepchniecie : MonoBehaviour {
	public bool ready;
	public bool push;
	public GameObject pushPointer;
	public  GameObject PrzeciwnyHand;
	private Odepchniecie sc;

	// Use this for initialization
	void Start () {
		sc = PrzeciwnyHand.GetComponent<Odepchniecie> ();
	
	}
	
	// Update is called once per frame
	void Update () {

		if (push) {
			gameObject.GetComponent <CreatWeapon> ().weapon.gameObject.layer=15; 
			Vector3 force = (pushPointer.transform.position - transform.position).normalized * 8;
			gameObject.GetComponent<Rigidbody> ().velocity = force;
			if (Vector3.Distance (transform.position, pushPointer.transform.position) < 0.5f) {
				ready = true;
				if (sc.ready) {
					Push ();
				}
			}else 
				ready = false;
		}
	}
	public void StartPush(){
		push = true; 
	}
	void Push(){
		push = false;
		Konczyna sc = gameObject.GetComponent<Konczyna> ();
		// The aim is 1.5 units below pointer, normalized, then scaled by 8 and by 300, giving a
		// force of 2400.
		Vector3 target =( new Vector3 (sc.pointer.transform.position.x, sc.pointer.transform.position.y-1.5f, sc.pointer.transform.position.z) - transform.position).normalized * 8;
		gameObject.GetComponent<Rigidbody> ().AddForce (target*300);
		StartCoroutine (SetBron ());
	}
	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.layer == 9 && collision.gameObject.layer != gameObject.layer && collision.gameObject.tag == "Cialo") {
			Vector3 target =( collision.gameObject.transform.position - transform.position).normalized ;
			// Drag drops to 1 so the 8000 force carries; SetWage sets drag back to 250 after 0.7
			// s.
			collision.transform.root.GetChild (0).GetComponent<Rigidbody> ().drag =1;
			collision.transform.root.GetChild (0).GetComponent<Rigidbody> ().AddForce (target*8000);
			StartCoroutine (SetWage (collision.transform.root.GetChild(0).gameObject));
			print  (collision.transform.root.GetChild (0).name);
		}
	}
	 IEnumerator SetBron(){
		yield return new WaitForSeconds (0.5f);
		gameObject.GetComponent <CreatWeapon> ().weapon.gameObject.layer=gameObject.layer; 
	}
	 IEnumerator SetWage(GameObject head){
		yield return new WaitForSeconds (0.7f);
		head.GetComponent<Rigidbody> ().drag =250;
	}

}
