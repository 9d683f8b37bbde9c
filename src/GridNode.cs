/*
 * Swaps the renderer's material color to a hover color while the mouse is over this node and
 * restores the color captured at Start when it leaves.
 */
using UnityEngine;

public class GridNode : MonoBehaviour
{
    public Color onHover_Color;
    public Color DefaultColor;
    private Renderer _Renderer;
    // Start is called before the first frame update
    void Start()
    {
        _Renderer = GetComponent<Renderer>();
        // Reading material here creates a per-renderer copy, so hover colors affect only this
        // node. The inspector value of DefaultColor is overwritten.
        DefaultColor = _Renderer.material.color;
    }

    private void OnMouseEnter()
    {
        _Renderer.material.color = onHover_Color;
    }
    private void OnMouseExit()
    {
        _Renderer.material.color = DefaultColor;
    }
}
