// Stand-in for the Unity engine: the components that the game's scripts use. There is no contact
// detection, no joint is simulated and nothing is drawn.
using System;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float drag;
		public float mass = 1;
		// The change in velocity that the force makes over one physics step of 0.02 s.
		public void AddForce (Vector3 force) {
			velocity += force * (0.02f / mass);
		}
	}

	public class HingeJoint : Component {
		public Rigidbody connectedBody;
	}

	public class Collider : Component {
	}

	// What the host hands in with SendMessage ("OnCollisionEnter", collision) to the object that was hit.
	public class Collision {
		public readonly Collider collider;
		public readonly GameObject gameObject;
		public Transform transform => gameObject.transform;
		// The other object is the one whose Rigidbody carries the collider, else the collider's own.
		public Collision (Collider collider) {
			this.collider = collider;
			gameObject = collider.gameObject;
			for (Transform t = collider.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody> () != null) {
					gameObject = t.gameObject;
					break;
				}
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play () {
			isPlaying = true;
		}
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public Material sharedMaterial;
		public Material material { get => sharedMaterial; set => sharedMaterial = value; }
	}

	public class ParticleSystemRenderer : Renderer {
	}

	public class Animation : Component {
		public void Play (string animation) {
		}
	}

	public class Camera : Component {
	}

	public class TextMesh : Component {
		public string text;
		public Color color = Color.white;
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}

	public static class RectTransformUtility {
		// The point relative to the rectangle's position.
		public static bool ScreenPointToLocalPointInRectangle (RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
			localPoint = new Vector2 (screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
			return true;
		}
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawWireSphere (Vector3 center, float radius) {
		}
		public static void DrawLine (Vector3 from, Vector3 to) {
		}
	}

	public class SerializeField : Attribute {
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Color color = Color.white;
		public bool raycastTarget = true;
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Text : Component {
		public int fontSize;
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
		public Camera pressEventCamera;
		public PointerEventData (Vector2 position) {
			this.position = position;
		}
	}

	public interface IDragHandler {
		void OnDrag (PointerEventData eventData);
	}

	public interface IPointerUpHandler {
		void OnPointerUp (PointerEventData eventData);
	}

	public interface IPointerDownHandler {
		void OnPointerDown (PointerEventData eventData);
	}
}
