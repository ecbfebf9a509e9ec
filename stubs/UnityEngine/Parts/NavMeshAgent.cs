// Stand-in for the Unity engine: NavMeshAgent (no navigation mesh: once given a destination, the agent moves its object straight toward it at its speed).
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		public float baseOffset;
		public float speed = 3.5f;

		bool hasDestination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasDestination = true;
			return true;
		}

		// Our own, called by the frame loop after Update: each enabled agent with a destination
		// moves its object toward it.
		internal static void Move(float dt)
		{
			foreach (NavMeshAgent agent in Object.FindObjectsOfType<NavMeshAgent>())
			{
				if (!agent.enabled || !agent.hasDestination)
					continue;
				Vector3 way = agent.destination - agent.transform.position;
				float step = agent.speed * dt;
				agent.transform.position = way.magnitude <= step ? agent.destination : agent.transform.position + way.normalized * step;
			}
		}
	}
}
