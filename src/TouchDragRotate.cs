/*
 * Spins a rigidbody about its y axis with a slow, constant idle torque each frame. While a touch
 * that began on this object's collider is held, horizontal drag adds torque in the opposite
 * direction.
 */
using UnityEngine;

public class TouchDragRotate : TouchHandler
{
	
	//-----------------------------------------
	// protected variables
	//-----------------------------------------
	protected Vector3 orignalPosition;
	protected bool isClicked;
	
	public Rigidbody targetRigidBody;
	
	private float idleRotation = -8f;
	
	
	void Update ()
	{
		targetRigidBody.AddTorque (0f, idleRotation * Time.deltaTime, 0f);
	}
	
	protected override void OnTouchStart (Vector3 tapPositon, ScreenTouchType touchType)
	{
		Ray touchRay = cam.ScreenPointToRay (tapPositon);
		RaycastHit hit;
		if (this.collider.Raycast (touchRay, out hit, 100000000f)) {
			orignalPosition = this.transform.position;
			isClicked = true;
			// The collider stays disabled during the drag and is restored in OnTouchEnd.
			this.collider.enabled = false;
		}
	}
	
	protected override void OnTouchMoved (Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType)
	{
		if (isClicked) {
			// Dragging right by 10 pixels in a frame adds -10 torque about y.
			targetRigidBody.AddTorque (0f, deltaMove.x * -1f, 0f);
		}
	}
	
	protected override void OnTouchEnd (Vector3 tapPosition, float duration, ScreenTouchType touchType)
	{
		if (isClicked) {
			isClicked = false;
			this.collider.enabled = true;
		}
	}
} 
