/*
 * Plays the effect's particle system on spawn and destroys the object 3.5 s later.
 */
using UnityEngine;
using System.Collections;

public class WybuchPiesci : MonoBehaviour {
	void Start () {
		StartCoroutine (Destroy ());
	}
	IEnumerator Destroy(){
		gameObject.GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (3.5f);
		Destroy (this.gameObject);
	}
}
