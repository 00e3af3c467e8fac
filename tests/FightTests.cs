/*
 * Fight tests build small scenes from the Scene helpers, step the engine with Run and then check
 * weapons, armour, hits, the skill fist, limb loss and throws by the positions, velocities, hp and
 * spawned objects that follow. Sword, Hand and Target assemble the pieces most tests share. Hit
 * fakes a collision by setting the weapon's speed and sending OnCollisionEnter straight to the
 * limb. Every test steps 0.02 s once before its first hit, throw or read.
 */
using UnityEngine;
using Xunit;

public class FightTests : Scene {
	/// <summary>
	/// Blade and hilt are the only listed hit boxes, with ped 2 and 1; the guard is child 2 and has
	/// no stats, so Hit with box 2 strikes with an unlisted collider.
	/// </summary>
	static GameObject Sword () {
		GameObject sword = new GameObject ("Sword") { tag = "Bron" };
		sword.AddComponent<Rigidbody> ();
		sword.AddComponent<HingeJoint> ();
		Weapon.Stats blade = new Weapon.Stats { box = Child (sword, "Blade").AddComponent<Collider> (), ped = 2 };
		Weapon.Stats hilt = new Weapon.Stats { box = Child (sword, "Hilt").AddComponent<Collider> (), ped = 1 };
		sword.AddComponent<Weapon> ().statystyki = new [] { blade, hilt };
		Child (sword, "Guard").AddComponent<Collider> ();
		return Engine.Prefab (sword);
	}
	static GameObject Hand (int layer, bool bot = false) {
		GameObject hand = At ("Hand", 0);
		hand.layer = layer;
		hand.AddComponent<Rigidbody> ();
		CreatWeapon creat = hand.AddComponent<CreatWeapon> ();
		(creat.weapons, creat.bot) = (new [] { Sword () }, bot);
		return hand;
	}
	// A limb of the bot's, on layer 9, that shows its damage in red.
	static Konczyna Target (float def) {
		GameObject text = new GameObject ("DamageText");
		Child (text, "Label").AddComponent<TextMesh> ();
		GameObject limb = Limb ("Head", layer: 9);
		limb.AddComponent<ParticleSystem> ();
		limb.AddComponent<ParticleSystemRenderer> ().sharedMaterial = new Material { color = Color.red };
		limb.AddComponent<GetHit> ().text = Engine.Prefab (text);
		limb.GetComponent<Konczyna> ().def = def;
		return limb.GetComponent<Konczyna> ();
	}
	static void Hit (Konczyna limb, GameObject weapon, float speed, int box = 0) {
		weapon.GetComponent<Rigidbody> ().velocity = new Vector3 (speed, 0, 0);
		// box picks the weapon's child by index in the order Sword adds them: 0 blade, 1 hilt, 2
		// guard.
		limb.gameObject.SendMessage ("OnCollisionEnter", new Collision (weapon.transform.GetChild (box).GetComponent<Collider> ()));
	}
	[Fact]
	public void ArmourFromTheSavedSlotIsHingedToTheLimbOnItsLayer () {
		GameObject armour = new GameObject ("Armour");
		armour.AddComponent<HingeJoint> ();
		Child (armour, "Plate", 1);
		GameObject limb = Limb ("Head", layer: 9);
		// Only slot 1 is filled here and only slot 0 on the layer-8 limb below, so the single copy
		// found must come from this limb.
		limb.AddComponent<Armor> ().armor = new [] { null, Engine.Prefab (armour) };
		Limb ("Head").AddComponent<Armor> ().armor = new [] { armour, null };
		Run (0.02f);
		GameObject copy = Assert.Single (Engine.scene, g => g.name == "Armour");
		Near (new Vector3 (0, 1, 0), copy.transform.position);
		Assert.Same (limb.GetComponent<Rigidbody> (), copy.GetComponent<HingeJoint> ().connectedBody);
		Assert.Equal (9, copy.layer);
		// The layer is expected on the plate child too, not just on the copy's root.
		Assert.Equal (9, copy.transform.GetChild (0).gameObject.layer);
	}

	[Fact]
	public void WeaponIsHingedToTheHandAndTurnedForPlayerOrBot () {
		GameObject hand = Hand (8), botHand = Hand (9, true);
		hand.transform.rotation = botHand.transform.rotation = Quaternion.Euler (20, 40, 30);
		Run (0.02f);
		GameObject weapon = hand.GetComponent<CreatWeapon> ().weapon, botWeapon = botHand.GetComponent<CreatWeapon> ().weapon;
		Vector3 v = new Vector3 (1, 2, 3);
		// Rotations are compared by where they send the vector (1, 2, 3), which gives the same
		// result for two quaternions of one rotation; the player's weapon is expected 90 degrees
		// less about z, the bot's 180 more about x and 90 more about z.
		Near (Quaternion.Euler (20, 40, -60) * v, weapon.transform.rotation * v);
		Near (Quaternion.Euler (200, 40, 120) * v, botWeapon.transform.rotation * v);
		Assert.Same (hand.GetComponent<Rigidbody> (), weapon.GetComponent<HingeJoint> ().connectedBody);
		// Child 1 is the hilt, so the hand's layer 8 is expected on the weapon's children as well.
		Assert.Equal (8, weapon.transform.GetChild (1).gameObject.layer);
		Assert.Equal (9, botWeapon.layer);
	}

	[Fact]
	public void WeaponHitTakesSpeedTimesPedLessDefAndShowsItUnlessBlockedOwnSlowUnlistedOrWeaker () {
		GameObject hand = Hand (8);
		Konczyna limb = Target (5);
		Run (0.02f);
		GameObject weapon = hand.GetComponent<CreatWeapon> ().weapon;
		// Blade at speed 10: 10 × 2 − 5 = 15 off 100 hp, leaving 85; the second call right after
		// is expected to do nothing.
		Hit (limb, weapon, 10);
		Hit (limb, weapon, 10);
		Assert.Equal (85, limb.hp);
		Assert.True (limb.GetComponent<ParticleSystem> ().isPlaying);
		TextMesh text = Find ("DamageText").GetComponentInChildren<TextMesh> ();
		// The label shows the damage as a negative number and takes the red of the limb's particle
		// material.
		Assert.Equal ("-15", text.text);
		Assert.Equal (Color.red, text.color);
		Run (0.36f);
		// 0.36 s after the first hit, this full blade hit is still expected to be blocked.
		Hit (limb, weapon, 10);
		Run (0.1f);
		// Each following hit should fail for one reason: 4.9 is too slow, layer 9 is the limb's
		// own layer, box 2 is the unlisted guard, and def 25 is more than 10 × 2 = 20.
		Hit (limb, weapon, 4.9f);
		weapon.layer = 9;
		Hit (limb, weapon, 10);
		weapon.layer = 8;
		Hit (limb, weapon, 10, 2);
		Run (0.46f);
		limb.def = 25;
		Hit (limb, weapon, 10);
		Assert.Equal (85, limb.hp);
		Run (0.46f);
		limb.def = 5;
		// The hilt gives 10 × 1 − 5 = 5, so hp falls from 85 to 80 and a second damage text
		// appears.
		Hit (limb, weapon, 10, 1);
		Assert.Equal (80, limb.hp);
		Assert.Equal (2, Engine.scene.FindAll (g => g.name == "DamageText").Count);
		// 0.3 s later one of the two texts is expected to be gone.
		Run (0.3f);
		Assert.Single (Engine.scene, g => g.name == "DamageText");
	}

	[Fact]
	public void SkillFistFliesAlongItsRightHitsOnceAndLeavesDebrisThatPlaysForThreeAndAHalfSeconds () {
		Konczyna limb = Target (0);
		Material skin = new Material (), forearm = new Material ();
		// Turned 90 degrees about z, the fist's right points up, which is why the expected
		// velocity is (0, 20, 0).
		GameObject fist = UnityEngine.Object.Instantiate (Fist (), Vector3.zero, Quaternion.Euler (0, 0, 90));
		// The copy never gets SetPiesc and is checked only for being removed on its own.
		GameObject astray = UnityEngine.Object.Instantiate (fist, Vector3.zero, Quaternion.identity);
		fist.GetComponent<Piesc> ().SetPiesc (skin, forearm, 10);
		Run (0.02f);
		Moving (new Vector3 (0, 20, 0), fist.transform);
		// Three collisions, two on the limb and one on the fist, apply the 30 damage only once: hp
		// goes from 100 to 70.
		limb.gameObject.SendMessage ("OnCollisionEnter", new Collision (fist.GetComponent<Collider> ()));
		limb.gameObject.SendMessage ("OnCollisionEnter", new Collision (fist.GetComponent<Collider> ()));
		fist.SendMessage ("OnCollisionEnter", new Collision (limb.GetComponent<Collider> ()));
		Assert.Equal (70, limb.hp);
		Run (0.02f);
		Assert.True (fist == null);
		GameObject debris = Find ("Debris");
		Assert.Same (skin, debris.GetComponent<Renderer> ().sharedMaterial);
		Run (0.02f);
		Assert.True (debris.GetComponent<ParticleSystem> ().isPlaying);
		// Debris is expected to last past 3.4 s and be gone 0.2 s later.
		Run (3.4f);
		Assert.False (debris == null);
		Run (0.2f);
		Assert.True (debris == null);
		Run (3.3f);
		Assert.False (astray == null);
		Run (0.2f);
		Assert.True (astray == null);
	}

	[Fact]
	public void LimbsLoseHpAndAtZeroAreLostWithTheLimbsHangingFromThemStopping () {
		// Each limb hangs from the one before it: head, body, arm, hand, finger.
		GameObject head = Limb ("Head"), body = Limb ("Body", head), arm = Limb ("Arm", body), hand = Limb ("Hand", arm), finger = Limb ("Finger", hand);
		body.tag = "Cialo";
		body.transform.localScale = new Vector3 (2, 2, 2);
		Run (0.02f);
		body.SendMessage ("GetDamage", 50f);
		arm.SendMessage ("GetDamage", 100f);
		Run (0.02f);
		Assert.Equal (50, body.GetComponent<Konczyna> ().hp);
		// This is the expected scale of the tagged body, first scaled 2, after it has lost half
		// its hp.
		Near (new Vector3 (1.25f, 1.25f, 1.25f), body.transform.localScale);
		Assert.True (arm == null);
		Run (0.02f);
		// Only the limbs that hung from the lost arm are stopped; head, above it, is not.
		Assert.True (hand.GetComponent<Konczyna> ().stop);
		Assert.True (finger.GetComponent<Konczyna> ().stop);
		Assert.False (head.GetComponent<Konczyna> ().stop);
		// The body's second 50 brings it to 0, and the test expects head, the limb it hangs from,
		// to go with it.
		body.SendMessage ("GetDamage", 50f);
		Run (0.02f);
		Assert.True (head == null);
	}

	[Fact]
	public void ThrowPushesSwingsThrustsKicksAndSkipsStoppedLimbs () {
		GameObject head = Limb ("Head"), arm = Limb ("Arm", head);
		Konczyna right = Limb ("Right", arm).GetComponent<Konczyna> (), left = Limb ("Left", arm).GetComponent<Konczyna> ();
		Konczyna spear = Limb ("Spear", arm).GetComponent<Konczyna> (), foot = Limb ("Foot", arm).GetComponent<Konczyna> ();
		Konczyna stopped = Limb ("Stopped", arm).GetComponent<Konczyna> (), straight = Limb ("Straight", arm).GetComponent<Konczyna> ();
		(right.sposob, right.rightHand, left.sposob, left.leftHand, spear.sposob) = (2, true, 2, true, 3);
		(foot.foot, stopped.sposob, stopped.stop, straight.sposob) = (true, 1, true, 1);
		Run (0.02f);
		foreach (Konczyna limb in new [] { right, left, spear, foot, stopped, straight })
			limb.Throw ();
		// Right and left are expected to swing opposite ways along z, the root head to recoil
		// along −x at 120, straight and foot to push along +x at 20, and the stopped limb to stay
		// still.
		Moving (new Vector3 (0, 0, -20), right);
		Moving (new Vector3 (0, 0, 20), left);
		Moving (new Vector3 (-120, 0, 0), head.transform);
		Moving (new Vector3 (20, 0, 0), straight);
		Moving (new Vector3 (20, 0, 0), foot);
		Moving (Vector3.zero, stopped);
		// Zeroing the right limb shows that it stays still for 0.4 s and only then gets pushed
		// along +x.
		right.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		Run (0.4f);
		Moving (Vector3.zero, right);
		Run (0.2f);
		Moving (new Vector3 (20, 0, 0), right);
		// The spear is still 0.6 s after the throw and moves forward and down 0.2 s later.
		Moving (Vector3.zero, spear);
		Run (0.2f);
		Moving (new Vector3 (20, -80, 0), spear);
	}
}
