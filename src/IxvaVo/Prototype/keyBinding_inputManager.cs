/*
 * Declares a MonoBehaviour with no members, so attaching it adds no behaviour.
 */
using UnityEngine;
namespace IxvaVo.Prototype
{
    public class keyBinding_inputManager : MonoBehaviour
    {
    }
}
