// Stand-in for the engine's UnityEngine.Networking NetworkManager and NetworkStartPosition: the
// manager is the singleton once it wakes and hands out the scene's start points in turn.
namespace UnityEngine.Networking
{
	public class NetworkStartPosition : MonoBehaviour
	{
	}

	public class NetworkManager : MonoBehaviour
	{
		public static NetworkManager singleton;

		int m_StartPositionIndex;

		void Awake()
		{
			singleton = this;
		}

		// The next of the live NetworkStartPositions, round robin; null when the scene has none.
		public Transform GetStartPosition()
		{
			NetworkStartPosition[] points = Object.FindObjectsOfType<NetworkStartPosition>();
			if (points.Length == 0)
				return null;
			if (m_StartPositionIndex >= points.Length)
				m_StartPositionIndex = 0;
			return points[m_StartPositionIndex++].transform;
		}
	}
}
