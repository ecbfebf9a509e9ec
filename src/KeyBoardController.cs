using UnityEngine;

public class KeyBoardController : MonoBehaviour 
{
    /*[DESC]:
     * this is a class that was implemented for the keyboard
     * input, it take key inputs and rotates the cannons and
     * the tank itself*/
    //script cotrolls tank movement and cannon rotations
    //use this for devices WITH keyboards
	public ShipController Tank=null;

    void Update() 
	{
		// Fires once per key press; the camera shake comes before the rocket.
		if (Input.GetKeyDown(KeyCode.Space))
		{
			GameObject.FindGameObjectWithTag("cameraholder").GetComponent<CameraEffects>().fireShakeCamera();
			Tank.fireRocket();
		}
		
		
		if (Input.GetKey(KeyCode.A)) //turn turret cannon left
		{
			Tank.turnTurretLeft();
		}
		
		if (Input.GetKey(KeyCode.D)) //turn turret cannon right
		{
			Tank.turnTurretRight();
		}
		
		// Releasing any arrow key sets idle, before the held-key checks below re-apply movement
		// this same frame.
		if (Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
		{
			Tank.setIdle();
		}
		
		// Each arrow is checked separately, so two held arrows combine.
		if (Input.GetKey(KeyCode.UpArrow))
		{
			Tank.moveForward();
			
		}
		
		if (Input.GetKey(KeyCode.DownArrow))
		{
			Tank.moveBackward();
			
		}
		
		if (Input.GetKey(KeyCode.RightArrow))
		{
			Tank.moveRight();
			
		}
		
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			Tank.moveLeft();
			
		}
    }
}
