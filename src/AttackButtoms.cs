/*
 * Drives an on-screen attack button tied to a limb. A press can lock the button for half a second.
 * Once the limb's Konczyna reports stop or the limb is gone, a hand button fades out and reveals
 * Myfoot, while any other button turns grey and stops taking clicks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class AttackButtoms : MonoBehaviour {
	public GameObject myObject;
	public GameObject Myfoot;
	public Animation anim ;
	public bool hand;
	private float timer;
	private Konczyna sc;
	void Start () {
		sc=myObject.GetComponent<Konczyna> ();
	}
	void Update () {
		if (sc.stop || myObject == null) {
			if(hand){
				StartCoroutine (Delete ());
			}
			else{
			GetComponent<Image> ().color = Color.grey;
			GetComponent<Image> ().raycastTarget = false ;
			}
		}
	}
	public void MakeColldownForEvent(){
		StartCoroutine (MakeColldown());
	}
	public IEnumerator  MakeColldown(){
		GetComponent<Image> ().raycastTarget = false ;
		anim=GetComponent<Animation> ();
		anim.Play ("BlokowanieKlawiszuAtaku");
		yield return new  WaitForSeconds (0.5f);
		Back ();
	}
	void Back(){
		GetComponent<Image> ().raycastTarget = true ;
	}
	IEnumerator Delete(){
		GetComponent<Image> ().raycastTarget = false ;
		anim=GetComponent<Animation> ();
		Myfoot.SetActive (true);
		anim.Play ("ZnikanieKlawiszaAtaku");
		// The button is deactivated only after the one-second fade has played.
		yield return new  WaitForSeconds (1);
		this.gameObject.SetActive (false);
	}
}
