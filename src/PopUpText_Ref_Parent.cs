/*
 * MonoBehaviour with empty Start and Update, so it runs no per-frame work.
 */
using UnityEngine;


public class PopUpText_Ref_Parent : MonoBehaviour
{
    void Start()
    {
      
    }

    void Update()
    {
      
    }
}
