/*
 * xUnit checks on the bot: where it walks, when and with which of its four limbs it attacks, and
 * which of the player's limbs it aims at. A camera that travels to a target and back, and two
 * components that size UI from the screen height, are also covered. Bot builds a seeded bot in
 * reach of twelve stacked targets. Attack steps the engine until one attacking limb gains
 * velocity, reads the aimed point from that velocity, and zeroes it so the next call starts clean.
 */
using System;
using LorvoNia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BotTests : Scene {
	// The player's limbs stand at y 0 to 11, the bot's four attacking limbs at x 10 to 13.
	static Si Bot (float x) {
		// A fixed seed makes the bot's random draws repeat on every run, and with them the counts
		// checked below.
		UnityEngine.Random.InitState (5);
		Si si = At ("Bot", x).AddComponent<Si> ();
		si.player = At ("Player", -100).transform;
		for (int i = 0; i < 12; i++)
			si.konczynyGracza [i] = At ("Target", 0, i);
		for (int i = 0; i < 4; i++)
			si.atakujaceKonczyny [i] = Limb ("Head", x: 10 + i);
		return si;
	}
	// Steps until the bot pushes a limb: the time that took, which limb, and the point it aims at.
	static (float wait, int limb, Vector3 aim) Attack (Si si) {
		for (int frames = 1; frames < 100; frames++) {
			Engine.Step (0.02f);
			int limb = Array.FindIndex (si.atakujaceKonczyny, l => l.GetComponent<Rigidbody> ().velocity.magnitude > 0);
			if (limb >= 0) {
				Rigidbody body = si.atakujaceKonczyny [limb].GetComponent<Rigidbody> ();
				// Projects the velocity over 1/20 s. The next test finds this point on a player
				// limb, so the push covers the gap in that time.
				Vector3 aim = body.transform.position + body.velocity * (1 / 20f);
				// Zeroed so the next call does not find this limb still moving.
				body.velocity = Vector3.zero;
				return (frames * 0.02f, limb, aim);
			}
		}
		return (0, -1, Vector3.zero);
	}

	[Fact]
	public void BotWalksToPointsBetweenThePlayerAndTheArenaEdge () {
		Si si = Bot (-96);
		si.player.position = new Vector3 (-95, 0, 0);
		Run (0.02f);
		for (int leg = 0; leg < 3; leg++) {
			Vector3 target = (Vector3)Field (si, "targetPosition").GetValue (si), from = si.transform.position;
			Assert.Equal (-94, target.x);
			Assert.InRange (target.z, -4.5f, 4.5f);
			Run (0.02f);
			// One 0.02 s step moves the bot 0.1 toward its target, a speed of 5.
			Near (from + (target - from).normalized * 0.1f, si.transform.position);
			while (Field (si, "targetPosition").GetValue (si).Equals (target))
				Run (0.02f);
			Assert.InRange (Vector3.Distance (target, si.transform.position), 0.4f, 0.5f);
		}
	}

	[Fact]
	public void BotInReachAttacksAfterASecondThenAtGapsDrawingLimbsByTheirOddsAndLiveTargets () {
		Si si = Bot (-98);
		si.moveSpeed = 0;
		// A missing player limb; if it were drawn, reading its position below would throw.
		si.konczynyGracza [5] = null;
		int[] uses = new int [4];
		for (int i = 0; i <= 200; i++) {
			var (wait, limb, aim) = Attack (si);
			int target = (int)MathF.Round (aim.y);
			Assert.InRange (wait, i == 0 ? 1 : 0.3f, i == 0 ? 1.04f : 0.72f);
			// Hands (indices 0 and 1) aim only at targets from y 4 up; feet may aim at any of
			// them.
			Assert.InRange (target, limb < 2 ? 4 : 0, 11);
			Near (si.konczynyGracza [target].transform.position, aim);
			uses [limb]++;
		}
		Assert.All (new [] { uses [0], uses [1] }, n => Assert.InRange (n, 60, 100));
		Assert.All (new [] { uses [2], uses [3] }, n => Assert.InRange (n, 8, 35));
		foreach (bool stop in new [] { true, false }) {
			foreach (GameObject limb in si.atakujaceKonczyny)
				limb.GetComponent<Konczyna> ().stop = stop;
			si.player.position = new Vector3 (stop ? -100 : -110, 0, 0);
			Assert.Equal (-1, Attack (si).limb);
		}
		si.player.position = new Vector3 (-100, 0, 0);
		// Empties indices 4 to 11, leaving only the low targets 0 to 3, which every attack must
		// then use.
		Array.Fill (si.konczynyGracza, null, 4, 8);
		for (int i = 0; i < 20; i++)
			Assert.InRange (Attack (si).aim.y, -0.1f, 3.1f);
		Array.Fill (si.konczynyGracza, null);
		Assert.Equal (-1, Attack (si).limb);
	}

	[Fact]
	public void CameraGoesToItsTargetAndBackInDurationSecondsALeg () {
		ELMEVEX_CameraMovement path = At ("Camera", 0).AddComponent<ELMEVEX_CameraMovement> ();
		Field (path, "targePosition").SetValue (path, new Vector3 (10, 0, 0));
		Field (path, "duration").SetValue (path, 1f);
		// With a duration of 1 and steps of 0.25, each step covers 2.5. The camera goes out to 10
		// at 1 s, back to 0 at 2 s, then out again.
		foreach (float x in new [] { 2.5f, 5, 7.5f, 10, 7.5f, 5, 2.5f, 0, 2.5f }) {
			Engine.Step (0.25f);
			Near (new Vector3 (x, 0, 0), path.transform.position);
		}
	}

	[Fact]
	public void ImageSideAndFontSizeFollowTheScreenHeight () {
		Screen.height = 1000;
		GameObject image = new GameObject ("Image"), label = new GameObject ("Label");
		image.AddComponent<RectTransform> ();
		image.AddComponent<CanvasImageSize> ().procentEkranu = 0.1f;
		label.AddComponent<Text> ();
		label.AddComponent<FontScaler> ().procentWysokosci = 30;
		Run (0.02f);
		Assert.Equal (new Vector2 (200, 200), image.GetComponent<RectTransform> ().sizeDelta);
		Assert.Equal (33, label.GetComponent<Text> ().fontSize);
	}
}
