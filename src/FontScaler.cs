/*
 * Sets the font size to screen height over procentWysokosci using integer division, e.g. 1080 / 20
 * = 54.
 */
using UnityEngine;
using UnityEngine.UI;
public class FontScaler : MonoBehaviour {
	public int procentWysokosci;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Text> ().fontSize = Screen.height / procentWysokosci; 
	}
}
