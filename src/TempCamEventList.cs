/*
 * On click, this button's own GameObject name picks which static SmoothFollow setting to nudge by
 * 0.1; any other name does nothing.
 */
using UnityEngine;

public class TempCamEventList : MonoBehaviour {
	
	void OnClick () {
				if (gameObject.name.Equals ("decD")) {
						SmoothFollow.distance -= 0.1f;

				} else if (gameObject.name.Equals ("incD")) {
						SmoothFollow.distance += 0.1f;
				} else if (gameObject.name.Equals ("decH")) {
						SmoothFollow.height -= 0.1f;
				} else if (gameObject.name.Equals ("incH")) {
						SmoothFollow.height += 0.1f;
				}
		}
}
