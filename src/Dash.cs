/*
 * Pressing left shift starts a coroutine that waits dashDuration seconds and then ends, and each
 * press starts a separate one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dash : MonoBehaviour
{
    [SerializeField] float dashForce;
    [SerializeField] float dashDuration;
    void Update()
    {//left shift
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            StartCoroutine(Cast());
        }
    }
    IEnumerator Cast()
    {
        yield return new WaitForSeconds(dashDuration);
    }
}
