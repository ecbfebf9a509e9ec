using UnityEngine;

public class MyNPCScript : MonoBehaviour {
	
	NavMeshAgent agent;
	
	// Use this for initialization
	void Start () 
	{
		agent = GetComponent<NavMeshAgent>();	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0)	)
		{
			//ScreenPoint cast a ray from the screen where we click on mouse in to the world
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// Only ground within 300 units of the camera becomes a destination; clicks beyond it
			// are ignored.
			if( Physics.Raycast(ray, out hit,300))
			{
				Debug.Log(hit.point);
				agent.SetDestination(hit.point);
			}
		}
	}
}
