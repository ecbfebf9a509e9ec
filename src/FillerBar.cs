/*
 * Scales a bar's x axis to where a value falls between min and max, clamped to the range 0 to 1.
 * One overload takes the value directly and tweens the scale over half a second. The other two
 * parse the value from valueText, reading only the part before any '+', and set the scale at once;
 * one of them fills from the opposite end as 1 - scale + defaultScale.
 */
using UnityEngine;

public class FillerBar : MonoBehaviour {

	// Use this for initialization
	public float min;
	public float max;
	public float value;
	public float defaultScale=0;

	public TextMesh valueText;

	public FillerBar () : base ()
	{
	}
	void Start () {
	}
	
	public void updateBar (float pValue) {
		
		value = pValue;
		float distance = max - min;
		if(distance == 0)
			return;
		// Example: min 0, max 200 and value 50 give 0.25; values past max stop at 1 and values at
		// or below min give 0.
		float scale = (value - min) / distance;
		if (scale > 1)
			scale = 1;
		if (scale <= 0)
			scale = 0;

		iTween.ScaleTo(this.gameObject,new Vector3(scale,this.transform.localScale.y,this.transform.localScale.z),0.5f);

	}
	public void updateBar()
	{
		if(valueText.text.Contains("+"))
		{
			value = float.Parse(valueText.text.Substring(0,valueText.text.IndexOf("+")));
		}
		else
		{
			value = float.Parse(valueText.text);
		}

		float distance = max - min;
		if(distance == 0)
			return;
		float scale = (value - min) / distance;
		if (scale > 1)
			scale = 1;
		if (scale <= 0)
			scale = defaultScale;
		this.transform.localScale=new Vector3(scale,this.transform.localScale.y,this.transform.localScale.z);
		
	}
	
	public void updateBar(bool inverse)
	{
		if(valueText.text.Contains("+"))
		{
			value = float.Parse(valueText.text.Substring(0,valueText.text.IndexOf("+")));
		}
		else
		{
			value = float.Parse(valueText.text);
		}
		
		float distance = max - min;
		if(distance == 0)
			return;
		float scale = (value - min) / distance;
		if (scale > 1)
			scale = 1;
		if (scale <= 0)
			scale = 0;
		this.transform.localScale=new Vector3(1 - scale + defaultScale ,this.transform.localScale.y,this.transform.localScale.z);
		
	}


}
