using UnityEngine;

public class RectScript : MonoBehaviour 
{
	private Rect aimRect;
	public float width;
	public float height;
	public GameObject cubePos;
	public Vector3 newPos;
	// Use this for initialization
	void Start () 
	{
		// Centred on screen, e.g. a 200x100 box on a 1920x1080 screen starts at (860, 490).
		aimRect = new Rect(Screen.width / 2 - width / 2, Screen.height / 2 - height / 2, width, height);
	}
	
	void OnGUI () 
	{
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(cubePos.transform.position);
		screenPoint.y = Screen.height - screenPoint.y;//As the point origin from WorldToScreenPoint is at the bottom left of the screen,invert it
		
		if (aimRect.Contains(screenPoint)) 
		{
			GUI.Box(aimRect, "Box In Rect");
		}
		else 
		{
			GUI.Box(aimRect, "This is a title");
		}
	}
}
