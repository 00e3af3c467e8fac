/*
 * Shared helpers for the tests: each test instance starts a new engine scene, builds objects with
 * these factories, steps time in fixed 0.02 s ticks and compares vectors within a small distance.
 * Limb, Fist and Joystick assemble the component sets that the fight and joystick code reads, and
 * Engine.Prefab turns built objects into prefabs.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Scene {
	/// <summary>
	/// xUnit creates a new instance for each test, so each test starts on a new scene.
	/// </summary>
	protected Scene () {
		Engine.NewScene ();
	}
	protected static void Run (float seconds) {
		// Rounding the tick count keeps float division from dropping a step: 0.3 / 0.02 gives 15
		// ticks.
		for (int i = 0; i < MathF.Round (seconds / 0.02f); i++)
			Engine.Step (0.02f);
	}
	protected static GameObject At (string name, float x, float y = 0, float z = 0) {
		GameObject g = new GameObject (name);
		g.transform.position = new Vector3 (x, y, z);
		return g;
	}
	protected static GameObject Child (GameObject parent, string name, float y = 0) {
		GameObject child = At (name, 0, y);
		child.transform.parent = parent.transform;
		return child;
	}
	protected static GameObject Find (string name) => Engine.scene.Find (g => g.name == name);
	protected static void Near (Vector3 expected, Vector3 actual) {
		// Vectors count as equal within 0.001 in distance, and a failure prints both.
		Assert.True (Vector3.Distance (expected, actual) < 1e-3f, $"expected {expected}, got {actual}");
	}
	protected static void Moving (Vector3 velocity, Component part) => Near (velocity, part.GetComponent<Rigidbody> ().velocity);
	// A private field that the engine fills from the scene.
	protected static FieldInfo Field (object target, string name) => target.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.NonPublic);
	// A limb as the fighters have them: hinged to its parent limb, aiming at its own pointer.
	protected static GameObject Limb (string name, GameObject parent = null, int layer = 8, float x = 0) {
		GameObject limb = At (name, x);
		limb.layer = layer;
		limb.AddComponent<Rigidbody> ();
		limb.AddComponent<Collider> ();
		// The pointer sits one unit along +x from the limb.
		limb.AddComponent<Konczyna> ().pointer = At ("Pointer", x + 1);
		if (parent != null)
			limb.AddComponent<HingeJoint> ().connectedBody = parent.GetComponent<Rigidbody> ();
		return limb;
	}
	protected static GameObject Fist () {
		GameObject debris = new GameObject ("Debris");
		debris.AddComponent<ParticleSystem> ();
		debris.AddComponent<ParticleSystemRenderer> ();
		debris.AddComponent<WybuchPiesci> ();
		GameObject fist = new GameObject ("Piesc") { tag = "BronSkill" };
		fist.AddComponent<Rigidbody> ();
		fist.AddComponent<Collider> ();
		fist.AddComponent<Animation> ();
		Child (fist, "Forearm").AddComponent<Renderer> ();
		Child (fist, "Fist").AddComponent<Renderer> ();
		Piesc piesc = fist.AddComponent<Piesc> ();
		(piesc.damage, piesc.destruktor) = (30, Engine.Prefab (debris));
		return Engine.Prefab (fist);
	}
	// The joystick's pad and its knob, the pad's centre at (100, 100) on a screen 1000 high.
	protected static VirtualJoystick Joystick () {
		Screen.height = 1000;
		GameObject pad = new GameObject ("Pad");
		pad.AddComponent<RectTransform> ().position = new Vector3 (100, 100);
		pad.AddComponent<Image> ();
		GameObject knob = new GameObject ("Knob");
		knob.AddComponent<RectTransform> ().parent = pad.transform;
		knob.AddComponent<Image> ();
		VirtualJoystick joystick = pad.AddComponent<VirtualJoystick> ();
		joystick.procentEkranu = 0.1f;
		return joystick;
	}
}
