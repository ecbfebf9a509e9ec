using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Movement lock of the player ship (PlayerScript.controlScript). While isMovementDisabled is set,
/// the drive schemes on the ship are switched off and the ship is left idle; clearing it switches
/// back on the schemes it turned off.
/// </summary>
public class PlayerControlScript : MonoBehaviour
{
	private bool movementDisabled;
	private List<Behaviour> lockedSchemes = new List<Behaviour>();

	public bool isMovementDisabled
	{
		get { return movementDisabled; }
		set
		{
			if (value == movementDisabled)
			{
				return;
			}
			movementDisabled = value;
			if (movementDisabled)
			{
				lockSchemes();
			}
			else
			{
				unlockSchemes();
			}
		}
	}

	void lockSchemes()
	{
		Behaviour[] schemes = { GetComponent<SingleJoyStickController>(), GetComponent<DoubleJoyStickController>(),
			GetComponent<touchController>(), GetComponent<KeyBoardController>() };
		foreach (Behaviour scheme in schemes)
		{
			if (scheme != null && scheme.enabled)
			{
				scheme.enabled = false;
				lockedSchemes.Add(scheme);
			}
		}

		// The schemes leave their last input on the ship, so it is cleared here.
		ShipController ship = GetComponent<ShipController>();
		ship.setIdle();
		ship.ControlChanged(Vector3.zero);
	}

	void unlockSchemes()
	{
		foreach (Behaviour scheme in lockedSchemes)
		{
			scheme.enabled = true;
		}
		lockedSchemes.Clear();
	}
}
