// The host's part, as the game's scene and the engine would do it: builds the fighters and the controls,
// runs the frame loop for four seconds while pressing the controls, and prints what happened.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LorvoNia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program {
	static GameObject Make (string name, Transform parent, float x, float y, float z = 0) {
		GameObject g = new GameObject (name);
		g.transform.parent = parent;
		g.transform.position = (parent == null ? Vector3.zero : parent.position) + new Vector3 (x, y, z);
		if (parent != null)
			g.layer = parent.gameObject.layer;
		return g;
	}

	static GameObject Ui (string name, float x, float y) {
		GameObject g = new GameObject (name);
		g.AddComponent<RectTransform> ().position = new Vector3 (x, y);
		g.AddComponent<Image> ();
		return g;
	}

	// Root, then Head (its first child), Body, and the hands and feet that hang from the body.
	static Dictionary<string, Konczyna> Fighter (string name, float x, int layer, Color color, GameObject[] prefabs) {
		Material skin = new Material { color = color };
		GameObject root = Make (name, null, x, 1);
		root.layer = layer;
		Dictionary<string, Konczyna> limbs = new Dictionary<string, Konczyna> ();
		foreach (string limb in new [] { "Head", "Body", "RightHand", "LeftHand", "RightFoot", "LeftFoot" }) {
			Transform parent = limb == "Head" ? root.transform : limb == "Body" ? limbs ["Head"].transform : limbs ["Body"].transform;
			float z = limb.StartsWith ("Right") ? -0.5f : limb.StartsWith ("Left") ? 0.5f : 0;
			GameObject g = Make (limb, parent, limb.EndsWith ("Hand") ? 0.5f * (layer == 8 ? 1 : -1) : 0, limb == "Head" ? 2 : -1, z);
			g.AddComponent<Rigidbody> ().drag = limb == "Head" ? 250 : 20;
			g.AddComponent<Collider> ();
			g.AddComponent<ParticleSystem> ();
			g.AddComponent<ParticleSystemRenderer> ().sharedMaterial = skin;
			if (limb != "Head")
				g.AddComponent<HingeJoint> ().connectedBody = parent.GetComponent<Rigidbody> ();
			g.AddComponent<GetHit> ().text = prefabs [0];
			Konczyna k = limbs [limb] = g.AddComponent<Konczyna> ();
			(k.rightHand, k.leftHand, k.foot, k.sposob) = (limb == "RightHand", limb == "LeftHand", limb.EndsWith ("Foot"), 1);
			k.pointer = Make (limb + "Pointer", root.transform, layer == 8 ? 3 : -3, 1, z);
			if (limb.EndsWith ("Hand")) {
				CreatWeapon creat = g.AddComponent<CreatWeapon> ();
				(creat.weapons, creat.bot) = (new [] { prefabs [1] }, layer != 8);
				g.AddComponent<Blok> ().pointer = k.pointer;
				g.AddComponent<Odepchniecie> ().pushPointer = Make (limb + "Push", root.transform, layer == 8 ? 1.5f : -1.5f, 2, z);
			}
			if (limb == "Body") {
				g.tag = limbs ["Head"].gameObject.tag = "Cialo";
				g.AddComponent<Armor> ().armor = new [] { null, prefabs [2] };
			}
		}
		limbs ["RightHand"].GetComponent<Odepchniecie> ().PrzeciwnyHand = limbs ["LeftHand"].gameObject;
		limbs ["LeftHand"].GetComponent<Odepchniecie> ().PrzeciwnyHand = limbs ["RightHand"].gameObject;
		return limbs;
	}

	static void Main () {
		UnityEngine.Random.InitState (7);
		GameObject text = new GameObject ("DamageText"), sword = new GameObject ("Sword"), armour = new GameObject ("Armour");
		GameObject debris = new GameObject ("Debris"), fist = new GameObject ("Piesc");
		Make ("Label", text.transform, 0, 0).AddComponent<TextMesh> ();
		(sword.tag, fist.tag) = ("Bron", "BronSkill");
		foreach (GameObject g in new [] { sword, armour })
			g.AddComponent<HingeJoint> ();
		foreach (GameObject g in new [] { sword, fist })
			g.AddComponent<Rigidbody> ();
		Collider blade = Make ("Blade", sword.transform, 1, 0).AddComponent<Collider> ();
		Collider hilt = Make ("Hilt", sword.transform, 0, 0).AddComponent<Collider> ();
		sword.AddComponent<Weapon> ().statystyki = new [] { new Weapon.Stats { box = blade, ped = 2 }, new Weapon.Stats { box = hilt, ped = 1 } };
		Make ("Plate", armour.transform, 0, 0.2f);
		debris.AddComponent<ParticleSystem> ();
		debris.AddComponent<ParticleSystemRenderer> ();
		debris.AddComponent<WybuchPiesci> ();
		fist.AddComponent<Animation> ();
		Make ("Forearm", fist.transform, 0, 0).AddComponent<Renderer> ();
		Make ("Fist", fist.transform, 0.5f, 0).AddComponent<Renderer> ();
		Piesc piesc = fist.AddComponent<Piesc> ();
		(piesc.damage, piesc.destruktor) = (20, debris);
		GameObject[] prefabs = { text, sword, armour, debris, fist };
		Array.ForEach (prefabs, g => Engine.Prefab (g));

		Dictionary<string, Konczyna> player = Fighter ("Player", -100, 8, new Color (0, 0, 1), prefabs);
		Dictionary<string, Konczyna> bot = Fighter ("Bot", -96, 9, Color.red, prefabs);
		SpuerSpells spell = player ["RightHand"].gameObject.AddComponent<SpuerSpells> ();
		(spell.pointer, spell.piesc) = (player ["RightHand"].pointer, fist);
		Si si = bot ["Head"].transform.root.gameObject.AddComponent<Si> ();
		si.player = player ["Head"].transform.root;
		si.atakujaceKonczyny = new [] { "RightHand", "LeftHand", "RightFoot", "LeftFoot" }.Select (n => bot [n].gameObject).ToArray ();
		si.konczynyGracza = player.Values.Select (k => k.gameObject).ToArray ();
		GameObject pad = Ui ("Joystick", 150, 150);
		Ui ("Knob", 150, 150).transform.parent = pad.transform;
		VirtualJoystick joystick = pad.AddComponent<VirtualJoystick> ();
		joystick.procentEkranu = 0.1f;
		si.player.gameObject.AddComponent<PlayerMove> ().joystick = joystick;
		AttackButtoms button = null;
		foreach (string limb in new [] { "RightFoot", "RightHand" }) {
			GameObject g = Ui (limb + "Button", 900, 150);
			g.AddComponent<Animation> ();
			g.AddComponent<CanvasImageSize> ().procentEkranu = 0.08f;
			GameObject foot = button?.gameObject;
			button = g.AddComponent<AttackButtoms> ();
			(button.myObject, button.hand, button.Myfoot) = (player [limb].gameObject, foot != null, foot);
			g.SetActive (foot != null);
		}
		GameObject label = new GameObject ("Label");
		label.AddComponent<Text> ();
		label.AddComponent<FontScaler> ().procentWysokosci = 20;
		ELMEVEX_CameraMovement path = Make ("Camera", null, -98, 5, -12).AddComponent<ELMEVEX_CameraMovement> ();
		path.gameObject.AddComponent<Camera> ();
		typeof (ELMEVEX_CameraMovement).GetField ("targePosition", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (path, new Vector3 (-98, 5, -8));
		typeof (ELMEVEX_CameraMovement).GetField ("duration", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (path, 3f);

		HashSet<TextMesh> shown = new HashSet<TextMesh> ();
		for (int frame = 0; frame < 200; frame++) {
			string at = $"{frame * 0.02f:F2}s";
			if (frame == 5)
				joystick.OnPointerDown (new PointerEventData (new Vector2 (165, 150)));
			if (frame == 30) {
				joystick.OnPointerUp (null);
				Console.WriteLine ($"{at} joystick let go; the player stands at {si.player.position}");
			}
			if (frame == 40) {
				player ["RightHand"].Throw ();
				button.MakeColldownForEvent ();
				Console.WriteLine ($"{at} attack button tapped; it takes taps: {button.GetComponent<Image> ().raycastTarget}");
			}
			if (frame == 60)
				player ["LeftHand"].GetComponent<Blok> ().StartBlock ();
			if (frame == 80)
				player ["LeftHand"].GetComponent<Blok> ().StopBlock ();
			if (frame == 90) {
				player ["RightHand"].GetComponent<Odepchniecie> ().StartPush ();
				player ["LeftHand"].GetComponent<Odepchniecie> ().StartPush ();
			}
			if (frame == 120)
				spell.StartSpell ();
			if (frame == 150) {
				GameObject weapon = player ["RightHand"].GetComponent<CreatWeapon> ().weapon;
				weapon.GetComponent<Rigidbody> ().velocity = new Vector3 (12, 0, 0);
				Console.WriteLine ($"{at} the player's sword hits the bot's body at speed 12");
				bot ["Body"].gameObject.SendMessage ("OnCollisionEnter", new Collision (weapon.transform.GetChild (0).GetComponent<Collider> ()));
			}
			Engine.Step (0.02f);
			foreach (GameObject g in Engine.scene)
				if (g.GetComponent<TextMesh> () is TextMesh shownText && shown.Add (shownText))
					Console.WriteLine ($"{at} damage shown: {shownText.text}");
		}
		Console.WriteLine ($"skill fists in flight: {Engine.scene.FindAll (g => g.name == "Piesc").Count}; camera at {path.transform.position}");
		Console.WriteLine ($"player at {si.player.position}, bot at {si.transform.position}");
		foreach (var (who, limbs) in new [] { ("player", player), ("bot", bot) })
			foreach (var limb in limbs)
				Console.WriteLine ($"{who} {limb.Key}: hp {(limb.Value == null ? "lost" : limb.Value.hp.ToString ("F0"))}");
	}
}
