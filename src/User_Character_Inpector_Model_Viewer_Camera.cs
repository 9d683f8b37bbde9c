/*
 * Empty component that marks the object holding the character model-viewer camera.
 */
using MelvoLor.Camera;
using MelvoLor.Managers;
using MelvoLor.Structs;
using IxvaVo;
using UnityEngine;

public class User_Character_Inpector_Model_Viewer_Camera : MonoBehaviour
{

}
