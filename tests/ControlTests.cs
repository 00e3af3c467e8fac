/*
 * xUnit checks on the player's controls: walking by keys or a touch joystick within the arena, how
 * the joystick turns a touch into input, attack buttons that cool down and give way to the foot,
 * and the block, push and super-skill moves of a limb. Small builders make a walking player, a
 * button tied to a limb, and a hand carrying a sword with a push pointer ahead of it. Each test
 * steps the engine and checks positions, velocities or flags at set times.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ControlTests : Scene {
	static PlayerMove Player (float x) {
		PlayerMove player = At ("Player", x).AddComponent<PlayerMove> ();
		player.joystick = Joystick ();
		return player;
	}
	static AttackButtoms Button (GameObject limb, GameObject foot) {
		GameObject g = new GameObject ("Button");
		g.AddComponent<Image> ();
		g.AddComponent<Animation> ();
		// hand is set only when a foot button is given, which makes this a hand button that can
		// give way to it.
		AttackButtoms button = g.AddComponent<AttackButtoms> ();
		(button.myObject, button.Myfoot, button.hand) = (limb, foot, foot != null);
		return button;
	}
	// A hand with its weapon, heading for a push pointer ahead of it.
	static Odepchniecie Pusher (GameObject head, float z, float ahead) {
		GameObject hand = Limb ("Hand", head);
		hand.transform.position = new Vector3 (0, 0, z);
		hand.AddComponent<CreatWeapon> ().weapon = At ("Sword", 0);
		Odepchniecie push = hand.AddComponent<Odepchniecie> ();
		// The push pointer stands ahead units along x, at the hand's own z.
		push.pushPointer = At ("PushPointer", ahead, 0, z);
		return push;
	}

	[Fact]
	public void PlayerMovesByKeysOrJoystickHeldToLengthOneAndStaysInTheArena () {
		PlayerMove player = Player (-100);
		Input.axes ["Horizontal"] = 1;
		Run (0.1f);
		Near (new Vector3 (-99.5f, 0, 0), player.transform.position);
		Input.axes ["Vertical"] = 1;
		Run (0.1f);
		// With both axes at 1, the input is held to length 1. Each axis gets sqrt(0.5), and at
		// speed 5 the 0.1 s moves sqrt(0.5)/2 on x and z.
		Near (new Vector3 (-99.5f, 0, 0) + new Vector3 (1, 0, 1) * (MathF.Sqrt (0.5f) / 2), player.transform.position);
		Run (2);
		// The player is held at the arena's edge, x -94 and z 4.5; the walk below finds the
		// opposite corner at -106 and -4.5.
		Near (new Vector3 (-94, 0, 4.5f), player.transform.position);
		player.joystick.OnPointerDown (new PointerEventData (new Vector2 (80, 80)));
		Run (0.1f);
		// Both keys still read 1, yet the player goes back 0.1 on x and z, so the pressed
		// joystick's input replaces the keys.
		Near (new Vector3 (-94.1f, 0, 4.4f), player.transform.position);
		player.joystick.OnPointerUp (null);
		Input.axes ["Horizontal"] = Input.axes ["Vertical"] = -1;
		Run (4);
		Near (new Vector3 (-106, 0, -4.5f), player.transform.position);
	}

	[Fact]
	public void JoystickGivesTouchInputHeldToOneAndKeysWhereAnAxisIsZero () {
		VirtualJoystick joystick = Joystick ();
		Run (0.02f);
		RectTransform knob = joystick.joystickImage.rectTransform;
		Assert.Equal (new Vector2 (200, 200), joystick.GetComponent<RectTransform> ().sizeDelta);
		Assert.Equal (new Vector2 (100, 100), knob.sizeDelta);
		joystick.OnPointerDown (new PointerEventData (new Vector2 (150, 80)));
		// Taken from (100, 100) and divided by 100, the point (150, 80) gives 0.5 on x and -0.2 on
		// z. The knob shows 80 times that, at (40, -16).
		Near (new Vector3 (0.5f, 0, -0.2f), joystick.inputVector);
		Near (new Vector3 (40, -16), knob.anchoredPosition);
		Input.axes ["Horizontal"] = Input.axes ["Vertical"] = -1;
		joystick.OnDrag (new PointerEventData (new Vector2 (100, 250)));
		Near (new Vector3 (0, 0, 1), joystick.inputVector);
		Near (new Vector3 (0, 80), knob.anchoredPosition);
		// The touch's x is 0, so Horizontal falls back to the key's -1, while Vertical gives the
		// touch's 1.
		Assert.Equal ((-1f, 1f), (joystick.Horizontal (), joystick.Vertical ()));
		joystick.OnPointerUp (null);
		Near (Vector3.zero, joystick.inputVector);
		Near (Vector3.zero, knob.anchoredPosition);
		Assert.Equal (-1f, joystick.Vertical ());
	}

	[Fact]
	public void TappedButtonTakesNoTapsForHalfASecond () {
		Image image = Button (Limb ("Head"), null).GetComponent<Image> ();
		Run (0.02f);
		image.GetComponent<AttackButtoms> ().MakeColldownForEvent ();
		Assert.False (image.raycastTarget);
		// The tap came after 0.02 s; taps are still off 0.46 s after it and are back by 0.52 s.
		Run (0.46f);
		Assert.False (image.raycastTarget);
		Run (0.06f);
		Assert.True (image.raycastTarget);
	}

	[Fact]
	public void StoppedHandsButtonGivesWayToTheFootAndOthersGreyOut () {
		GameObject hand = Limb ("Head"), leg = Limb ("Head"), footButton = new GameObject ("FootButton");
		footButton.SetActive (false);
		AttackButtoms handButton = Button (hand, footButton), legButton = Button (leg, null);
		Run (0.02f);
		hand.GetComponent<Konczyna> ().stop = true;
		UnityEngine.Object.Destroy (leg);
		Run (0.04f);
		Assert.True (footButton.activeSelf);
		Assert.False (handButton.GetComponent<Image> ().raycastTarget);
		Assert.Equal (Color.grey, legButton.GetComponent<Image> ().color);
		Assert.False (legButton.GetComponent<Image> ().raycastTarget);
		Run (0.9f);
		Assert.True (handButton.gameObject.activeSelf);
		// The hand button is still shown 0.94 s after the stop and is hidden by 1.14 s.
		Run (0.2f);
		Assert.False (handButton.gameObject.activeSelf);
	}

	[Fact]
	public void BlockDrivesTheLimbToItsPointerUntilItStops () {
		Rigidbody body = At ("Hand", 0).AddComponent<Rigidbody> ();
		Blok blok = body.gameObject.AddComponent<Blok> ();
		blok.pointer = At ("Pointer", 0, 6);
		blok.StartBlock ();
		Run (0.02f);
		// The pointer is 6 up, yet the speed is 8, so the block drives at a fixed 8 toward it
		// rather than in proportion to the distance.
		Near (new Vector3 (0, 8, 0), body.velocity);
		Run (1);
		Assert.True (Vector3.Distance (blok.pointer.transform.position, body.transform.position) <= 0.16f);
		blok.StopBlock ();
		body.velocity = Vector3.zero;
		Run (0.02f);
		Near (Vector3.zero, body.velocity);
	}

	[Fact]
	public void BothHandsReachTheirPushPointersThenPushBelowTheirPointersAndShoveTheOtherFighterFromItsBody () {
		GameObject head = Limb ("Head");
		Odepchniecie right = Pusher (head, -1, 2), left = Pusher (head, 1, 4);
		(right.PrzeciwnyHand, left.PrzeciwnyHand) = (left.gameObject, right.gameObject);
		Run (0.02f);
		right.StartPush ();
		left.StartPush ();
		Run (0.02f);
		// After one step, the right hand heads for its push pointer, 2 ahead along x, at speed 8.
		Moving (new Vector3 (8, 0, 0), right);
		Run (0.3f);
		Assert.True (right.ready && right.push);
		foreach (Odepchniecie hand in new [] { left, right }) {
			while (hand.push)
				Run (0.02f);
			Vector3 at = hand.transform.position, below = hand.GetComponent<Konczyna> ().pointer.transform.position - new Vector3 (0, 1.5f, 0);
			// While pushing, the hand mixes 8 toward its push pointer with 48 toward a point 1.5
			// below its Konczyna pointer, and its weapon sits on layer 15.
			Moving ((hand.pushPointer.transform.position - at).normalized * 8 + (below - at).normalized * 48, hand);
			Assert.Equal (15, hand.GetComponent<CreatWeapon> ().weapon.layer);
		}
		Run (0.54f);
		Assert.Equal (8, right.GetComponent<CreatWeapon> ().weapon.layer);
		GameObject bot = At ("Bot", 0);
		Rigidbody botHead = Child (bot, "Head").AddComponent<Rigidbody> ();
		GameObject chest = Child (bot, "Body", 1);
		(botHead.drag, chest.layer, chest.tag) = (250, 9, "Cialo");
		chest.AddComponent<Rigidbody> ();
		Collision contact = new Collision (chest.AddComponent<Collider> ());
		// On layer 9, the chest's own layer, the hit does nothing. On the player's layer 8 it
		// frees the bot's head (drag 1) and throws it at 160 away from the hand.
		right.gameObject.layer = 9;
		right.gameObject.SendMessage ("OnCollisionEnter", contact);
		Assert.Equal (250, botHead.drag);
		right.gameObject.layer = 8;
		right.gameObject.SendMessage ("OnCollisionEnter", contact);
		Assert.Equal (1, botHead.drag);
		Near ((chest.transform.position - right.transform.position).normalized * 160, botHead.velocity);
		Run (0.68f);
		// The head keeps drag 1 for between 0.68 and 0.72 s, then gets its 250 back.
		Assert.Equal (1, botHead.drag);
		Run (0.04f);
		Assert.Equal (250, botHead.drag);
	}

	[Fact]
	public void SuperSkillTakesTheLimbToItsPointerAndMakesTwentyFistsBehindIt () {
		UnityEngine.Random.InitState (1);
		GameObject arm = Child (At ("Body", 0), "Arm"), hand = Child (arm, "Hand");
		Material skin = new Material (), sleeve = new Material ();
		arm.AddComponent<Renderer> ().sharedMaterial = sleeve;
		hand.AddComponent<Renderer> ().sharedMaterial = skin;
		hand.AddComponent<Rigidbody> ();
		SpuerSpells spell = hand.AddComponent<SpuerSpells> ();
		(spell.pointer, spell.piesc) = (At ("Pointer", 3), Fist ());
		spell.StartSpell ();
		Run (0.02f);
		Moving (new Vector3 (8, 0, 0), hand.transform);
		Assert.Null (Find ("Piesc"));
		while (spell.superSkill)
			Run (0.02f);
		List<GameObject> fists = Engine.scene.FindAll (g => g.name == "Piesc");
		Assert.Equal (20, fists.Count);
		foreach (GameObject fist in fists) {
			Vector3 offset = fist.transform.position - hand.transform.position;
			// Every fist lands 10 to 30 behind the hand on x, between 4 below and 1 above, and
			// within 1 to either side.
			Assert.InRange (offset.x, -30, -10);
			Assert.InRange (offset.y, -4, 1);
			Assert.InRange (offset.z, -1, 1);
			// Fist child 1 takes the hand's material and child 0 the arm's, so each copy looks
			// like this arm.
			Assert.Same (skin, fist.transform.GetChild (1).GetComponent<Renderer> ().sharedMaterial);
			Assert.Same (sleeve, fist.transform.GetChild (0).GetComponent<Renderer> ().sharedMaterial);
			Assert.Equal (10, fist.layer);
		}
	}
}
