/*
 * Caches Animator parameter IDs as integers once, so scripts driving the animator can pass these
 * fields instead of hashing names on every call. Every field stays zero until Awake has run on
 * this object.
 */
using MelvoLor.Utility;
using UnityEngine;


[DisallowMultipleComponent]
public class HashIDs : MonoBehaviour
{

    [ReadOnly_Utility]
    public int Horizontal_Float;
    [ReadOnly_Utility]
    public int Vertical_Float;
    [ReadOnly_Utility]
    public int freeLocomotion_State_MovementSpeed_Float;
    [ReadOnly_Utility]
    public int isHuman_Male;
    [ReadOnly_Utility]
    public int isWalking;
    [ReadOnly_Utility]
    public int isRunning;
    [ReadOnly_Utility]
    public int isShieldUp;
    [ReadOnly_Utility]
    public int isInCombat;
    [ReadOnly_Utility]
    public int isPoweringUp;

    /// <summary>
    /// Scene objects get Awake before any Start, so readers that wait until their own Start see
    /// filled IDs.
    /// </summary>
    void Awake()
    {
        Horizontal_Float = Animator.StringToHash("Horizontal");
        Vertical_Float = Animator.StringToHash("Vertical");
        // Each string must match the Animator parameter name exactly, including case. Here the
        // string has no underscores, unlike the field name.
        freeLocomotion_State_MovementSpeed_Float = Animator.StringToHash("freeLocomotionStateMovementSpeed");
        isHuman_Male = Animator.StringToHash("isHuman_Male");
        isWalking = Animator.StringToHash("isWalking");
        isRunning = Animator.StringToHash("isRunning");
        isShieldUp = Animator.StringToHash("isShieldUp");
        isInCombat = Animator.StringToHash("isInCombat");
        isPoweringUp = Animator.StringToHash("isPoweringUp");
    }

   
}
