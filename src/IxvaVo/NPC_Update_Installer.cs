/*
 * Downloads quest data for a list of NPCs and merges it into the launcher's NPC dictionary.
 * Set_Default_Values creates the ID queue and subscribes the TCP listener, so it must run first.
 * Request_And_Install_NPC_Updates makes sure each listed NPC exists in the dictionary, queues its
 * ID and sends one quest request per NPC. TCP_Callback_Listener pairs each NPC_Data_Callback reply
 * with the oldest queued ID and then rebuilds the matching quest's tasks or adds a new quest.
 * UnSubscribe detaches the listener again.
 */
using IxvaVo.GameContent;
using MelvoLor;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelvoLor.Utility;
using Debug = UnityEngine.Debug;

namespace IxvaVo
{
    /// <summary>
    /// As a struct, a copy shares the queue reference but gets its own copies of the flag fields.
    /// </summary>
    [System.Serializable]
    public struct NPC_Update_Installer
    {
        /// <summary>
        /// VarCulators
        /// </summary>

        [ReadOnly_Utility]
        public bool questExists;

        /// <summary>
        /// Data_Loading_Status
        /// </summary>

        [ReadOnly_Utility]
        public bool isInventory_Loaded;
        [ReadOnly_Utility]
        public bool isSoul_Location_Loaded;
        [ReadOnly_Utility]
        public bool isBody_Location_Loaded;
        [ReadOnly_Utility]
        public bool isCharacter_Identity_Loaded;
        [ReadOnly_Utility]
        public bool isCharacter_AbilityScore_Loaded;
        [ReadOnly_Utility]
        public bool isCharacter_Body_Identity_Loaded;
        [ReadOnly_Utility]
        public bool isCharacter_Body_Endurance_Loaded;
        [ReadOnly_Utility]
        public bool isCharacter_Body_Movement_Stat_Loaded;

        /// <summary>
        /// Installation Process
        /// </summary>

        public bool isInstalling_Updating;
        /// NPC IDs in the order their requests went out, as the replies come back in that order
        private Queue<string> requested_NPC_IDs;
        /// the one delegate subscribed, so that UnSubscribe removes it
        private Action<string, DratelinNetEvent_TCP> tcp_Callback_Listener;

        /// <summary>
        /// Main Function
        /// </summary>

        public void Set_Default_Values()
        {
            // Request_And_Install_NPC_Updates enqueues into this queue, so calling it before this
            // method throws a NullReferenceException.
            requested_NPC_IDs = new Queue<string>();
            tcp_Callback_Listener = TCP_Callback_Listener;
            // Calling this again replaces the stored delegate, so UnSubscribe would remove only
            // the latest subscription.
            Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived += tcp_Callback_Listener;
        }

        /// <summary>
        /// Sends every request in one frame and yields once at the end, so the coroutine finishes
        /// in the frame after it starts.
        /// </summary>
        public IEnumerator Request_And_Install_NPC_Updates(DratelinNetEvent_TCP e)
        {
            // One request object is reused for every NPC, and its fields are overwritten before
            // each Emit.
            GameClient_Data_Download_REQUEST _request = new GameClient_Data_Download_REQUEST();


            if (LoginClient._Script != null & 
                Launcher_Update_Manager._Script != null && 
                Dratelin_Net._Script != null)
            {
                // The status text is set only when all three singletons are present.
                LoginClient._Script.loginErrorAlert.text = ("Installing NPC Updates");
            }

            // If the update, its NPC_IDs array or the dictionary is missing, nothing is requested
            // and the coroutine just yields.
            if ((e.data()["update"] != null) &&
                (e.data()["update"]["NPC_IDs"] != null) && 
                (Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary != null))
            {
                // Every listed ID gets its own queue entry and request, including repeats; a
                // repeated ID finds the entity created for its first occurrence.
                for (int i = 0; i < e.data()["update"]["NPC_IDs"].Count; i++)
                {
                    /// set npc_id
                    string _npc_id = e.data()["update"]["NPC_IDs"][i].str;
                    /// Update Launcher Current NPC_Entity
                    Launcher_Update_Manager._Script.currentUpdate_Target_ID = _npc_id;
                    /// initialize npc
                    Entity NPC;

                    if (Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary.ContainsKey(_npc_id) == false)
                    {
                        NPC = new Entity();
                        // A newly created NPC uses the received ID string as both its name and its
                        // ID.
                        NPC.IdentityData.NAME = e.data()["update"]["NPC_IDs"][i].str;
                        NPC.IdentityData.ID = NPC.IdentityData.NAME;
                        NPC.IdentityData.TYPE = "NPC";
                        // The 5 is only the starting capacity of the quest list, not a limit.
                        NPC.IdentityData.Quests = new List<Quest>(5);
                        Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary.Add(NPC.IdentityData.ID, NPC);
                    }
                    else
                    {
                        // An NPC that already exists keeps its current quests, and the reply is
                        // merged into them.
                        Launcher_Update_Manager._Script.Write(string.Format(" " + e.data()["update"]["NPC_IDs"][i].str + " ALREADY EXISTS"));
                        NPC = Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[_npc_id];
                    }

                    /// Set Request Data_name
                    _request.event_name = "GameClient_GameBook_Message";
                    // Asks the server for this NPC's quest document.
                    _request.request = "GetNpcDocument";
                    _request.entity_ID = NPC.IdentityData.ID;
                    _request.data_type = "Quests";

                    /// Request Data
                    Launcher_Update_Manager._Script.Write(string.Format(" REQUESTING QUEST UPDATES For " + NPC.IdentityData.ID));
                    // The ID is queued before Emit, so it is waiting in the queue by the time the
                    // reply is handled.
                    requested_NPC_IDs.Enqueue(NPC.IdentityData.ID);
                    Dratelin_Net._Script.Emit(_request);

                }
            }
            yield return null;
        }

        private void TCP_Callback_Listener(string event_name, DratelinNetEvent_TCP e)
        {
            // Every TCP event other than NPC_Data_Callback is ignored.
            if(event_name == "NPC_Data_Callback")
            {
                /// the reply is for the NPC requested first of those not answered yet
                if (requested_NPC_IDs.Count > 0)
                    Launcher_Update_Manager._Script.currentUpdate_Target_ID = requested_NPC_IDs.Dequeue();
                // Reset for each reply, so one reply's match does not carry over to the next.
                questExists = false;
                // When the queue is empty, the previous target ID is kept. A reply whose target is
                // not in the dictionary is dropped without changes.
                if (Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary.ContainsKey(
                    Launcher_Update_Manager._Script.currentUpdate_Target_ID) == false)
                {
                    return;
                }

                /// set constant
                string _doc_id = e.data()["_id"].str;

                // Each local quest is compared with the reply's _id as Chapter + "." + Page; for
                // example, Chapter "1" and Page "1" give "1.1". Every quest that matches is
                // rebuilt.
                for (int i = 0; i < Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[
                    Launcher_Update_Manager._Script.currentUpdate_Target_ID].IdentityData.Quests.Count; i++)
                {
                    /// Log Inc_Quests
                    Launcher_Update_Manager._Script.Write("UpdatingNPC Quest");
                    // Log Get Quest_Identity
                    string _gameLocal_questIdentity = string.Format(
                    Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[
                    Launcher_Update_Manager._Script.currentUpdate_Target_ID].IdentityData.Quests[i].Chapter + "." +
                    Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[
                    Launcher_Update_Manager._Script.currentUpdate_Target_ID].IdentityData.Quests[i].Page + "");

                    // Check If Received QUest Is Inc
                    if (_doc_id == _gameLocal_questIdentity)
                    {
                        // The task list is cleared before reloading, so repeated replies do not
                        // duplicate tasks.
                        questExists = true;
                        Launcher_Update_Manager._Script.Write("Updating Existing Quest");
                        /// Clear Preloaded Quest Contents
                        Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[
                            Launcher_Update_Manager._Script.currentUpdate_Target_ID].IdentityData.Quests[i].task.Clear();

                        /// Reload Quest_Task
                        if(e.data()["task"].Count > 0)
                        {
                            for (int j = 0; j < e.data()["task"].Count; j++)
                            {
                                // Only press_key tasks are rebuilt; other task types in the reply
                                // are left out after the clear.
                                if (e.data()["task"][j]["taskType"].str == "press_key")
                                {
                                    Task _Task_ = new Task
                                    {
                                        type = TaskTypeEnum.key_press,
                                        keyCode_listener = new Task_KeyCode_Listener(),
                                        textLines = "",
                                    };

                                    _Task_.textLines = e.data()["task"][j]["textLine"].str;

                                    // The array has one slot per action, and each slot holds that
                                    // action's press string.
                                    _Task_.keyCode_listener.taskActionKeys = new TaskActionKey[e.data()["task"][j]["actions"].Count];

                                    for (int k = 0; k < _Task_.keyCode_listener.taskActionKeys.Length; k++)
                                    {
                                        _Task_.keyCode_listener.taskActionKeys[k] = new TaskActionKey
                                        {
                                            keyToBePressed = e.data()["task"][j]["actions"][k]["press"].str
                                        };

                                    }

                                    Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[
                                        Launcher_Update_Manager._Script.currentUpdate_Target_ID].IdentityData.Quests[i].task.Add(_Task_);
                                }
                            }
                        }

                    }
                    else
                    {
                        // Logged for every local quest that does not match, even when another
                        // quest does match.
                        Launcher_Update_Manager._Script.Write("A new NPC Quest Need to be Uploaded" + _gameLocal_questIdentity + _doc_id);
                    }
                }

                /// Update 
                if (questExists == false)
                {
                    // The ID is trimmed and split on '.': " 2.3 " becomes Chapter "2" and Page
                    // "3", and anything after a second dot is dropped. An ID with no dot throws
                    // IndexOutOfRangeException. This path does not read the reply's task list.
                    Quest q = new Quest
                    {
                        Chapter = _doc_id.Trim().Split('.')[0],
                        Page = _doc_id.Trim().Split('.')[1],
                        Title = e.data()["title"].str,
                        Lore = e.data()["lore"].str,
                        Summary = e.data()["summary"].str
                    };

                    Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[
                                Launcher_Update_Manager._Script.currentUpdate_Target_ID].IdentityData.Quests.Add(q);


                    // Logs the newly added quest as JSON.
                    Debug.Log(JsonUtility.ToJson(q));

                }
            }

            return;
        }

        private void RequestData(string dataType)
        {
            
        }

        /// <summary>
        /// Removes the same delegate that Set_Default_Values stored. There is no null check on
        /// Dratelin_Net._Script here.
        /// </summary>
        public void UnSubscribe()
        {
            /// Regester Server Callback
            Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived -= tcp_Callback_Listener;
        }
    }
        
}
