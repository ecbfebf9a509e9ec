/*
 * Makes the object bob 0.35 units up and down and tilt slightly on x, both ping-ponging over 3 s
 * with sine easing.
 */
using UnityEngine;

public class HangerShip : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		iTween.MoveBy(gameObject, iTween.Hash("y", 0.35f,"looptype",iTween.LoopType.pingPong,"time", 3f,"easetype",iTween.EaseType.easeInOutSine));
		iTween.RotateBy(gameObject, iTween.Hash("x", -0.0013f,"looptype",iTween.LoopType.pingPong,"time", 3f,"easetype",iTween.EaseType.easeInOutSine));
	}
	
}
