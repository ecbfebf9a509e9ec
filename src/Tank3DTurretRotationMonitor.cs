/*
 * Tracks the turret drill. It sums left-turn amounts until the total drops below -0.25 and then
 * fires OnLeftDone. It then sums right-turn amounts from zero until they pass 0.25 and fires
 * OnRightDone. Right turns are ignored until left is done, and each event fires at most once per
 * component.
 */
using UnityEngine;

public class Tank3DTurretRotationMonitor : MonoBehaviour {

	/// <summary>
	/// Starting with empty delegates lets the events be invoked without a null check.
	/// </summary>
	public static System.Action OnLeftDone = delegate() {};
	public static System.Action OnRightDone = delegate() {};

	private float Left;
	private float Right;

	private bool IsLeftDone = false;
	private bool IsRightDone = false;

	private float LearnThreshold = 0.25f;

	void OnEnable() {
		SingleJoyStickController.OnTurnTurretLeft += OnTurnTurretLeft;
		SingleJoyStickController.OnTurnTurretRight += OnTurnTurretRight;
	}
	
	void OnDisable() {
		SingleJoyStickController.OnTurnTurretLeft -= OnTurnTurretLeft;
		SingleJoyStickController.OnTurnTurretRight -= OnTurnTurretRight;
	}

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTurnTurretLeft(float angle) {
		if(IsLeftDone){
			return;
		}

		Left += angle;

		// Left amounts count as negative: three calls with -0.1 reach -0.3 and finish the step.
		if(Left < -1*LearnThreshold){
			IsLeftDone = true;
			Right = 0;
			OnLeftDone();
		}
	}

	void OnTurnTurretRight(float angle) {
		if(!IsLeftDone || IsRightDone){
			return;
		}

		Right += angle;
		
		if(Right > LearnThreshold){
			IsRightDone = true;
			OnRightDone();
		}
	}
}
