/*
 * Applies a weapon hit. The collider that struck picks its ped multiplier, and damage is speed ×
 * ped − defense. Positive damage plays the enemy's particles and is sent as ShowDamage and
 * GetDamage. After a hit the weapon ignores further hits for 0.4 s.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
	[System.Serializable]
	public class Stats   {
		public Collider box;
		public float ped;
	}
	private float damage;
	private float timer;
	private bool block;
	private ParticleSystem part;
	public Stats[] statystyki=new Stats[2];
	void Start () {
	}

	void Update () {
		if (block) {
			timer += Time.deltaTime;
			if (timer > 0.4f) {		
				block = false;
				timer = 0;
			}
		}
	}
	public void Dealdamage (float force, float defense, GameObject enemy,Collider myBox) {
		if (block == true)	
			return;	
		block = true;
		for (int i = 0; i < statystyki.Length; i++) {
			if (statystyki [i].box == myBox) {
				// E.g. speed 10, ped 2 and defense 5 give 15.
				damage = force * statystyki [i].ped - defense;
				break;
			}
		}
		if (damage > 0) {
			part = enemy.GetComponent<ParticleSystem> ();
			part.Play ();

			enemy.SendMessage ("ShowDamage", damage);
			enemy.SendMessage ("GetDamage", damage);
			damage = 0;
		}
	}
}
