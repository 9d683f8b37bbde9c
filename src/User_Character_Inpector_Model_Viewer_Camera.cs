/*
 * Empty component that marks the object holding the character model-viewer camera.
 */
using IxvaVo;
using UnityEngine;

public class User_Character_Inpector_Model_Viewer_Camera : MonoBehaviour
{

}
