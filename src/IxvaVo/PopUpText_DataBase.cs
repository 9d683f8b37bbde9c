using UnityEngine;

namespace IxvaVo
{
    public class PopUpText_DataBase : MonoBehaviour
    {
        // Update is called once per frame
        void Update()
        {
        
        }
    }
}
