/*
 * Declares an empty component with no fields or behavior.
 */
using UnityEngine;

namespace IxvaVo
{
    public class User_Data_Unpacker : MonoBehaviour
    {
    }
}
