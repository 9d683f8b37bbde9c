using UnityEngine;
namespace IxvaVo.Prototype
{
    using UnityEngine;

    public class keyBinding_inputManager : MonoBehaviour
    {
    }
}
