/*
 * Empty component with no members; Ai requires one on the same object.
 */
using UnityEngine;

namespace IxvaVo
{
    public class AiPatrolAgent : MonoBehaviour
    {
    }
}
