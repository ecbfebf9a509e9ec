/*
 * Cycles a scene-wide colour preset on each click by writing a skybox tint, an ocean top colour
 * and a label name. Start applies the current preset, and OnClick advances it before applying it
 * again.
 */
using UnityEngine;

public class TempEnvColor : MonoBehaviour {
	public Material matOcean;
	public Material matSkybox;
	public UILabel dispName;
	/// <summary>
	/// Divisor that turns 0–255 channel values into Unity's 0–1 range, e.g. 128 / 255 ≈ 0.502.
	/// </summary>
	private float div = 255;
	/// <summary>
	/// Static, so every instance shares one preset index and it keeps its value when a scene is
	/// reloaded.
	/// </summary>
	private static int curr = 1;
	private int totalShades = 6;
	// Use this for initialization
	void Start () {
		setEnv ();
	}
	
	void OnClick () {
		// Advances and then wraps: from 1, the clicks give 2, 3, 4, 5, 0, 1, and 0 falls to the
		// final else branch.
		curr = (++curr) % totalShades;
		setEnv ();
	}
	private void setEnv(){
		if (curr == 1) {
			matSkybox.SetColor ("_Tint", new Color (128 / div, 128 / div, 128 / div, 1));
			matOcean.SetColor ("_TopColor", new Color (64 / div, 128 / div, 192 / div, 1));
			dispName.text="sunny";
		} else if (curr == 2) {
			matSkybox.SetColor ("_Tint", new Color (180 / div, 119 / div, 119 / div, 1));
			matOcean.SetColor ("_TopColor", new Color (158 / div, 100 / div, 100 / div, 1));
			dispName.text="devils evening";
		} else if (curr == 3) {
			matSkybox.SetColor ("_Tint", new Color (197 / div, 151 / div, 106 / div, 1));
			matOcean.SetColor ("_TopColor", new Color (188 / div, 161 / div, 124 / div, 1));
			dispName.text="pale water";
		} else if (curr == 4) {
			matSkybox.SetColor ("_Tint", new Color (31 / div, 114 / div, 184 / div, 1));
			matOcean.SetColor ("_TopColor", new Color (36 / div, 58 / div, 176 / div, 1));
			dispName.text="open ocean";
		} else if (curr == 5) {
			matSkybox.SetColor ("_Tint", new Color (193 / div, 124 / div, 60 / div, 1));
			matOcean.SetColor ("_TopColor", new Color (193 / div, 124 / div, 60 / div, 1));
			dispName.text="dusk";
		} else {
			matSkybox.SetColor ("_Tint", new Color (0 / div, 0 / div, 0 / div, 0));
			matOcean.SetColor ("_TopColor", new Color (0 / div, 0 / div, 0 / div, 0));
			dispName.text="night";
		}
	}

}
