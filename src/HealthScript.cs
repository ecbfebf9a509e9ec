using UnityEngine;

/// <summary>
/// Draws a small health bar above the object's screen position with immediate-mode GUI.
/// </summary>
public class HealthScript : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	}
	
	public Vector2 positionOffset;

	public Texture2D bgTexture;
	public Texture2D barTexture;
	const float width = 28f;
	const float height = 4f;
	float health = 0f;
	void OnGUI()
	{
        if (Constants.isGameOver)
        {
            return;
        }
		Vector3 pos =Camera.main.WorldToScreenPoint(transform.position);
		// Behind the camera the point would come out mirrored.
		if (pos.z < 0)
		{
			return;
		}
		// Screen space has Y going up and GUI space has Y going down, so the point is flipped.
		pos.y = Screen.height - pos.y;
         
                          //for the health bar background texture
		GUI.DrawTexture(new Rect(pos.x + positionOffset.x, pos.y + positionOffset.y, width, 8), bgTexture, ScaleMode.ScaleAndCrop, true, 0f);
                            //for the health bar texture
		
		GUI.DrawTexture(new Rect(pos.x + positionOffset.x, pos.y + positionOffset.y + 2, width*health, height), barTexture, ScaleMode.ScaleAndCrop, true, 0f);
	}

	/// <summary>
	/// Expects a 0..1 fraction, since the bar width is 28 * health; negative input is clamped to 0
	/// but values above 1 are not capped.
	/// </summary>
	public void setHealth(float pHealth)
	{
       if(pHealth<=0)
	   {
		    health = 0;   
		}
	   else
	   { 
	     health = pHealth;
	   }
	}
}
