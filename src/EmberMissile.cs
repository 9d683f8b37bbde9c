using UnityEngine;
using UnityEngine.UI.Extensions;

public class EmberMissile : MonoBehaviour
{
}
