/*
 * Each frame after Update, shows SmoothFollow's static height and distance rounded to one decimal,
 * e.g. 2.37 → 23.7 → 24 → 2.4.
 */
using UnityEngine;

public class tmpCamControl : MonoBehaviour {
	public GameObject heightLabel;
	public GameObject distanceLabel;
	// Update is called once per frame
	void LateUpdate () {
		heightLabel.GetComponent<UILabel> ().text = "height: " + Mathf.Round (SmoothFollow.height * 10) / 10;
		distanceLabel.GetComponent<UILabel> ().text = "dist: " + Mathf.Round (SmoothFollow.distance * 10) / 10;
	}
}
