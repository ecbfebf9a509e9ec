/*
 * Switches the tank between four input schemes. Each click advances a shared static index, and
 * setControl enables the matching controller component, plus the matching NGUI joystick object for
 * joystick schemes, after disableAll has turned every scheme off. The public setControl(int) does
 * the same for a chosen index.
 */
using UnityEngine;

public class TmpJoyControl : MonoBehaviour {
	public GameObject tank;
	public GameObject SingleJoystick;
	public GameObject DoubleJoystick;
	public UILabel controlName;
	/// <summary>
	/// Static, so all instances share it; Start does nothing, so the scheme set up in the scene
	/// stays until the first click or setControl call.
	/// </summary>
	private static int selectionIndex=0;

	// Use this for initialization
	void Start () {
	
	}
	void OnClick () {
		// From 0, the clicks give 1, 2, 3, 0, so the default branch is never reached from here.
		selectionIndex = (++selectionIndex) % 4;
		setControl ();
	}
	void setControl(){
		// Disabling everything first leaves only the chosen scheme active after the switch.
		disableAll ();
		switch (selectionIndex) {
						case 0:
								controlName.text="Control: Keyboard";
								tank.GetComponent<KeyBoardController>().enabled = true;
								break;
								
						case 1:
								controlName.text="Control: 2 Joysticks";
								tank.GetComponent<DoubleJoyStickController> ().enabled = true;
								NGUITools.SetActive (DoubleJoystick, true);
								break;
						case 2:
								controlName.text="Control: Touch";
					
							tank.GetComponent<touchController> ().enabled = true;
								break;
						case 3:
								controlName.text="Control: 1 Joysticks";
								tank.GetComponent<SingleJoyStickController> ().enabled = true;
								NGUITools.SetActive (SingleJoystick, true); 
								break;
						default:
								tank.GetComponent<KeyBoardController>().enabled = true;
								break;
				}
	}
	/// <summary>
	/// Stores sIndex even when it is outside 0–3; such values take the default branch, which
	/// enables the keyboard controller without changing the label.
	/// </summary>
	public void setControl(int sIndex){
		disableAll ();
		selectionIndex = sIndex;
		switch (selectionIndex) {
		case 0:
			controlName.text="Control: Keyboard";
			tank.GetComponent<KeyBoardController>().enabled = true;
			break;
			
		case 1:
			controlName.text="Control: 2 Joysticks";
			tank.GetComponent<DoubleJoyStickController> ().enabled = true;
			NGUITools.SetActive (DoubleJoystick, true);
			break;
		case 2:
			controlName.text="Control: Touch";
			
			tank.GetComponent<touchController> ().enabled = true;
			break;
		case 3:
			controlName.text="Control: 1 Joysticks";
			tank.GetComponent<SingleJoyStickController> ().enabled = true;
			NGUITools.SetActive (SingleJoystick, true);
			break;
		default:
			tank.GetComponent<KeyBoardController>().enabled = true;
			break;
		}
	}
	void disableAll(){
		tank.GetComponent<SingleJoyStickController> ().enabled = false;
		NGUITools.SetActive (SingleJoystick, false); 
		tank.GetComponent<DoubleJoyStickController> ().enabled = false;
		NGUITools.SetActive (DoubleJoystick, false);
		tank.GetComponent<touchController> ().enabled = false;
		tank.GetComponent<KeyBoardController>().enabled = false;
	}
}
