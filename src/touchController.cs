/*
 * Turns two-finger screen touches into ShipController commands on each LateUpdate. A finger that
 * lands on the left half steers the hull, and one on the right half turns the turret, each
 * measured against where that finger first touched.
 */
using UnityEngine;

public class touchController : MonoBehaviour
{
	
	public ShipController Tank;
	
	private Vector2 initialPositionLeft;
	private Vector2 initialPositionRight;
	
	int leftTouchIndex=-1;
	int rightTouchIndex=-1;
	int leftFingerId=-1;
	int rightFingerId=-1;
	
	/// <summary>
	/// These are integer divisions done before the float conversion, e.g. a 1080-pixel height gives
	/// 67 for moveFactor, not 67.5; this is the drag in pixels needed before a command registers.
	/// </summary>
	float turretFactor=Screen.width/20;
	float moveFactor=Screen.height/16;
	float turnFactor=Screen.width/20;
	
	void LateUpdate()
	{
		touchInput();
	}
	
	void touchInput()
	{
		// Touch indices shift when other fingers lift, so each side keeps its finger id and finds
		// that finger's index again every frame.
		leftTouchIndex=-1;
		rightTouchIndex=-1;
		for(int a=0;a<Input.touchCount;a++)
		{

			if(Input.GetTouch(a).phase==TouchPhase.Began)
			{
				if(Input.GetTouch(a).position.x<Screen.width/2)
				{
					leftFingerId=Input.GetTouch(a).fingerId;
					initialPositionLeft=Input.GetTouch(a).position;
				}
				else if(Input.GetTouch(a).position.x>Screen.width/2)
				{
					rightFingerId=Input.GetTouch(a).fingerId;
					initialPositionRight=Input.GetTouch(a).position;
				}
			}
			else if(Input.GetTouch(a).phase==TouchPhase.Ended || Input.GetTouch(a).phase==TouchPhase.Canceled)
			{
				if(Input.GetTouch(a).fingerId==leftFingerId)
				{
					leftFingerId=-1;	
				}
				else if(Input.GetTouch(a).fingerId==rightFingerId)
				{
					rightFingerId=-1;		
				}
			}
			// Runs after the Ended check, so a finger lifted this frame has already lost its id
			// and gets no index.
			if(Input.GetTouch(a).fingerId==leftFingerId)
			{
				leftTouchIndex=a;
			}
			if(Input.GetTouch(a).fingerId==rightFingerId)
			{
				rightTouchIndex=a;
			}
		}
		if(rightTouchIndex>-1)
		{
			if(initialPositionRight.x>Input.GetTouch(rightTouchIndex).position.x+turretFactor)
			{
				Tank.turnTurretLeft();
			}
			if(initialPositionRight.x<Input.GetTouch(rightTouchIndex).position.x-turretFactor)
			{
				Tank.turnTurretRight();
			}
		}
		// The vertical and horizontal checks are separate, so a diagonal drag can move and turn in
		// the same frame. With no left finger the ship goes idle, whatever the right finger does.
		if(leftTouchIndex>-1)
		{
			if(initialPositionLeft.y>Input.GetTouch(leftTouchIndex).position.y+moveFactor)
			{
				Tank.moveBackward();
			}
			if(initialPositionLeft.y<Input.GetTouch(leftTouchIndex).position.y-moveFactor)
			{
				Tank.moveForward();
			}
			if(initialPositionLeft.x>Input.GetTouch(leftTouchIndex).position.x+turnFactor)
			{
				Tank.moveLeft();
			}
			if(initialPositionLeft.x<Input.GetTouch(leftTouchIndex).position.x-turnFactor)
			{
				Tank.moveRight();
			}
		}
		else
		{
			Tank.setIdle();
		}
	}
}
