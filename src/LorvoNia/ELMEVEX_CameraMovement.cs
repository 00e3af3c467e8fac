/*
 * Moves the camera back and forth between its start position and targePosition without end, each
 * leg taking duration seconds, and draws that path in the editor while the object is selected.
 */
using UnityEngine;
using System.Collections;
namespace LorvoNia
{
	public class ELMEVEX_CameraMovement : MonoBehaviour
	{
	//Camera will move betwen start position and target position
	  [SerializeField]
	  private Vector3 targePosition ;
	  private Vector3 startPostion ;
	  [SerializeField]
	  private float duration = 25;
	 
	   IEnumerator Start ()
	   {
	      startPostion = transform.position;
	      while(true){
	          yield return StartCoroutine (MoveCamera (startPostion , targePosition));
	          yield return StartCoroutine (MoveCamera (targePosition , startPostion));
	      }
	    }
	 
	    IEnumerator MoveCamera (Vector3 startPoint , Vector3 targetPoint)
	    {
	        float i =0;
	        // i rises by deltaTime / duration each frame, so with the default of 25 a leg ends
	        // after about 25 s; Lerp clamps the last step's overshoot past 1.
	        float rate =1/(duration);
	 
	        while(i<1)
	        {
	            i+=Time.deltaTime*rate;
	            transform.position  =  Vector3.Lerp(startPoint , targetPoint , i);
	           yield return null ;
	        }
	      
	    }
	    void OnDrawGizmosSelected()
	    {
	     // Draws a red circle around the object and interconnecting line
	       Gizmos.color = Color.red;
	       Gizmos.DrawWireSphere(transform.position, 0.3F);
	       Gizmos.DrawLine (transform.position, targePosition);
	       Gizmos.DrawWireSphere(targePosition, 0.3F);
	    }
	}
}
