/*
 * Switches off a set of preview objects and a default camera when asked; the component has no
 * Unity callbacks and acts only when its methods are called.
 */
using MelvoLor;
using UnityEngine;
using MelvoLor.Utility;
namespace IxvaVo
{
    public class PreviewArea : MonoBehaviour
    {
        public bool DisableSelf;
        
        public GameObject[] previewObject;
        
        
        public Camera DefaultCamera;
        
        public void _DisableProps()
        {
            // With DisableSelf false nothing is hidden; every previewObject entry must be
            // non-null.
            if (DisableSelf == false)
            {
                return;
            }
            foreach (var gameObject in previewObject)
            {
                gameObject.gameObject.SetActive(false);
            }
        }

        public void DisableCamera()
        {
            if (DefaultCamera != null)
            {
                DefaultCamera.gameObject.SetActive(false);
            }
        }
    }
}
