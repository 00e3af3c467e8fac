// The host's part: builds what the game's scene holds, plays a few seconds of it, and prints what happened.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Offsets are from the parent's world position and the layer is copied from the parent. With no
/// parent, the offset is the world position and the layer is 0.
/// </summary>
static class Program {
	static GameObject Make (string name, Transform parent, float x, float y, float z = 0) {
		GameObject g = new GameObject (name) { layer = parent == null ? 0 : parent.gameObject.layer };
		g.transform.parent = parent;
		g.transform.position = (parent == null ? Vector3.zero : parent.position) + new Vector3 (x, y, z);
		return g;
	}

	static GameObject Ui (string name, Transform parent) {
		GameObject g = new GameObject (name);
		// The RectTransform replaces the Transform that the constructor added, so the parent has
		// to be set on the new one, after adding it.
		g.AddComponent<RectTransform> ().parent = parent;
		g.AddComponent<Image> ();
		return g;
	}

	// Root, then Head (its first child), Body, and the hands and feet that hang from the body.
	static Dictionary<string, Konczyna> Fighter (float x, int layer, GameObject[] prefabs) {
		// Blue for the player's layer 8, red for any other layer; all six limbs' particle
		// renderers share this one material.
		Material skin = new Material { color = layer == 8 ? new Color (0, 0, 1) : Color.red };
		Transform root = Make (layer == 8 ? "Player" : "Bot", null, x, 1).transform;
		// This is set before any limb is made, because Make copies the parent's layer to each
		// child, so every limb of a fighter ends up on 8 or 9.
		root.gameObject.layer = layer;
		// The value is +1 for the player and -1 for the bot, so the aim and push pointers stand on
		// the side facing the other fighter (the player starts at x -100, the bot at -96).
		float ahead = layer == 8 ? 1 : -1;
		GameObject aim = Make ("Aim", root, ahead * 3, 1), pushAt = Make ("PushAt", root, ahead * 1.5f, 2);
		Dictionary<string, Konczyna> limbs = new Dictionary<string, Konczyna> ();
		// The order matters: Head must exist before Body, Body before the hands and feet that hang
		// from it, and RightHand before LeftHand, which links the two.
		foreach (string limb in new [] { "Head", "Body", "RightHand", "LeftHand", "RightFoot", "LeftFoot" }) {
			Transform parent = limb == "Head" ? root : limbs [limb == "Body" ? "Head" : "Body"].transform;
			float z = limb.StartsWith ("Right") ? -0.5f : limb.StartsWith ("Left") ? 0.5f : 0;
			// For the player's right hand, the root sits at (-100, 1, 0) and the head 2 up at y 3.
			// The body is 1 below at y 2, and the hand is at (-99.5, 1, -0.5).
			GameObject g = Make (limb, parent, limb.EndsWith ("Hand") ? ahead / 2 : 0, limb == "Head" ? 2 : -1, z);
			g.AddComponent<Rigidbody> ().drag = limb == "Head" ? 250 : 20;
			g.AddComponent<ParticleSystem> ();
			g.AddComponent<ParticleSystemRenderer> ().sharedMaterial = skin;
			// The head's parent is the root, which has no Rigidbody, so only the other five limbs
			// get a joint to their parent's body.
			if (limb != "Head")
				g.AddComponent<HingeJoint> ().connectedBody = parent.GetComponent<Rigidbody> ();
			g.AddComponent<GetHit> ().text = prefabs [0];
			Konczyna k = limbs [limb] = g.AddComponent<Konczyna> ();
			(k.rightHand, k.leftHand, k.foot, k.sposob) = (limb == "RightHand", limb == "LeftHand", limb.EndsWith ("Foot"), 1);
			k.pointer = aim;
			if (limb.EndsWith ("Hand")) {
				CreatWeapon creat = g.AddComponent<CreatWeapon> ();
				(creat.weapons, creat.bot) = (new [] { prefabs [1] }, layer != 8);
				g.AddComponent<Blok> ().pointer = aim;
				Odepchniecie push = g.AddComponent<Odepchniecie> ();
				push.pushPointer = pushAt;
				// Each hand's Odepchniecie gets the opposite hand as PrzeciwnyHand, set in one
				// step once the left hand exists.
				if (limb == "LeftHand")
					(push.PrzeciwnyHand, limbs ["RightHand"].GetComponent<Odepchniecie> ().PrzeciwnyHand) = (limbs ["RightHand"].gameObject, g);
			}
			if (limb == "Body") {
				g.tag = limbs ["Head"].gameObject.tag = "Cialo";
				g.AddComponent<Armor> ().armor = new [] { null, prefabs [2] };
			}
		}
		return limbs;
	}

	/// <summary>
	/// Holds every label already printed, so Play reports each one once even though it stays in the
	/// scene over many frames.
	/// </summary>
	static readonly HashSet<TextMesh> shown = new HashSet<TextMesh> ();

	static void Play (float seconds) {
		// Runs fixed steps of 0.02 s, the step that the stub's Rigidbody.AddForce assumes; 0.1 s
		// gives about five steps.
		for (int frame = 0; frame < seconds / 0.02f; frame++) {
			Engine.Step (0.02f);
			foreach (GameObject g in Engine.scene)
				if (g.GetComponent<TextMesh> () is TextMesh text && shown.Add (text))
					Console.WriteLine ($"Damage shown: {text.text}");
		}
	}

	static void Main () {
		// Elsewhere these are picked by index: 0 the damage label, 1 the sword, 2 the armour, 3
		// the debris, 4 the fist.
		GameObject[] prefabs = new [] { "DamageText", "Sword", "Armour", "Debris", "Piesc" }.Select (n => new GameObject (n)).ToArray ();
		GameObject sword = prefabs [1], debris = prefabs [3], fist = prefabs [4];
		Make ("Label", prefabs [0].transform, 0, 0).AddComponent<TextMesh> ();
		(sword.tag, fist.tag) = ("Bron", "BronSkill");
		sword.AddComponent<HingeJoint> ();
		prefabs [2].AddComponent<HingeJoint> ();
		Make ("Plate", prefabs [2].transform, 0, 0.2f);
		sword.AddComponent<Rigidbody> ();
		Collider blade = Make ("Blade", sword.transform, 1, 0).AddComponent<Collider> ();
		Collider hilt = Make ("Hilt", sword.transform, 0, 0).AddComponent<Collider> ();
		sword.AddComponent<Weapon> ().statystyki = new [] { new Weapon.Stats { box = blade, ped = 2 }, new Weapon.Stats { box = hilt, ped = 1 } };
		debris.AddComponent<ParticleSystem> ();
		debris.AddComponent<ParticleSystemRenderer> ();
		debris.AddComponent<WybuchPiesci> ();
		fist.AddComponent<Rigidbody> ();
		fist.AddComponent<Animation> ();
		Make ("Forearm", fist.transform, 0, 0).AddComponent<Renderer> ();
		Make ("Fist", fist.transform, 0.5f, 0).AddComponent<Renderer> ();
		(fist.AddComponent<Piesc> ().damage, fist.GetComponent<Piesc> ().destruktor) = (20, debris);
		// This comes after every child is attached, because Prefab takes out of the scene only
		// what each tree holds at that moment. From then on, only Instantiate copies step.
		Array.ForEach (prefabs, g => Engine.Prefab (g));

		Dictionary<string, Konczyna> player = Fighter (-100, 8, prefabs), bot = Fighter (-96, 9, prefabs);
		SpuerSpells spell = player ["RightHand"].gameObject.AddComponent<SpuerSpells> ();
		(spell.pointer, spell.piesc) = (player ["RightHand"].pointer, fist);
		Si si = bot ["Head"].transform.root.gameObject.AddComponent<Si> ();
		si.player = player ["Head"].transform.root;
		si.atakujaceKonczyny = new [] { "RightHand", "LeftHand", "RightFoot", "LeftFoot" }.Select (n => bot [n].gameObject).ToArray ();
		si.konczynyGracza = player.Values.Select (k => k.gameObject).ToArray ();
		GameObject pad = Ui ("Joystick", null);
		Ui ("Knob", pad.transform);
		VirtualJoystick joystick = pad.AddComponent<VirtualJoystick> ();
		joystick.procentEkranu = 0.1f;
		si.player.gameObject.AddComponent<PlayerMove> ().joystick = joystick;
		AttackButtoms button = null;
		foreach (string limb in new [] { "RightFoot", "RightHand" }) {
			GameObject g = Ui (limb + "Button", null);
			g.AddComponent<Animation> ();
			g.AddComponent<CanvasImageSize> ().procentEkranu = 0.08f;
			// The first pass makes the foot button with no foot of its own. The second makes the
			// hand button, which gets the foot button as Myfoot and hand set to true.
			GameObject foot = button?.gameObject;
			button = g.AddComponent<AttackButtoms> ();
			(button.myObject, button.hand, button.Myfoot) = (player [limb].gameObject, foot != null, foot);
			// Only the hand button starts shown; the foot button stays hidden until the hand
			// button gives way to it.
			g.SetActive (foot != null);
		}

		Play (0.1f);
		// The pad has no parent and sits at the origin, so a press at (15, 0) points straight to
		// +x, toward the bot.
		joystick.OnPointerDown (new PointerEventData (new Vector2 (15, 0)));
		Play (0.5f);
		joystick.OnPointerUp (null);
		player ["RightHand"].Throw ();
		button.MakeColldownForEvent ();
		Play (0.4f);
		player ["LeftHand"].GetComponent<Blok> ().StartBlock ();
		Play (0.4f);
		player ["LeftHand"].GetComponent<Blok> ().StopBlock ();
		player ["RightHand"].GetComponent<Odepchniecie> ().StartPush ();
		player ["LeftHand"].GetComponent<Odepchniecie> ().StartPush ();
		Play (0.6f);
		spell.StartSpell ();
		Play (0.6f);
		GameObject weapon = player ["RightHand"].GetComponent<CreatWeapon> ().weapon;
		weapon.GetComponent<Rigidbody> ().velocity = new Vector3 (12, 0, 0);
		Console.WriteLine ("The player's sword hits the bot's body at speed 12.");
		// Child 0 of the sword copy is the blade. Collision walks up to the sword, which holds the
		// Rigidbody, and takes it as the other object.
		bot ["Body"].gameObject.SendMessage ("OnCollisionEnter", new Collision (weapon.transform.GetChild (0).GetComponent<Collider> ()));
		Play (1);
		Console.WriteLine ($"The player stands at {si.player.position}, the bot at {si.transform.position}");
		// A destroyed limb compares equal to null, so it prints as lost.
		foreach (var (who, limbs) in new [] { ("player", player), ("bot", bot) })
			Console.WriteLine ($"{who}'s hp: " + string.Join (", ", limbs.Select (l => $"{l.Key} {(l.Value == null ? "lost" : l.Value.hp)}")));
	}
}
