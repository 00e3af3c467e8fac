/*
 * Runs one thrown fist. It flies along its right axis and plays its animation. It removes itself
 * on its first collision or after 7 s. On a collision it leaves a destruktor effect in the fist's
 * material.
 */
using UnityEngine;
using System.Collections;

public class Piesc : MonoBehaviour {
	public float damage;
	public GameObject destruktor;
	private ParticleSystem part;
	void Start () {
		StartCoroutine (Zniszcz ());
		GetComponent<Animation> ().Play ("Piesc");
		 gameObject.GetComponent<Rigidbody> ().AddForce (transform.right * 1000);
	}
	void Update () {

	}
	public void SetPiesc(Material piesc, Material przedramie, int layer){ 
		transform.GetChild(1).GetComponent<Renderer> ().sharedMaterial = piesc;
		transform.GetChild(0).GetComponent<Renderer> ().sharedMaterial = przedramie;
		gameObject.layer = layer;
	}
	void OnCollisionEnter(Collision collision){
		GameObject obj=Instantiate (destruktor,transform.position,Quaternion.Euler(transform.eulerAngles.x,transform.eulerAngles.y+90,transform.eulerAngles.z));
		obj.GetComponent<Renderer> ().material = transform.GetChild (1).GetComponent<Renderer> ().sharedMaterial;
		Destroy(gameObject );
	}

	/// <summary>
	/// Force and defense take no part. The fixed damage is dealt once and then zeroed, so later
	/// hits from the same fist show and deal 0.
	/// </summary>
	public void Dealdamage (float force, float defense,GameObject enemy) {
		part=enemy.GetComponent<ParticleSystem>() ;
		part.Play ();

		enemy.SendMessage ("ShowDamage",damage);
		enemy.SendMessage ("GetDamage",damage);
		damage = 0;
	}

	IEnumerator Zniszcz(){
		yield return new WaitForSeconds (7);
		Destroy (this.gameObject);
	}
}
