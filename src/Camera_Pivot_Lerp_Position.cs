/*
 * Value type that blends between two positions, using the time since the game started divided by
 * lerpTime as the blend factor.
 */
using UnityEngine;


public struct Camera_Pivot_Lerp_Position
{
    public Vector3 _Update_Lerper(Vector3 startPosition, Vector3 endPosition, float lerpTime)
    {
        return Lerp(startPosition, endPosition, 1f, lerpTime);
    }

    public Vector3 Lerp(Vector3 startPosition, Vector3 endPosition, float endPositionAfterLerp_startpoisitionis0_endpositionis1, float lerpTime)
    {
        // Vector3.Lerp clamps the factor to 0..1. With lerpTime 2, the result is halfway at
        // Time.time 1 and stays at endPosition from 2 on.
        float timeSinceStarted = Time.time / lerpTime;
        return Vector3.Lerp(startPosition, endPosition, timeSinceStarted);
    }
}
