/*
 * Keeps one persistent launcher object that saves and restores entity identity data through
 * PlayerPrefs, keyed by the dictionaries asset's name. Check_GameVersion first loads saved data,
 * then listens for TCP messages and sends the current version with its patch list. A "major"
 * callback replaces the NPC installer and starts its install coroutine. On quit, the launcher
 * unsubscribes and saves again.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using MelvoLor;
using MelvoLor.Utility;
using UnityEngine.UI;
using System.Linq;
using GameId = System.String;
namespace IxvaVo
{
    using NpcMetaData = JSONObject;
    using UpdateType = System.String;
    using Uid = System.String;
    using WidthSize = System.Double;
    using HeightSize = System.Double;
    using DepthSize = System.Double;
   
    public class Launcher_Update_Manager : MonoBehaviour
    {
        /// <summary>
        /// Serialized payload for the version check; request is set to "compareGameVersion" before
        /// sending.
        /// </summary>
        [System.Serializable]
        private class VersionPacket
        {
            public string event_name = "GameClient_GameBook_Message";

            public string request = "";
            public string game_version = "";
            public List<string> patches = new List<string>();
        }
        /**=> used to install new updates coming from network server for gameworld gameobject data **/
        public NPC_Update_Installer npc_Update_Installer;
        [Tooltip("Id of Npc that is being updated")]
        [ReadOnly_Utility]
        public string currentUpdate_Target_ID;
        /**=> used for user interface info and data **/
        [HideInInspector]
        public UnityEngine.UI.Text launcherStatus_Text;
        public GameWorld_Dictionaries gameWorld_Dictionaries;
        /// <summary>
        /// The first enabled instance becomes _Script and survives scene loads; any later instance
        /// destroys its own game object.
        /// </summary>
        void Launcher_Update_Manager_SingleTon()
        {

            if (_Script == null) { _Script = this; }
            else if (_Script != this)
            {
                Debug.Log("Destroying LoginClient, theres one in the scene");
                Destroy(this.gameObject);
                return;
            }

            DontDestroyOnLoad(this.gameObject);
        }
        private void OnEnable()
        {
            Launcher_Update_Manager_SingleTon();
        }

        #region Saved Local Data
        public static Launcher_Update_Manager _Script;
        #region Required for saving previous worlds, needed connecting to an already created world,
        /// <summary>
        /// For each live NPC entity, a matching saved entry is replaced with the entity's current
        /// identity data, which is appended at the end of the list. NPCs with no saved entry are
        /// added. The whole dictionaries object is then written as JSON.
        /// </summary>
        public async void Save_Game_Data()
        {
            try
            {
                /**Reset The Saved Data To New Data**/
                /**Entity Identity Data**/
                foreach (KeyValuePair<Uid, Entity> entryEntity in gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary)
                {
                    bool entityExists = false;
                    for (int i = 0; i < gameWorld_Dictionaries.Saved_Entity_Identity_Data.Count; i++)
                    {
                        if (gameWorld_Dictionaries.Saved_Entity_Identity_Data[i].ID == entryEntity.Key)
                        {
                            entityExists = true;
                            Uid _Id = gameWorld_Dictionaries.Saved_Entity_Identity_Data[i].ID;
                            gameWorld_Dictionaries.Saved_Entity_Identity_Data.RemoveAt(i);
                            gameWorld_Dictionaries.Saved_Entity_Identity_Data.Add(gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[_Id].IdentityData);
                        }
                    }
                    if (!entityExists)
                    {
                        gameWorld_Dictionaries.Saved_Entity_Identity_Data.Add(entryEntity.Value.IdentityData);
                    }
                }
                // The key is the dictionaries object's name, which Load_Saved_Data reads back with
                // the same key.
                PlayerPrefs.SetString(gameWorld_Dictionaries.name, JsonUtility.ToJson(gameWorld_Dictionaries));
                Debug.Log("SAVED GAME DATA");
            }
            catch (Exception e)
            {
                print(" [Launcher_Update_Manager_Script] => Error On Saving Data " + e.Message);
            }
        }
        /// <summary>
        /// Overwrites the dictionaries object with the stored JSON, then rebuilds an Entity for
        /// each saved identity.
        /// </summary>
        async void Load_Saved_Data()
        {
            /** Load Saved Data **/
            try
            {
                // Logs the count from before the overwrite on the next line, not the loaded count.
                print(string.Format("loading {0} {1}", gameWorld_Dictionaries.name, gameWorld_Dictionaries.Saved_Entity_Identity_Data.Count));
                JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(gameWorld_Dictionaries.name), gameWorld_Dictionaries);
                for (int i = 0; i < gameWorld_Dictionaries.Saved_Entity_Identity_Data.Count; i++)
                {
                    var entity = new Entity();
                    entity.IdentityData = gameWorld_Dictionaries.Saved_Entity_Identity_Data[i];
                    // USER entries are only logged, and NPC entries replace any entity under the
                    // same ID. Other types are skipped.
                    switch (entity.IdentityData.TYPE)
                    {
                        case ("USER"):
                            print("Loading_Saved_Data for user");
                            break;
                        case ("NPC"):
                            if (gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary != null)
                            {
                                if (gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary.ContainsKey(entity.IdentityData.ID))
                                {
                                    gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary.Remove(entity.IdentityData.ID);
                                }
                                gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary.Add(entity.IdentityData.ID, entity);
                            }
                            break;


                    }
                }
            }
            catch (Exception e)
            {
                // Load errors are shown on the login screen's alert text when a LoginClient
                // exists; otherwise they are swallowed.
                if (LoginClient._Script != null)
                {
                    LoginClient._Script.loginErrorAlert.text = e.Message;
                }

            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Order matters here: saved data is loaded before the version packet reads
        /// Current_Update_Version and its patches.
        /// </summary>
        public void Check_GameVersion()
        {
            /**Check for any new data needed to connect to already existing world saved locally **/
            Load_Saved_Data();
            // Loading has already happened even when the network or login scripts are absent; only
            // the version exchange is skipped.
            if (Dratelin_Net._Script == null || LoginClient._Script == null) { return; }
            Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived += Tcp_Callback_Listener;
            launcherStatus_Text = LoginClient._Script.PlayButton_.GetComponentInChildren<UnityEngine.UI.Text>();
            VersionPacket GameVersion = new VersionPacket();
            GameVersion.request = "compareGameVersion";
            GameVersion.game_version = gameWorld_Dictionaries.Current_Update_Version;
            
            // Makes sure a GameUpdate entry exists for the current version, so the patch list sent
            // is never looked up on a missing key.
            if (gameWorld_Dictionaries.gameUpdates.ContainsKey(gameWorld_Dictionaries.Current_Update_Version))
            {
                GameVersion.patches = gameWorld_Dictionaries.gameUpdates[gameWorld_Dictionaries.Current_Update_Version].Patches;
            }
            else
            {
                var gu = new GameUpdate();
                gu.Version = gameWorld_Dictionaries.Current_Update_Version;
                gameWorld_Dictionaries.gameUpdates.Add(gameWorld_Dictionaries.Current_Update_Version, gu);
                print("Created New Default Update Data For GameWorld");
                GameVersion.patches = gameWorld_Dictionaries.gameUpdates[gameWorld_Dictionaries.Current_Update_Version].Patches;
            }

            Dratelin_Net._Script.Emit(GameVersion);
        }
        /// <summary>
        /// Handles only "GameClient_GameBook_Callback" messages whose meta_data carries an
        /// updateType.
        /// </summary>
        private void Tcp_Callback_Listener(string event_name, DratelinNetEvent_TCP e)
        {
            if (event_name == "GameClient_GameBook_Callback")
            {
                if (e.data()["meta_data"] != null && e.data()["meta_data"]["updateType"] != null && e.data()["meta_data"]["updateType"].str == "major")
                {
                    npc_Update_Installer.isInstalling_Updating = true;
                    print(gameWorld_Dictionaries.Current_Update_Version + e.data()["meta_data"]["version"]);
                    npc_Update_Installer = new NPC_Update_Installer();
                    npc_Update_Installer.Set_Default_Values();
                    StartCoroutine(npc_Update_Installer.Request_And_Install_NPC_Updates(e));
                }
                // Patch updates are only logged.
                if (e.data()["meta_data"] != null && e.data()["meta_data"]["updateType"] != null && e.data()["meta_data"]["updateType"].str == "patch")
                {
                    print("Start ienum for patch");
                }
            }
        }
        public void Write(string str)
        {
            print(str);
        }

        /// <summary>
        /// Unsubscribes only while the network script exists, but saves game data in every case.
        /// </summary>
        private void OnApplicationQuit()
        {
            if (Dratelin_Net._Script != null)
            {
                npc_Update_Installer.UnSubscribe();
                Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived -= Tcp_Callback_Listener;
            }
            Save_Game_Data();
        }
    }
}
