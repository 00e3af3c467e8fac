/*
 * Spawns the armor prefab picked by the stored "armor" index at this object, hinges it to this
 * object's rigidbody and gives it and its direct children this object's layer, so GetHit's layer
 * check treats it as this fighter's own part.
 */
using UnityEngine;

public class Armor : MonoBehaviour {
	public GameObject[] armor=new GameObject[1];
	void Start () {
		PlayerPrefs.SetInt ("armor",1);//test
		if (armor [PlayerPrefs.GetInt ("armor")] != null) {
			GameObject arm = Instantiate (armor [PlayerPrefs.GetInt ("armor")] , this.transform.position, this.transform.rotation) ;
		arm.transform.position  =arm.transform.GetChild (0).gameObject.transform.position ;
		arm.GetComponent<HingeJoint> ().connectedBody =gameObject.GetComponent<Rigidbody> ();
		arm.layer = gameObject.layer ;
			for (int i = 0; i < arm.transform.childCount  ; i++) { 
				arm.transform.GetChild (i).gameObject.layer = gameObject.layer ;
			}
		}
	}
}
