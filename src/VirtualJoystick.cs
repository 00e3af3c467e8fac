/*
 * Turns touches on the pad into a movement vector. Pressing or dragging maps the point to x and z
 * from −1 to 1 and moves the knob to match; releasing resets both. Horizontal and Vertical, read
 * by PlayerMove, return this value and fall back to the keyboard axes when it is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VirtualJoystick : MonoBehaviour , IDragHandler,IPointerUpHandler,IPointerDownHandler {
	private Image bgImg;
	public Image joystickImage;
	public Vector3 inputVector;
	public float procentEkranu;
	void Start () {
		
		GetComponent<RectTransform> ().sizeDelta = new Vector2( Screen.height*procentEkranu*2,Screen.height*procentEkranu*2);
		transform.GetChild(0).GetComponent<RectTransform> ().sizeDelta = new Vector2( Screen.height*procentEkranu,Screen.height*procentEkranu);
		bgImg = GetComponent<Image> (); 
		joystickImage = transform.GetChild(0).GetComponent<Image> ();
		}
		public virtual void OnDrag(PointerEventData ped){
		Vector2 pos;
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle (bgImg.rectTransform, ped.position, ped.pressEventCamera, out pos)){
			pos.x = (pos.x / bgImg.rectTransform.sizeDelta.x);
			pos.y = (pos.y / bgImg.rectTransform.sizeDelta.y);
			// Dividing by size and doubling maps a point half the pad's width from its local
			// origin to 1, e.g. 50 on a 200-wide pad gives 0.5.
			inputVector = new Vector3 (pos.x*2, 0, pos.y*2);
			inputVector =(inputVector.magnitude>1)?inputVector.normalized : inputVector;

			joystickImage.rectTransform.anchoredPosition = new Vector3(
				inputVector.x*(bgImg.rectTransform.sizeDelta.x/2.5f),
				inputVector.z*(bgImg.rectTransform.sizeDelta.y/2.5f));
		}
	}
public  virtual void OnPointerDown(PointerEventData ped){
		OnDrag (ped);
}
public  virtual  void OnPointerUp(PointerEventData ped){
		inputVector = Vector3.zero;
		joystickImage.rectTransform.anchoredPosition = Vector3.zero;
}
public float Horizontal(){
		if (inputVector.x != 0) {
			return inputVector.x;
		} else {
		    return Input.GetAxis ("Horizontal");
	  }
	}
public float Vertical (){
		if (inputVector.z != 0) {
			return inputVector.z;
		} else {
			return Input.GetAxis ("Vertical");
		}
	}
}
