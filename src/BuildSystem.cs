/*
 * Places a copy of the assigned block where a ray cast forward from the shooting point hits a
 * collider, once per left mouse press.
 */
using UnityEngine;

public class BuildSystem : MonoBehaviour
{
    public Transform shootingPoint;
    public GameObject blockObject;

    private void Update()
    {
        if (blockObject != null && Input.GetMouseButtonDown(0))
    {
        BuildBlock(blockObject);
    }
    }
    private void BuildBlock(GameObject block)
    {
        RaycastHit _hit;
        if (Physics.Raycast(shootingPoint.position, shootingPoint.forward, out _hit))
        {
            // Rounding each axis to a whole number snaps blocks to a one-unit grid, so a hit at
            // (2.6, 0.4, -1.2) gives (3, 0, -1).
            Vector3 position = new Vector3(Mathf.RoundToInt(_hit.point.x), Mathf.Round(_hit.point.y), Mathf.RoundToInt(_hit.point.z));
            Instantiate(block, position, Quaternion.identity);
        }
    }
}
