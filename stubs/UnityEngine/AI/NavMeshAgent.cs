// Stand-in for the engine's UnityEngine.AI.NavMeshAgent. There is no navigation mesh: while not
// stopped, the agent walks in a straight line over the ground (its own height kept) toward its
// destination at speed, facing the way it walks, until it is within stoppingDistance.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		Vector3 m_Destination;
		bool m_HasDestination;

		public float speed = 3.5f;
		public float stoppingDistance;
		public bool isStopped;

		public Vector3 destination
		{
			get { return m_HasDestination ? m_Destination : transform.position; }
			set { SetDestination(value); }
		}

		// Distance left on the ground to the destination; 0 when none was set.
		public float remainingDistance
		{
			get { return m_HasDestination ? ToDestination().magnitude : 0f; }
		}

		public bool SetDestination(Vector3 target)
		{
			m_Destination = target;
			m_HasDestination = true;
			return true;
		}

		Vector3 ToDestination()
		{
			Vector3 position = transform.position;
			return new Vector3(m_Destination.x - position.x, 0f, m_Destination.z - position.z);
		}

		internal override void HostUpdate()
		{
			if (isStopped || !m_HasDestination)
				return;
			Vector3 toDestination = ToDestination();
			float distance = toDestination.magnitude;
			if (distance <= stoppingDistance || distance == 0f)
				return;
			float step = Mathf.Min(speed * Time.deltaTime, distance);
			transform.position = transform.position + toDestination * (step / distance);
			transform.rotation = Quaternion.LookRotation(toDestination);
		}
	}
}
