using UnityEngine;

public class Turret : MonoBehaviour {
	
	public Bullet bulletPrefab;
	public Transform gun;
	
	void Start () {
		// Pools are made up front so Spawn on click reuses bullets and explosions.
		bulletPrefab.CreatePool ();
		bulletPrefab.explosionPrefab.CreatePool ();
	}
	
	void Update () {
		// Generate a plane that intersects the transform's position with an upwards normal.
		Plane playerPlane = new Plane(Vector3.up, transform.position);
		
		// Generate a ray from the cursor position
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		// Determine the point where the cursor ray intersects the plane.
		// This will be the point that the object must look towards to be looking at the mouse.
		// Raycasting to a Plane object only gives us a distance, so we'll have to take the distance,
		//   then find the point along that ray that meets that distance.  This will be the point
		//   to look at.
		float hitDist = 0.0f;
		// If the ray is parallel to the plane, Raycast will return false.
		if (playerPlane.Raycast (ray, out hitDist)) {
			// Get the point along the ray that hits the calculated distance.
			Vector3 targetPoint = ray.GetPoint(hitDist);

			Vector3 direction = Vector3.Normalize(targetPoint - transform.position);
			
			// Determine the target rotation.  This is the rotation if the transform looks at the target point.
			Quaternion targetRotation = Quaternion.LookRotation(direction);
			
			// Smoothly rotate towards the target point.
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 10 * Time.deltaTime);
			
			// A shot is fired only on frames where the cursor ray meets the plane.
			if (Input.GetMouseButtonDown (0)) {
				bulletPrefab.Spawn(gun.position, gun.rotation);
			}
		}
	}
}
