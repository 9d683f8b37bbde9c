/*
 * MonoBehaviour with empty Start and Update bodies; attaching it changes no behaviour.
 */
using UnityEngine;
using IxvaVo;

public class Character_Creator : MonoBehaviour
{
    void Start()
    {
      
    }

    void Update()
    {}
}
