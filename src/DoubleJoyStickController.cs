/*
 * Each frame, reads two on-screen joysticks and turns their force and direction into commands on
 * the tank. The turret stick only turns the turret, and the tank stick drives movement. Because
 * each axis is checked separately, a diagonal push can issue one forward or back call and one left
 * or right call in the same frame.
 */
using UnityEngine;
public class DoubleJoyStickController : MonoBehaviour {

    /// <summary>
    /// Force under 20 sets idle. From 20 up, y must pass ±50 or x pass ±60 before any move is
    /// issued.
    /// </summary>
    private const float touchForce=20.0f;
    private const float touchX=60.0f;
    private const float touchY=50.0f;
    /// <summary>
    /// The turret turns only when force is above 30 and x is beyond ±30.
    /// </summary>
    private const float touchForceTurret=30.0f;
	private const float touchXTurret=30.0f;
    //JoyStick controller for the tank
	public UMJDemo_Joystick TankControlJoyStick;
	public UMJDemo_Joystick TurretControlJoyStick;
	public ShipController Tank=null;
	void Update(){
        //Only Left-Right controls for turret take into account
        if (TurretControlJoyStick.JSK_TouchForce > touchForceTurret)
        {

            //Turning control
            if (TurretControlJoyStick.JSK_Direction.x > touchXTurret)
            {
				Tank.turnTurretRight();
            }
            else
                if (TurretControlJoyStick.JSK_Direction.x < -touchXTurret)
                {
					Tank.turnTurretLeft();
                }
        }


        if (TankControlJoyStick.JSK_TouchForce < touchForce)
        { 
			Tank.setIdle();
        }
        else
	    {
            //Forward , Left , right , back are based on x,y direction of the Joy stick core
            if (TankControlJoyStick.JSK_Direction.y > touchY)
            {
				Tank.moveForward();
            }
            // With force at least 20 and y between -50 and 50, no forward or back call is made,
            // and the tank is not set idle either.
            if (TankControlJoyStick.JSK_Direction.y < -touchY)
            {
				Tank.moveBackward();
            }
            if (TankControlJoyStick.JSK_Direction.x > touchX)
            {
				Tank.moveRight();
            }
            if (TankControlJoyStick.JSK_Direction.x < -touchX)
            {
				Tank.moveLeft();
            }
           

        }
    }
}
