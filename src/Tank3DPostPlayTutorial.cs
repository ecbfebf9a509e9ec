/*
 * Walks the player through a first upgrade in the store. Start opens the upgrade section after 0.3
 * seconds and hides the panel's dismiss button. It then shows StoreEnforcer with a typed hint.
 * Each store event hides the current enforcer and shows the next one: upgrade, then confirmation,
 * then the levels hint and the dismiss button, 3 seconds after confirming. Playing from the store
 * switches the tutorial off. While enabled, it disables the back button and turns off the menu's
 * fire.
 */
using UnityEngine;
using System.Collections;

public class Tank3DPostPlayTutorial : MonoBehaviour {

	public Transform UpgradePanelDismissButton;
	public Transform StoreEnforcer;
	public Transform TurretEnforcer;
	public Transform EngineEnforcer;
	public Transform UpgradeEnforcer;
	public Transform UpgradeConfirmationEnforcer;
	public Transform BackEnforcer;
	public Transform LevelsEnforcer;
	public Transform Level2Enforcer;


	public MainMenu menuScript;

	private int id = 0;

	private bool AvoidTurret = false;

	void OnEnable() {
		MainMenu.OnUpgradePressedEvent += OnStorePressed;
		NewStoreScript.UpgradeMainEvent += OnUpgradePressed;
		NewStoreScript.UpgradeWithCashEvent += OnUpgradeWithCashPressed;
		NewStoreScript.UpgradeWithCashConfirmEvent += OnUpgradeWithCashConfirmPressed;
		MainMenu.OnBackPressed += OnBackPressed;
		MainMenu.OnPlayFromStore += OnLevelsPressed;

		Constants.isBackButtonDisabled = true;
		menuScript.disableFire();
	}

	void OnDisable() {
		MainMenu.OnUpgradePressedEvent -= OnStorePressed;
		NewStoreScript.UpgradeMainEvent -= OnUpgradePressed;
		NewStoreScript.UpgradeWithCashEvent -= OnUpgradeWithCashPressed;
		NewStoreScript.UpgradeWithCashConfirmEvent -= OnUpgradeWithCashConfirmPressed;
		MainMenu.OnBackPressed -= OnBackPressed;
		MainMenu.OnPlayFromStore -= OnLevelsPressed;
		Constants.isBackButtonDisabled = false;
	}

	void OnStorePressed() {
	}
	
	void OnTurretPressed() {
	}
	
	void OnEnginePressed() {
	}

	void OnUpgradeWithCashConfirmPressed() {
		UpgradeConfirmationEnforcer.gameObject.SetActive(false);
		// DelayedInvoke runs by name 3 seconds after the purchase is confirmed, bringing back the
		// dismiss button.
		Invoke("DelayedInvoke", 3);
	}

	void DelayedInvoke() {
		UpgradePanelDismissButton.gameObject.SetActive(true);
		ActivateObject(LevelsEnforcer, "Perfect! Now lets get back to missions.", 30);
	}

	void OnUpgradeWithCashPressed() {
		UpgradeEnforcer.gameObject.SetActive(false);
		UpgradeConfirmationEnforcer.gameObject.SetActive(true);
	}
	
	void OnUpgradePressed() {
		StoreEnforcer.gameObject.SetActive(false);
		ActivateObject(UpgradeEnforcer, "Click Armor upgrade to boost Ship's armor.", 30);
	}

	void OnBackPressed() {

	}

	void OnLevelsPressed() {
		// Deactivating runs OnDisable, which removes every handler and clears isBackButtonDisabled
		// before the next line sets it again.
		this.gameObject.SetActive(false);
		Constants.isBackButtonDisabled = false;
	}
	
	IEnumerator Start () {

		yield return new WaitForSeconds(0.3f);
		menuScript.MoveToUpgradeSection(Constants.UpgradeSuggestionType, false, true);
		UpgradePanelDismissButton.gameObject.SetActive(false);

		yield return new WaitForSeconds(0.9f);
		
		ActivateObject(StoreEnforcer,  "We can also increase strength of our ship by upgrading them. Lets do some upgrades! Click the upgrade button to do so.", 20);


	}
	
	void Update () {
	
	}

	/// <summary>
	/// The message goes only to the first TextMesh under the object whose text is empty, so text
	/// that is already shown stays untouched.
	/// </summary>
	void ActivateObject(Transform objectToActivate, string str, int width) {
		objectToActivate.gameObject.SetActive(true);
		TextMesh[] texts = objectToActivate.GetComponentsInChildren<TextMesh>();
		foreach(TextMesh text in texts){
			if(text.text.Equals(string.Empty)){
				SetText(text, str, width);
				break;
			}
		}
	}
	
	void SetText(TextMesh text, string str, int width) {
		StartCoroutine(AnimateText(text, Constants.ResolveTextSize(str, width), 28 ));
	}
	
	/// <summary>
	/// Reveals one character every 1/28 second. width only affects the string returned by
	/// ResolveTextSize, not the speed.
	/// </summary>
	IEnumerator AnimateText(TextMesh text, string str, int speed) {
		int length=1;
		while (length<=str.Length) {
			text.text = str.Substring(0, length++);
			yield return new WaitForSeconds(1.0f/speed);
		}
	}
}
