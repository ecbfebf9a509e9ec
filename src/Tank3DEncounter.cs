using UnityEngine;

public class Tank3DEncounter : MonoBehaviour {

	public int Id;

	public static System.Action<int> OnTankEncounter;

	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Only the player's collider counts, once: trigger messages still reach a disabled script. The
	/// Id tells listeners which checkpoint was reached.
	/// </summary>
	void OnTriggerEnter(Collider other) {

		if(this.enabled && other.CompareTag("PlayerTank")){

			if(OnTankEncounter != null){
				OnTankEncounter(Id);
			}

			this.enabled = false;
		}

	}

	void OnTriggerExit(Collider other) {

	}

	void OnTriggerStay(Collider other) {

	}
}
