/*
 * Runs the bot. It wanders toward random points between the player and x = −94. Every 0.3 to 0.7 s
 * it strikes, while the player is within 5 units and any player limb remains. It picks one of its
 * limbs and a player limb at random and pushes its limb's rigidbody at that target. The push is
 * skipped if the picked limb is stopped.
 */
using UnityEngine;

public class Si : MonoBehaviour {
	public Transform player;
	public GameObject[] atakujaceKonczyny=new GameObject[4];
	public GameObject[] konczynyGracza=new GameObject[12];
	private Vector3 targetPosition;
	private GameObject atakujacaKonczyna;
	private GameObject targetDoAtaku;
	private float timer;
	public float moveSpeed=5;
	private float licznik=1;
	private bool SuperCios;
	void Start () {
		FindTargetPosition ();
	}
	void Update () {
		transform.position+=(targetPosition-transform.position).normalized * moveSpeed * Time.deltaTime;
		// A new point is drawn on arrival unless SuperCios is set.
		if (Vector3.Distance (targetPosition, transform.position) < 0.5f)	{
			if (!SuperCios) {
				FindTargetPosition ();
			}
		}
		timer += Time.deltaTime;
		if ((timer >= licznik) && Vector3.Distance (player.position, transform.position) < 5 && System.Array.Exists (konczynyGracza, k => k != null)) {		
			 NormalAttack();	
			licznik = Random.Range (0.3f, 0.7f);
			timer=0;
		}
	}
	void FindTargetPosition(){
		// x lies between one unit past the player and −94; z spans the arena's −4.5 to 4.5 width.
		targetPosition=new Vector3 (Random.Range(player.position.x+1 ,-94),gameObject.transform.position.y,Random.Range(-4.5f , 4.5f) );
	}

	void WylosujKonczyne(){
		// Integers 0 to 9: 0–3 pick limb 0 and 4–7 pick limb 1 (40% each); 8 picks limb 2 and 9
		// picks limb 3 (10% each).
		int wylosowanyNumer = Random.Range (0, 10);
		if (wylosowanyNumer <= 3) {
			atakujacaKonczyna = atakujaceKonczyny [0];
		}
	   if((wylosowanyNumer >= 4) && (wylosowanyNumer <= 7))	{
			atakujacaKonczyna = atakujaceKonczyny [1];
		} 
	   if(wylosowanyNumer==8){
			atakujacaKonczyna =atakujaceKonczyny [2]	;
		}
		if(wylosowanyNumer==9){
			atakujacaKonczyna =atakujaceKonczyny [3]	;
		}
	}
	void WylosujTargetDoAtaku(){
		if ((atakujacaKonczyna == atakujaceKonczyny [0] || atakujacaKonczyna == atakujaceKonczyny [1]) && System.Array.FindIndex (konczynyGracza, 4, k => k != null) >= 0) {
			do{
				// Limbs 0 and 1 target indexes 4 and up while one is left; the loop repeats until a
				// live limb is drawn.
				int wylosowanyNumer = Random.Range (4, konczynyGracza.Length);
				targetDoAtaku =konczynyGracza[wylosowanyNumer] ;
			}while (targetDoAtaku == null);
		}
		 else {
			do{
				int wylosowanyNumer = Random.Range (0, konczynyGracza.Length);
				targetDoAtaku =konczynyGracza[wylosowanyNumer] ;
			}	while (targetDoAtaku == null);
		}
	}
	void NormalAttack(){
		WylosujKonczyne ();
	WylosujTargetDoAtaku();
		Vector3 direction = targetDoAtaku.transform.position -atakujacaKonczyna.transform.position ;
		Konczyna konczyna = atakujacaKonczyna.GetComponent<Konczyna>();
		if (!konczyna.stop) {
			atakujacaKonczyna.GetComponent<Rigidbody> ().AddForce (direction * 1000);
		}
	}
}
