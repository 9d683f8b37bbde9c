/*
 * Entity is the per-character component that links identity data, the owning GlobalUser, and AI
 * and navigation parts. Initialize_Network_Listener needs thisGlobalUser to be set; otherwise it
 * prints a message and returns, leaving characterMesh and pos unset. On success it takes the
 * CharacterMesh from the animator's object and starts an empty position queue.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.AI;
using MelvoLor.Utility;




namespace IxvaVo
{
	/// <summary>
	/// Encodes the player's state,
	/// </summary>
	/// 
	[DisallowMultipleComponent]
	public class Entity : MonoBehaviour
	{
		
		public LivingEntity_DataBaseTemplate IdentityData;
		public int Zone_Section_Number;
		
		
		public string selected_questID;
		public GlobalUser thisGlobalUser;
		public Ai thisAi;
		public NavMeshAgent navMeshAgent;

		public CharacterMesh characterMesh;
		public User_Character_Inpector_Model_Viewer_Camera user_Character_Inpector_Model_Viewer_Camera;


		public Queue<Vector3> pos;

		

		public void Initialize_Network_Listener()
		{
			if(this.thisGlobalUser == null)
            {
				print("GlobalUser Ref Missing");
				return;
            }

			this.characterMesh = thisGlobalUser.animator.GetComponent<CharacterMesh>();
			this.pos = new Queue<Vector3>();

			
		}

	}

	public class EntityMesh : MonoBehaviour
	{
	}
}
