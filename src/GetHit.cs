/*
 * Turns weapon and fist collisions on a limb into damage. A hit from another layer at 5 or more
 * units per second is passed, together with this limb's def, to the attacker's Weapon or Piesc.
 * That script then calls back ShowDamage and GetDamage. ShowDamage spawns a floating number tinted
 * like this limb's particles and removes it after 1.6 s.
 */
using UnityEngine;
using UnityEngine.UI;
public class GetHit : MonoBehaviour {
	public ParticleSystem particle;
	public GameObject text ;
	void Start () {
		particle = GetComponent<ParticleSystem> ();
	}
	void Update () {
	
	}
	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag == "Bron" || collision.gameObject.tag == "BronSkill") {
			if (collision.gameObject.layer != this.gameObject.layer) {
				float velocity = collision.gameObject.GetComponent<Rigidbody> ().velocity.magnitude;
			// Contacts slower than 5 units per second deal nothing.
			if (velocity < 5)
				return;
				Konczyna Konc = gameObject.GetComponent<Konczyna> ();
				float defense=Konc.def;
				if (collision.gameObject.tag == "Bron") {	
					Weapon weapon = collision.gameObject.GetComponent<Weapon> ();
					weapon.Dealdamage (velocity, defense, gameObject, collision.collider);
				} else if (collision.gameObject.tag == "BronSkill") {	
					Piesc piesc = collision.gameObject.GetComponent<Piesc> ();
					piesc.Dealdamage (velocity, defense, gameObject);
				} 
			}
		}
	}
	public void ShowDamage(float dmg){
		GameObject obj=Instantiate (text ,transform.position,Quaternion.Euler(0,0,0));
		obj.GetComponentInChildren <TextMesh > ().color =particle.gameObject.GetComponent<ParticleSystemRenderer>().material.color ;
		// The shown value is rounded, e.g. 12.6 shows as -13.
		obj.GetComponentInChildren <TextMesh > ().text ="-"+Mathf.Round(dmg).ToString ();
		Destroy (obj, 1.6f);
	}
}
