/*
 * Serializable record of an entity's zone, zone section, position and rotation.
 */
using System;
using UnityEngine;
using IxvaVo;

[System.Serializable]
public class ENTITY_LOCATION
{
    public float Zone_Number;
    public float Zone_Section_Number;

    public Vector3Template position;
    public Vector3Template rotation;
}
