/*
 * Holds a preview object list, a radius the Inspector limits to 0.2–8, and a color.
 */
using System.Collections.Generic;
using UnityEngine;
using IxvaVo;
using System;

public class OnGuiGizmosTools : MonoBehaviour
{
    public List<GameObject> ObjectPreviewList;

    [Range(.2f, 8f)]
    public float radius = 1;
    public Color color = Color.red;
}
