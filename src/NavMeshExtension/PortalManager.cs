using UnityEngine;

namespace NavMeshExtension
{
    /// <summary>
    /// Finds paths on the navigation mesh.
    /// </summary>
    public class PortalManager : MonoBehaviour
    {
        /// <summary>
        /// The corner points of the navigation path from one point to another.
        /// </summary>
        public static Vector3[] GetPath(Vector3 from, Vector3 to)
        {
            NavMeshPath path = new NavMeshPath();
            NavMesh.CalculatePath(from, to, NavMesh.AllAreas, path);
            return path.corners;
        }
    }
}
