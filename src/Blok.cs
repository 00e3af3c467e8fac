/*
 * While block is set, each frame sets the rigidbody's velocity to 8 units per second toward
 * pointer; StartBlock and StopBlock switch it on and off.
 */
using UnityEngine;

public class Blok : MonoBehaviour {
	public bool block;
	public GameObject pointer;
	void Update () {
		if (block) {
			Vector3 force = (pointer.transform.position - transform.position).normalized * 8;
			gameObject.GetComponent<Rigidbody> ().velocity = force;
		}
	}
	public void StartBlock(){
		block = true; 
	}
	public void StopBlock(){
		block = false; 
	}
}
