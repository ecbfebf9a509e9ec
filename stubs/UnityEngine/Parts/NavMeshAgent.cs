// Stand-in for the Unity engine: NavMeshAgent (keeps its destination and settings; nothing navigates).
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		public float baseOffset;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}
	}
}
