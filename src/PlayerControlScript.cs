using UnityEngine;

/// <summary>
/// Movement lock of the player ship (PlayerScript.controlScript); the HUD tutorial clears it once
/// the player has read the movement instructions.
/// </summary>
public class PlayerControlScript : MonoBehaviour
{
	public bool isMovementDisabled;
}
