/*
 * Spawns the weapon prefab picked by the stored "weapon" index at this object and hinges it to
 * this rigidbody. It copies this object's layer onto the weapon and its direct children and keeps
 * the weapon in the weapon field, which Odepchniecie reads.
 */
using UnityEngine;

public class CreatWeapon : MonoBehaviour {
	public bool bot;
	public GameObject weapon;
	public GameObject[] weapons=new GameObject[1];

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("weapon",0);
		if (weapons [PlayerPrefs.GetInt ("weapon")] != null) {
			if (!bot) {
				// The player's weapon is turned −90° about z; the bot's weapon is flipped 180°
				// about x and turned +90° about z, so it faces the other way.
				GameObject weap = Instantiate (weapons [PlayerPrefs.GetInt ("weapon")], this.transform.position, Quaternion.Euler (transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z - 90));
				weap.GetComponent<HingeJoint> ().connectedBody = gameObject.GetComponent<Rigidbody> ();
				weap.layer = gameObject.layer;
				weapon = weap;
				for (int i = 0; i < weap.transform.childCount; i++) {
					weap.transform.GetChild (i).gameObject.layer = gameObject.layer;
				}
			} 
			else {
				GameObject weap2 = Instantiate (weapons [PlayerPrefs.GetInt ("weapon")], this.transform.position, Quaternion.Euler (transform.eulerAngles.x + 180, transform.eulerAngles.y, transform.eulerAngles.z + 90)); 
				weap2.GetComponent<HingeJoint> ().connectedBody = gameObject.GetComponent<Rigidbody> ();
				weap2.layer = gameObject.layer;
				weapon = weap2;
				for (int i = 0; i < weap2.transform.childCount; i++) {
					weap2.transform.GetChild (i).gameObject.layer = gameObject.layer;
				}
			}
		}
	}
}
