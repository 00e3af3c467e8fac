/*
 * Models one limb of a fighter. It holds hp and defense and shrinks as it loses health. It throws
 * itself at pointer in one of several strikes. A limb sets stop once the body it hangs from is
 * gone or stopped, so a stop spreads outward along the hinge chain. Stopped limbs no longer
 * strike.
 */
using UnityEngine;
using System.Collections;

public class Konczyna : MonoBehaviour {
	public GameObject pointer;
	public bool rightHand, leftHand, foot;
	public int sposob;
	public float def;
	private HingeJoint hj;
	public bool stop;
	public bool superSkill;
	private float maxHp=100;
	public float hp=100;
	private Vector3 skala;
	private Konczyna sc;
	void Start () {
		if (name != "Head") {
			hj = gameObject.GetComponent<HingeJoint> ();
			sc = hj.connectedBody.GetComponent<Konczyna> ();
		}
		// maxHp takes the inspector's hp, so the scale ratio starts at 1.
		maxHp=hp;
		skala=gameObject.transform.localScale ;
	}
	void Update () {
		if (name != "Head") {
			if (hj.connectedBody == null || sc.stop) {
				stop = true;
			}
		}
		if(hp<=0){
			// Destroying Body also destroys the body it hangs from.
			if (name == "Body")
				Destroy (hj.connectedBody.gameObject);
			Destroy (gameObject);
		}

		// Scale blends toward 0.5 as hp falls: at half hp a scale of 1 becomes 1 × 0.5 + 0.25 =
		// 0.75.
		if(gameObject.tag=="Cialo")
		gameObject.transform.localScale=new Vector3(skala.x*(hp/maxHp)+(1-(hp/maxHp))/2,skala.y*(hp/maxHp)+(1-(hp/maxHp))/2,skala.z*(hp/maxHp)+(1-(hp/maxHp))/2) ;
	}
	public void GetDamage(float dmg){
		hp -= dmg;	
	}
	public void Throw () {
		if (!stop) {
			Konczyna parent= hj.connectedBody.gameObject.GetComponent<Konczyna>();
			if (parent.stop)
				stop = true;


			Vector3 direction = pointer.transform.position - gameObject.transform.position;
			if (!foot) {

				// sposob picks the strike. Case 1 pushes straight at pointer. Case 2 swings a hand
				// sideways, then toward pointer after 0.5 s. Case 3 pushes the body two joints up,
				// then pushes this limb after 0.7 s.
				switch (sposob) { 
				case 1:
					gameObject.GetComponent<Rigidbody> ().AddForce (direction * 1000);	
					break;
				case 2:
					if (rightHand) {
						gameObject.GetComponent<Rigidbody> ().AddForce (-Vector3.forward * 1000);
						StartCoroutine ("Sierpowy",  0.5f);
					} else if (leftHand) {
						gameObject.GetComponent<Rigidbody> ().AddForce (Vector3.forward * 1000);
						StartCoroutine ("Sierpowy",  0.5f);
					}
					break;
				case 3 :
					hj.connectedBody.gameObject.GetComponent<HingeJoint>().connectedBody.gameObject.GetComponent<Rigidbody>().AddForce (new Vector3(direction.x-7,direction.y,direction.z) * 1000);
					StartCoroutine ("Dzignij", 0.7f);
					break;
				}
			}
			else if(foot){
				gameObject.GetComponent<Rigidbody> ().AddForce (direction * 1000);
			}
		}
	} 
		IEnumerator Dzignij(float wait) {
			yield return new WaitForSeconds (wait);
			Vector3 direction = pointer.transform.position - gameObject.transform.position;
			gameObject.GetComponent<Rigidbody> ().AddForce (new Vector3( direction.x,direction.y-4,direction.z) * 1000);
		}
		IEnumerator Sierpowy(float wait) {
			yield return new WaitForSeconds (wait);
			Vector3 direction = pointer.transform.position - gameObject.transform.position;
			gameObject.GetComponent<Rigidbody> ().AddForce (direction * 1000);
		}
	}
