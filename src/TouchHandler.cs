/*
 * Turns mouse-button input, read in each LateUpdate, into start, move, long-press and end
 * callbacks for subclasses. A press starts a touch, and held frames report movement since the
 * previous frame. Release reports the end and clears the touch state. Helpers raycast from the
 * assigned camera to find touched objects.
 */
using System;
using UnityEngine;

public abstract class TouchHandler : MonoBehaviour
{
	
	//--------------------------------------------------------
	// Enum
	//--------------------------------------------------------
	public enum ScreenTouchType
	{
		TouchNormal,TouchLong
	}
	
	//--------------------------------------------------------
	// Public varibales
	//--------------------------------------------------------	
	[SerializeField]
	protected Camera cam = null;
	private bool touchStarted;
	private bool touchIsMoving;
	private bool touchEnded;
	private float touchStartTime;
	private float duration;
	/// <summary>
	/// When true, OnTouchMoved fires on every held frame, even without movement; otherwise it fires
	/// only on frames where the position changed.
	/// </summary>
	public bool isTouchMovedConstantlyCalled = false;
	private ScreenTouchType touchType;
    [SerializeField]
	protected float touchLongTriggTime = 0f;
	private bool touchLongIsDone = false;

	private Vector3 initialMousePos = Vector3.zero;
	private Vector3 currMousePos = Vector3.zero;
	private Vector3 prevMousePos = Vector3.zero;
	private Vector3 deltaMove = Vector3.zero;
	
	[SerializeField]
	protected float touchLongSensitivity = 20;
	
	protected abstract void OnTouchStart(Vector3 tapPositon, ScreenTouchType touchType);
	protected abstract void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType);
	protected abstract void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType);

	//--------------------------------------------------------
	// Sub class may need to overide these function
	//--------------------------------------------------------
	protected virtual void OnTouchLong ()
	{
	}
	
	//--------------------------------------------------------
	public Vector3 ConvertScreenToWorld (Vector3 tapPosition)
	{
		return cam.ScreenToWorldPoint (tapPosition);
	}
	
	/// <summary>
	/// Returns the nearest hit within the camera's far distance, or null when there is no camera or
	/// no hit.
	/// </summary>
	public GameObject GetTouchedGameObj (Vector3 tapPosition)
	{
		if (cam != null) {
			RaycastHit hit;
			if (Physics.Raycast (cam.ScreenPointToRay (tapPosition), out hit, cam.far)) {
				return hit.transform.gameObject;
			} else
				return null;
		} else
			return null;
	}
	
	public GameObject[] GetTouchedGameObjs (Vector3 tapPosition)
	{
		if (cam != null) {
			Ray ray = cam.ScreenPointToRay (tapPosition);
			// RaycastAll gives hits in no guaranteed order, so the returned array is not sorted by
			// distance; no hits gives null rather than an empty array.
			RaycastHit[] hits = Physics.RaycastAll (ray.origin, ray.direction, cam.far);
			if (hits.Length > 0) {
				var gameObjArray = new GameObject[hits.Length];
				
				for (int i = 0; i < hits.Length; i++) {
					gameObjArray [i] = hits [i].transform.gameObject;
				}
				return gameObjArray;
			} else
				return null;
		} else
			return null;
	}
	private void LateUpdate ()
	{
		currMousePos = Input.mousePosition;
		// These are computed before the branches; on a touch's first frame they are stale, but
		// that branch does not pass them on.
		duration = Time.time - touchStartTime;
		deltaMove = currMousePos - prevMousePos; // how much delta position moved from last touch position
		if (Input.GetMouseButton (0) && !touchStarted) {
			currMousePos = Input.mousePosition;
			// Touch was started at the first time
			touchStarted = true;	
			prevMousePos = currMousePos;
			initialMousePos = currMousePos;
			touchStartTime = Time.time;
			
			OnTouchStart (currMousePos, touchType);
		} else if (Input.GetMouseButton (0) && touchStarted) {
			// User is holding the touch and touching is moving
			touchIsMoving = true;
			// Runs before the move callback, so a long press is reported ahead of that frame's
			// OnTouchMoved.
			SetTouchTypeAndTriggerEvent ();
			// Fire delta move and store to prevMousePos to get delta in Update
			prevMousePos = currMousePos;
			if (isTouchMovedConstantlyCalled) {
				OnTouchMoved (currMousePos, deltaMove, duration, touchType);
			} else if (deltaMove != Vector3.zero) {
				OnTouchMoved (currMousePos, deltaMove, duration, touchType);
			}
		} else if (!Input.GetMouseButton (0)) {
			// User ends the touching
			if (touchStarted || touchIsMoving) {
				OnTouchEnd (currMousePos, duration, touchType);
				ResetAllVarOnTouchEnd ();
			}
		}
	}
	
	private void SetTouchTypeAndTriggerEvent ()
	{
		float dist = Vector3.Distance (initialMousePos, currMousePos);
		// touchLongIsDone limits the long press to once per touch; a pointer that drifts out of
		// range and comes back can still trigger it later.
		if (!touchLongIsDone) {
			if (dist <= touchLongSensitivity) {
				if (duration >= touchLongTriggTime) {
					touchType = ScreenTouchType.TouchLong;
					OnTouchLong ();
					touchLongIsDone = true;
				}
			}
		} 

	}

	private void ResetAllVarOnTouchEnd ()
	{
		touchStarted = false;
		touchIsMoving = false;
		touchLongIsDone = false;
		touchType = ScreenTouchType.TouchNormal;
		prevMousePos = Vector3.zero;
		initialMousePos = Vector3.zero;
	}
	
	//--------------------------------------------------------
	// Getter/setters
	//--------------------------------------------------------

	public ScreenTouchType TouchType {
		get {
			return this.touchType;
		}
		set {
			touchType = value;
		}
	}
	
	public Camera Cam {
		get {
			return cam;
		}
		set {
			cam = value;
		}
	}
	
	public bool IsTouchMovedConstantlyCalled {
		get {
			return isTouchMovedConstantlyCalled;
		}
		set {
			isTouchMovedConstantlyCalled = value;
		}
	}
}
