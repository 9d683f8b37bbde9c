/*
 * Builds a grid of tile instances centered on this object during the first FixedUpdate. Each tile
 * is shrunk so a gap shows between neighbors, and all tiles are parented here.
 */
using UnityEngine;

public class MapGenerator : MonoBehaviour
{
    public Transform tilePrefab;
    public Vector2 mapSize;
    public float Outline_Percent = 0.1f;
    private bool mapGenerated;
    void Start()
    {

    }

    private void FixedUpdate()
    {
        // The flag makes generation happen once; calling GenerateMap directly again adds a second
        // set of tiles.
        if (!mapGenerated)
        {
            GenerateMap();
            mapGenerated = true;
        }
    }

    public void GenerateMap()
    {
        
        for (int x = 0; x < mapSize.x; x++)
        {
            for (int y = 0; y < mapSize.y; y++)
            {
                // Centers the grid on this transform: with mapSize.x = 4, x from 0 to 3 gives
                // offsets -1.5, -0.5, 0.5 and 1.5. A non-integer size runs the loop up to its
                // ceiling.
                Vector3 tilePosition = new Vector3(-mapSize.x / 2 + 0.5f + x + transform.position.x, 0 + transform.position.y, -mapSize.y / 2 + 0.5f + y + transform.position.z);
                Transform newTile = Instantiate(tilePrefab, tilePosition, Quaternion.Euler(Vector3.right * 90));
                // With Outline_Percent at 0.1, tiles are scaled to 0.9, leaving a 0.1 gap between
                // unit-spaced neighbors.
                newTile.localScale = Vector3.one * (1 - Outline_Percent);
                newTile.SetParent(transform);
            }
        }
    }
}
