/*
 * Copies the island's main mesh onto this object's mesh filter, replacing it every time the island
 * raises its mesh-update event.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class IslandShadow : MonoBehaviour
{
    public Island island;

    private MeshFilter meshFilter;

    private void Awake()
    {
        meshFilter = GetComponent<MeshFilter>();
        island.onMeshUpdate.AddListener(OnIslandMeshUpdate);
    }

    private void OnIslandMeshUpdate(Island island)
    {
        meshFilter.mesh = island.MainMesh;
    }
}
