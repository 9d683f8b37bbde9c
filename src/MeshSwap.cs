/*
 * Swaps the mesh drawn by this object's SkinnedMeshRenderer: V shows the equipment renderer's
 * mesh, and B restores the mesh cached at Start.
 */
using UnityEngine;

public class MeshSwap : MonoBehaviour
{
    public  SkinnedMeshRenderer skinnedMeshRenderer;
    public  SkinnedMeshRenderer equipmentMesh;
    public Mesh cacheMesh;
    void Start()
    {
        // This replaces any renderer assigned in the inspector, so the renderer must sit on this
        // same GameObject.
        skinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
        cacheMesh = skinnedMeshRenderer.sharedMesh;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.V))
        {
            skinnedMeshRenderer.sharedMesh = equipmentMesh.sharedMesh;
      
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            skinnedMeshRenderer.sharedMesh = cacheMesh;

        }
    }
}
