/*
 * Sizes the element as a square of side 2 × procentEkranu × screen height, e.g. 216 for 0.1 at
 * 1080.
 */
using UnityEngine;

public class CanvasImageSize : MonoBehaviour {
	public float procentEkranu;
	void Start () {
		GetComponent<RectTransform> ().sizeDelta = new Vector2( Screen.height*procentEkranu*2,Screen.height*procentEkranu*2);
	}

	void Update () {
	
	}
}
