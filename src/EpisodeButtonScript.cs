/*
 * Below unlockLevel, Start disables the button's collider and shows the required level and a lock
 * sprite.
 */
using UnityEngine;

public class EpisodeButtonScript : MonoBehaviour {

	// Use this for initialization
	public TextMesh text;
	public GameObject lockSprite;
	public int unlockLevel = 5;
	void Start () {
		if(PreferenceManager.getXP_LEVEL() < unlockLevel)
		{
			this.collider.enabled = false;
			text.text = "UNLOCK AT LEVEL "+unlockLevel;
			lockSprite.SetActive(true);
		}
	}
	

	}
