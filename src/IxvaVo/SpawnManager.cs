/*
 * Holds spawn-related references and resets them in Set_Default_Values. That method finds missing
 * spawner handlers on the same GameObject and creates fresh queues and a new request template.
 */
using System.Collections;
using System.Collections.Generic;
using MelvoLor;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using MelvoLor.Utility;

namespace IxvaVo
{
    [DisallowMultipleComponent]
    public class SpawnManager : MonoBehaviour
    {
        
        
      public GameClient_Data_Download_REQUEST requestTemplate;
      public GameWorldObjectsDataBase GameObjectsDataBaseTemplate;
      
      
      public User_Spawner_Handler User_Spawner;
      public Npc_Spawner_Handler Npc_Spawner;
      
      public enum GameWorldEntitiesType
      {
          Human_Race,
      }

      public Queue<String> GlobalUser_Spawn_Pool;
      

      public void Set_Default_Values()
      {
          if (User_Spawner == null)
          {
              // A User_Spawner_Handler is required on this GameObject; its queue on the next line
              // is reset only when the handler was not already assigned.
              User_Spawner = this.GetComponent<User_Spawner_Handler>();
              User_Spawner.SpawnQueue = new Queue<LivingEntity_DataBaseTemplate>(); 
            }

          if (Npc_Spawner == null)
          {
              Npc_Spawner = this.GetComponent<Npc_Spawner_Handler>();
            }

            // Both are replaced on every call, so anything queued earlier is dropped.
            requestTemplate = new GameClient_Data_Download_REQUEST();
            GlobalUser_Spawn_Pool = new Queue<string>();

      }  
      

      
    }
}
