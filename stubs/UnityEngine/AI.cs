// Stand-in for UnityEngine.AI navigation: no NavMesh is baked here (it lives in the scenes), so
// paths are never found and rays stop where they start.
namespace UnityEngine.AI
{
	public enum NavMeshPathStatus { PathPartial = 1, PathInvalid = 2 }

	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
	}

	public sealed class NavMeshPath
	{
		Vector3[] m_corners = new Vector3[0];
		public Vector3[] corners { get { return m_corners; } }
		public NavMeshPathStatus status { get; private set; } = NavMeshPathStatus.PathInvalid;
		public void ClearCorners() { m_corners = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }
	}

	public static class NavMesh
	{
		static readonly string[] s_areas = { "Walkable", "Not Walkable", "Jump" };
		public static int GetAreaFromName(string areaName) { return System.Array.IndexOf(s_areas, areaName); }
		[System.Obsolete] public static int GetNavMeshLayerFromName(string layerName) { return GetAreaFromName(layerName); }

		/// <summary>
		/// This always fails and leaves no corners, while Unity searches the baked NavMesh for a
		/// path.
		/// </summary>
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.ClearCorners();
			return false;
		}
		/// <summary>
		/// This always reports a hit at the start, while Unity returns true only when the ray is
		/// blocked.
		/// </summary>
		public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return true;
		}
		public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return false;
		}
	}
}
