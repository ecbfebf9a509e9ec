/*
 * On start, runs an endless back-and-forth tween, each leg lasting half a second. It either scales
 * to ScaleFactor or, when scaling is off, moves by TranslationVector; scaling wins if both flags
 * are set.
 */
using UnityEngine;

public class Tank3DTutorialPointerAnimation : MonoBehaviour {

	public bool IsScaleAnimation;
	public bool IsTranslationAnimation;

	public Vector3 TranslationVector;
	public float ScaleFactor;

	void Start () {
		if(IsScaleAnimation){
			LeanTween.scale(this.gameObject, (Vector2.one*ScaleFactor), 0.5f).setLoopPingPong();
		}
		else if(IsTranslationAnimation){
			LeanTween.moveLocal(this.gameObject, this.transform.localPosition+TranslationVector, 0.5f).setLoopPingPong();
		}

	}
	
	void Update () {
	
	}
}
