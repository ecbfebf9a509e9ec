/*
 * Turns input into ShipController calls. Each Update passes the latest CNJoystick drag to
 * ControlChanged and then clears it, so a frame without a move event sends zero drive. Separately,
 * one free finger, or the left mouse button on Windows, is tracked, and its horizontal drag per
 * frame turns the turret and raises the static turn events. The joystick's own finger, reported
 * through FingerTouchedRefEvent, is skipped. The joystick handlers are attached in OnEnable and
 * detached in OnDisable.
 */
using UnityEngine;
using System;

public class SingleJoyStickController : MonoBehaviour {
	private const float touchForce = 0.1f;
	private const float touchX = 60.0f;
	private const float touchY = 50.0f;
	private const float turretTorque = 15.0f;

	public CNJoystick joystick;
	public ShipController Tank;
	public GameObject TankBody;
	/// <summary>
	/// Raised with the signed share of the drag: 0 to 1 for right and -1 to 0 for left, while the
	/// tank itself receives the positive magnitude. The empty default delegate lets Invoke run with
	/// no subscriber.
	/// </summary>
	public static Action<float> OnTurnTurretLeft = delegate(float a) { };
	public static Action<float> OnTurnTurretRight = delegate(float a) { };
	/// <summary>
	/// Finger id of the touch steering the turret, or -1 when no finger does.
	/// </summary>
	int myFingerId = -1;
	
	private GameObject turret;
	private float turretY;
	private bool isJoystickTouch;
	private Touch joystickFinger;
	private Vector3 DragVector;
	
	private float PreviousY;
	private float PreviousX;
	private float DirectionX;
	private float DirectionY;
	Tank3DSoundManager soundManager;
	
	float lastVal = 0;

    void OnFingerLifted() {
        isJoystickTouch = false;
    }

    void OnFingerTouched() {
        isJoystickTouch = true;
    }

    /// <summary>
    /// If the joystick claims the finger the turret was tracking, turret tracking is dropped, so
    /// one finger cannot drive both.
    /// </summary>
    void OnTouchReference( Touch joyTouch) {
        joystickFinger = joyTouch;
        if (myFingerId == joyTouch.fingerId) {
            myFingerId = -1;
        }
    }

	void OnEnable() {
		if(joystick == null)
			joystick = UnityEngine.Object.FindObjectOfType<CNJoystick>();

		if(joystick == null)
			return;

		joystick.JoystickMovedEvent += OnMove;

        joystick.FingerTouchedEvent += OnFingerTouched;
        joystick.FingerLiftedEvent += OnFingerLifted;
        joystick.FingerTouchedRefEvent += OnTouchReference;
	}
	
	void OnDisable() {
		if(joystick == null)
			return;

		joystick.JoystickMovedEvent -= OnMove;

        joystick.FingerTouchedEvent -= OnFingerTouched;
        joystick.FingerLiftedEvent -= OnFingerLifted;
        joystick.FingerTouchedRefEvent -= OnTouchReference;
	}

    public void ResetControls() {
        OnEnable();
    }
	
	/// <summary>
	/// Only the last vector before the next Update survives, and Update consumes it once.
	/// </summary>
	void OnMove(Vector3 dragVector)
	{
		DragVector = dragVector;
	}
	
	void Start() {
		turret = Tank.toFollow;
		turretY = turret.transform.rotation.eulerAngles.y;
		
		
		soundManager = UnityEngine.Object.FindObjectOfType<Tank3DSoundManager>();
		joystick = UnityEngine.Object.FindObjectOfType<CNJoystick>();
	}
	
	Vector3 lastTouchPosition;
	bool isMouseDown = false;
	

    /// <summary>
    /// While paused nothing runs, including ControlChanged, and the stored drag waits for the next
    /// unpaused frame.
    /// </summary>
    void Update() {

        if(Methods.isPausedVar){
            return;
        }

        Tank.ControlChanged(DragVector);
        lastVal = DragVector.y;
        DragVector = Vector3.zero;
						
        Vector3 dragVector = Vector3.zero;
		
		// On Windows the left mouse button stands in for a touch; its motion is ignored while the
		// joystick is held.
		if(Application.platform == RuntimePlatform.WindowsEditor
            || Application.platform == RuntimePlatform.WindowsPlayer) {
            if(Input.GetMouseButtonDown(0)) {
                isMouseDown = true;
                lastTouchPosition = Input.mousePosition;
            }
            
            if(Input.GetMouseButtonUp(0)) {
                if(isMouseDown) {
                    isMouseDown = false;
                }
            }
            if(isMouseDown){
                if(!isJoystickTouch) {
                    dragVector = Input.mousePosition - lastTouchPosition;
                    lastTouchPosition = Input.mousePosition;
                }
            }
		} else {
        int fingerCount = Input.touchCount;
        if(fingerCount > 0) {

            // With no owner, the first non-joystick finger in its Began phase this frame takes
            // control. Fingers already resting on the screen never qualify.
            if (myFingerId == -1) {
                for (int i = 0;i < fingerCount;i++)
                {
                    var touch = Input.GetTouch(i);
                    
                    if (isJoystickTouch) {
                        if (touch.fingerId == joystickFinger.fingerId) {
                            continue;
                        }
                    } 
                    
                    if(touch.phase == TouchPhase.Began)
                    {
                        isMouseDown = true;
                        lastTouchPosition = touch.position;
                        myFingerId =touch.fingerId;
                        break;
                    }
                }
                } else {
                    
                    // With an owner, an Ended or Canceled phase on that finger releases it.
                    for (int i = 0;i < fingerCount;i++)
                    {
                        var touch = Input.GetTouch(i);
                        if(isJoystickTouch) {
                            if(touch.fingerId == joystickFinger.fingerId) {
                                continue;
                            }
                        }
                        if(myFingerId == touch.fingerId){
                        
                            if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
                            
                                isMouseDown = false;
                                myFingerId = -1 ;
                                break;
                            }
                        }
                
                    }
                    // A finger gone without an ended phase gives up turret control too.
                    if (myFingerId != -1 && FindMyTouchIndex() == -1) {
                        isMouseDown = false;
                        myFingerId = -1;
                    }
                    if (myFingerId != -1) {
                        // touchIndex is valid here, since the check above has already released any
                        // finger that vanished.
                        int touchIndex = FindMyTouchIndex();
                        var touch = Input.GetTouch(touchIndex);
                        Vector3 nextTouch = touch.position;
                        // The drag is the pixel movement since the previous frame, or since
                        // touch-down on the first frame.
                        dragVector = nextTouch - lastTouchPosition;
                        lastTouchPosition = nextTouch;
                    }
               
                }
            } else {
                isMouseDown = false;
                myFingerId = -1;
          
            }
        }
        
        // A move of more than one pixel turns the turret by the drag as a share of a quarter of
        // the screen width, capped at 1. On a 1280-pixel screen, a 64-pixel drag gives 64 / 320 =
        // 0.2, which ShipController turns into 0.1 degrees at its default turretTorque.
        if(dragVector.x > 1f || dragVector.x < -1f) {
            
            if(dragVector.x > 0) {
                float r = Mathf.Clamp(dragVector.x / (Screen.width / 4f), 0.0f, 1.0f);
                Tank.turnTurretRight(r);
                OnTurnTurretRight.Invoke(r);
            }
            else {
                float l = Mathf.Clamp(dragVector.x / (Screen.width / 4f), -1.0f, 0.0f);
                Tank.turnTurretLeft(-l);
                OnTurnTurretLeft.Invoke(l);
            }
        }
	}
	
	int FindMyTouchIndex()
	{
		int fingerCount = Input.touchCount;
		for(int i=0;i<fingerCount;i++)
    	{
			Touch touch = Input.GetTouch(i);
			if(touch.fingerId == myFingerId)
			{
				return  i;
			}
		}
		// -1 when the finger is no longer on screen; Update then releases the turret.
		return -1;
	}
}
