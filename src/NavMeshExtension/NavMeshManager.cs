/*
 * Holds settings only: a mesh material and renderer toggle for the manager, and a display colour
 * for portals.
 */
using UnityEngine;

namespace NavMeshExtension
{
    public class NavMeshManager : MonoBehaviour
    {
        public Material meshMaterial;
        [HideInInspector]
        public bool rendererToggle = true;
    }

    public class PortalObject : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
