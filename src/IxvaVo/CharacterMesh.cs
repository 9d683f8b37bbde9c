/*
 * Changes the player's humanoid skeleton by resizing a single bone through the user's Animator.
 */
using UnityEngine;

namespace IxvaVo
{
    [DisallowMultipleComponent]
    public class CharacterMesh : MonoBehaviour
    {
        public HumanoidModel humanoidModel;
        public GameObject AstralForm;

        GameObject cachedObject;
      
    
        void Start()
        {
         
        }

        /// <summary>
        /// Sets the left foot bone to a local scale of (5, 4, 4); the Animator must use a humanoid
        /// rig to expose that bone.
        /// </summary>
        public void Find_Avatar_Anatomy_Property_Transform(GlobalUser globalUser)
        {
            globalUser.animator.GetBoneTransform(HumanBodyBones.LeftFoot).localScale = new Vector3(5, 4f, 4f);
        }



    }

}
