/*
 * MonoBehaviour whose Start and Update are empty.
 */
using IxvaVo;

using UnityEngine;


public class Hud_Ui_Element : MonoBehaviour
{
    private void Start()
    {
        
    }
    private void Update()
    {
        
    }
}
