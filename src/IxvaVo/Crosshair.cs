using UnityEngine;

namespace IxvaVo
{
    public class Crosshair : MonoBehaviour { }
}
