/*
 * Turns the object around y as the player drags horizontally, scaled by frame time and a
 * sensitivity of 7. Dragging is ignored while paused or disabled. Disabling also hides the
 * workshop camera, and enabling shows it again.
 */
using UnityEngine;


public class WorkshopTouchHandler : MonoBehaviour {
    float currentSensitivity = 7.0f;
    bool isMovementDisabled = false;
    public DragRecognizer drag;


	private float tempX;
	private float tempY;
	
	private float rotationX = 0.0F;


    public GameObject workShopCam;

    void Start()
    {
    } 

    void Update()
    {
    }


    void OnDrag(DragGesture gesture) 
    {
        if (Methods.isPaused())
        {
            return;
        }
        if (isMovementDisabled)
        {
            return;
        }

        // For example, a DeltaMove.x of 20 at 0.02 s per frame adds 20 * 0.14 = 2.8 degrees.
        tempX = gesture.DeltaMove.x * (Time.deltaTime * currentSensitivity);
        rotationX += tempX;

        // rotationX is kept apart from the transform, while x is read back each time and z is
        // forced to 0.
        transform.localEulerAngles = new Vector3(transform.eulerAngles.x, rotationX, 0);
    }

    void OnEnable()
    {
        drag.OnGesture += OnDrag;
    }

    void OnDisable()
    {
        drag.OnGesture -= OnDrag;
    }


    public void enableTouchHandler()
    {
        isMovementDisabled = false;
        workShopCam.SetActive(true);
    }

    public void disableTouchHandler()
    {
        isMovementDisabled = true;
        workShopCam.SetActive(false);
    }
}
