/*
 * After StartSpell the limb is driven toward pointer at 8 units per second. Within 2 units it
 * spawns 20 fists once, at random points 10 to 30 units along negative x, and then turns the spell
 * off. Each fist is on layer 10 and uses this limb's material and the material of its
 * grandparent's first child.
 */
using UnityEngine;

public class SpuerSpells : MonoBehaviour {
	public GameObject pointer;
	public GameObject piesc;
	public bool superSkill;
	private Piesc sc;
	private bool tylkoRaz;
	void Start () {
	
	}
	void Update () {
		if (superSkill) {
			Vector3 force = (pointer.transform.position - transform.position).normalized * 8;
			gameObject.GetComponent<Rigidbody> ().velocity = force;
			if ((Vector3.Distance (transform.position, pointer.transform.position) < 2) && !tylkoRaz ) {		
				SuperSkillPiesci (20);
				tylkoRaz=true ;
			}
		}
		else
			tylkoRaz = false;
	}
	void SuperSkillPiesci(int licznik){
		for (int i = 0; i < licznik; i++) {
			GameObject pie =Instantiate(piesc,new Vector3(transform.position.x+Random.Range(-30f,-10f),transform.position.y+Random.Range(-4f,1f),transform.position.z+Random.Range(-1f,1f)),Quaternion.Euler(0,0,0)) ;
			sc = pie.GetComponent<Piesc> ();
			sc.SetPiesc (gameObject.GetComponent<Renderer> ().sharedMaterial, transform.parent.parent.GetChild (0).GetComponent<Renderer> ().sharedMaterial,10);
		}
		superSkill=false;
	}
	public void StartSpell(){
				superSkill = true;
	}
}
