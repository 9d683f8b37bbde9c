/*
 * Acts as the scene's single game-world hub: the first enabled instance becomes the static
 * _Script, and later instances disable themselves. Start wires the chat log queue, picks online or
 * offline mode from whether a LoginClient exists, sets up spawning and spawns the device user.
 * Callers then use Run_Game_Play_Predicted_Scenerio_Using_Recent_Keyboard_Input to apply local
 * input to device users and, when online, send position, rotation and input packets. They use
 * Render_Game_Play to apply server snapshots, which spawns unknown users and moves remote ones.
 * Both methods read the shared entity dictionary and ID list that User_Spawner_Handler fills.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelvoLor;
using MelvoLor.Utility;
using UnityEngine;

namespace IxvaVo
{ 
    public class GameWorld : MonoBehaviour
    {
        /// <summary>
        /// Singleton reference that other scripts, such as User_Spawner_Handler, reach the world
        /// through. It is set in OnEnable.
        /// </summary>
        public static GameWorld _Script;
        // class
        public GameWorld_Dictionaries DataBase;
        public Scene_Transition_Manager scene_Transition_Manager;
        public SpawnManager spawnManager;
        [SerializeField] PreviewArea previewArea;
        Outer_Plane_Of_Existance OUTER_PLANES_OF_EXISTENCE;
        Inner_Plane_Of_Existance INNER_PLANES_OF_EXISTENCE;
        List<Task> list_Of_Phase_Task_Per_Entity;
        Task Update_GamePlay_Status;
        [ReadOnly_Utility] public GameWorld_GamePlay_Frame_Rendering_Phases Rendering_Phases;
        [ReadOnly_Utility] public Dratelin_Net_Input_Sequence_Renderer dratelin_Net_Input_Sequence_Renderer;
        public Chat_Box_Menu_Ui_Panel chat_Box_Menu;

        private void OnEnable()
        {
            // The first instance claims the singleton. Any other instance turns itself off, so
            // while disabled it receives no Start or Update calls.
            if (_Script == null)
            {
                _Script = this;
            }
            else if (_Script != null && _Script != this)
            {

                enabled = false;
            }
        }
        /// <summary>
        /// Key of the device user in the entity dictionary. It stays "Offline_Player" unless
        /// LoginClient supplies an ID during Start.
        /// </summary>
        public string DeviceUser_PublicID = "Offline_Player";
        public bool isOffline { get; set; }

        void Start()
        {
            // A chat box found under UiManager replaces the inspector value. Either way one must
            // exist, since its log queue is created on it unconditionally below.
            if (UiManager._Script.GetComponentInChildren<Chat_Box_Menu_Ui_Panel>() != null)
            {
                chat_Box_Menu = UiManager._Script.GetComponentInChildren<Chat_Box_Menu_Ui_Panel>();
            }
            chat_Box_Menu.incomingLogs = new Queue<string>();
            list_Of_Phase_Task_Per_Entity = new List<Task>();
            Rendering_Phases = GameWorld_GamePlay_Frame_Rendering_Phases.start;
            // Only the outer planes are built here, holding a new astral plane.
            OUTER_PLANES_OF_EXISTENCE = new Outer_Plane_Of_Existance { _Astral_Plane = new Astral_Plane() };

            if (scene_Transition_Manager == null)
            {
                Debug.Log("The Game Loader is missing, this prefab is a ui that is suppose to show tips and splash images as content load for the Device User");
            }          
            else
            {
                // Makes the splash image visible so it shows while content loads.
                if (scene_Transition_Manager.splashImage.gameObject.activeInHierarchy == false)
                {
                    scene_Transition_Manager.splashImage.gameObject.SetActive(true);

                }
               
            }
            // Without a preview area, only a chat log is queued. Otherwise its props are disabled,
            // and in online mode its camera is disabled too.
            if (previewArea == null)
            {
                 chat_Box_Menu.incomingLogs.Enqueue("The Game previewArea is not added to the gameworld object");
            } 
            else
            {
                previewArea._DisableProps();
            }
            // The presence of LoginClient decides the mode. Online copies the dictionaries from
            // the launcher and the public ID from the login. Offline keeps the default ID and sets
            // isOffline, which Spawn turns into isConnected false.
            if (LoginClient._Script != null)
            {
                DataBase = Launcher_Update_Manager._Script.gameWorld_Dictionaries;
                DeviceUser_PublicID = LoginClient._Script.DeviceUser_PublicID;
                if (previewArea != null) previewArea.DisableCamera();
                chat_Box_Menu.incomingLogs.Enqueue("Application State [Online]");
            }
            else
            {
                isOffline = true;
                chat_Box_Menu.incomingLogs.Enqueue("Application State [Offline]");
            }
            // Spawner defaults are set before LoadScene, which spawns the device user through the
            // spawner.
            spawnManager.Set_Default_Values();
            LoadScene();
        }

        // allows visual timing for, the gamplay/models/sprites conditions that can be predicted by the user
        public void Run_Game_Play_Predicted_Scenerio_Using_Recent_Keyboard_Input()
        {
           
            // A fresh renderer with an empty dictionary is built on every call, so each emit
            // carries only this call's inputs.
            dratelin_Net_Input_Sequence_Renderer = new Dratelin_Net_Input_Sequence_Renderer { Predicted_Entities_Frame_State = new Dictionary<string, DratelinNet_UDP_GlobalUserInput_Sequence_Packet>() };
            // Walks the ID list rather than the dictionary, and skips IDs that have no dictionary
            // entry.
            for (var i = 0; i < DataBase.GameWorld_UsersEntities_Dictionary_IDs_List_For_RunTime_Iteration.Count; i++)
            {
                string EntityPublicID = DataBase.GameWorld_UsersEntities_Dictionary_IDs_List_For_RunTime_Iteration[i];

                if (DataBase.GameWorld_UsersEntities_Dictionary.ContainsKey(EntityPublicID))
                {
                    Entity entity = DataBase.GameWorld_UsersEntities_Dictionary[EntityPublicID];
                    DratelinNet_UDP_GlobalUserInput_Sequence_Packet input_Sequence = entity.thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache;
                    // Only device users are driven here. Other users are moved by Render_Game_Play
                    // from server snapshots.
                    if (entity.thisGlobalUser.isDeviceUser)
                    {
                        // Class behavior runs only in zone 1 section 1, which is where Spawn
                        // places an offline device user.
                        if (entity.IdentityData.Character.GameWorld_Location.BODY_LOCATION.Zone_Number == 1)
                        {
                            if (entity.IdentityData.Character.GameWorld_Location.BODY_LOCATION.Zone_Section_Number == 1)
                            {
                                if (entity.IdentityData.Character.Identity.CLASS == GameClassName.Barbarian)
                                {
                                    // When not casting, ability slot 0 is set to 0 and movement
                                    // comes from the keyboard axes. The axes are normalized, so a
                                    // diagonal such as (1, 1) becomes about (0.707, 0.707) and is
                                    // no faster than a straight move. When casting, slot 0 is set
                                    // to 1, only the rage timeline advances, and free movement is
                                    // not called.
                                    if (!entity.thisGlobalUser._Barbarian_Class.IsCasting())
                                    {
                                        input_Sequence.abilities[0] = 0;
                                        // Input
                                        entity.thisGlobalUser.device_User_CharacterController_Free_Movement.Generate_Gameplay_System_Default_FreeMovement_Values(new Vector2(input_Sequence.KB_HV[0], input_Sequence.KB_HV[1]).normalized);
                                        entity.thisGlobalUser.device_User_CharacterController_Free_Movement._Animate();
                                    }
                                    else
                                    {
                                        input_Sequence.abilities[0] = 1;
                                        entity.thisGlobalUser._Barbarian_Class.Run_Current_Action_Update();
                                    }
                                    
                                }
                                if (entity.IdentityData.Character.Identity.CLASS == GameClassName.Fighter)
                                {
                                    entity.thisGlobalUser._Fighter_Class._Update();
                                }

                                // Online only, the current transform is queued as position and
                                // rotation packets.
                                if (isOffline == false)
                                {
                                    entity.thisGlobalUser.deviceUser_Network_Packets_Emitter.Add_Current_Emittable_Transform_Position_Packet(entity.thisGlobalUser.transform.position);
                                    entity.thisGlobalUser.deviceUser_Network_Packets_Emitter.Add_Current_Emittable_Transform_Rotation_Packet(entity.thisGlobalUser.transform.eulerAngles);
                                }

                            }
                        }

                        // Runs for every online device user in any zone. Dictionary.Add throws if
                        // the same ID appears twice in the list within one call.
                        if (isOffline == false)
                        {
                            dratelin_Net_Input_Sequence_Renderer.Predicted_Entities_Frame_State.Add(EntityPublicID, entity.thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache);
                            // The renderer is emitted after each addition, always through the
                            // entity stored under DeviceUser_PublicID, so that entry must exist.
                            DataBase.GameWorld_UsersEntities_Dictionary[DeviceUser_PublicID].thisGlobalUser._Network_Manager.Emit_Unreliably_UserInput(dratelin_Net_Input_Sequence_Renderer);
                        }
                    }
                }
            }
        }

        // game object handling, pre-saving data based off of the entities shared memory, such as posiiton, rotation, and other data like item count, facing direction, health and mana ect.
        public void Render_Game_Play(Dratelin_Net_Input_Sequence_Renderer dratelin_Net_Input_Sequence_Renderer)
        {

            // Requires the device user to be registered under DeviceUser_PublicID, otherwise the
            // dictionary lookup throws.
            GameClassName DeviceUser_class_name = DataBase.GameWorld_UsersEntities_Dictionary[DeviceUser_PublicID].IdentityData.Character.Identity.CLASS;
            // Nothing happens unless the reconciliation JSON exists and holds a SnapShot_Array.
            // Elements of that array that are not objects are skipped.
            if (dratelin_Net_Input_Sequence_Renderer.serverReconciliation != null)
            {

                // if json client recieve contents has a Entity Array, then process an array of game object for the recieved entites, otherwise process game object tasks for non-array entices
                if (dratelin_Net_Input_Sequence_Renderer.serverReconciliation.HasField("SnapShot_Array"))
                {

                    for (var i = 0; i < dratelin_Net_Input_Sequence_Renderer.serverReconciliation["SnapShot_Array"].Count; i++)
                    {
                        if (dratelin_Net_Input_Sequence_Renderer.serverReconciliation["SnapShot_Array"][i].IsObject)
                        {
                            string PublicID = dratelin_Net_Input_Sequence_Renderer.serverReconciliation["SnapShot_Array"][i]["id"].str; // JsonUnity
                        
                            // An unknown ID is spawned at the spawn point with the name
                            // "NewPlayer". Spawn can still leave it unregistered, which the check
                            // below catches.
                            if (DataBase.GameWorld_UsersEntities_Dictionary.ContainsKey(PublicID) == false)
                            {
                                Vector3Template position = new Vector3Template
                                {
                                    x = spawnManager.User_Spawner.spawnPoint.position.x,
                                    y = spawnManager.User_Spawner.spawnPoint.position.y,
                                    z = spawnManager.User_Spawner.spawnPoint.position.z
                                };

                                Vector3Template rotation = new Vector3Template
                                {
                                    x = spawnManager.User_Spawner.spawnPoint.eulerAngles.x,
                                    y = spawnManager.User_Spawner.spawnPoint.eulerAngles.y,
                                    z = spawnManager.User_Spawner.spawnPoint.eulerAngles.z
                                };
                                spawnManager.User_Spawner.Spawn("NewPlayer", PublicID, position, rotation);
                            }

                            if (DataBase.GameWorld_UsersEntities_Dictionary.ContainsKey(PublicID) == true)
                            {
                                JSONObject EntitySnapShot = dratelin_Net_Input_Sequence_Renderer.serverReconciliation["SnapShot_Array"][i]; // JsonUnity

                                // Each of these snapshot fields is only logged by name.
                                if (EntitySnapShot.HasField("Inventory"))
                                {
                                    Debug.Log("Inventory");
                                }

                                if (EntitySnapShot.HasField("Life_Progress"))
                                {
                                    Debug.Log("Life_Progress");

                                }

                                if (EntitySnapShot.HasField("Wealth"))
                                {
                                    Debug.Log("Wealth");

                                }

                                if (EntitySnapShot.HasField("Soul_Location"))
                                {
                                    Debug.Log("Soul_Location");
                                }

                                // Update game object physical location
                                if (EntitySnapShot.HasField("Body_Location") && PublicID != DeviceUser_PublicID)
                                {

                                    // Position and rotation from the server move only other users,
                                    // and the device user's transform is left to local movement.
                                    // Rotation x, y, z are read as Euler angles in degrees, so a
                                    // ROTATION y of 90 turns the user from facing +z to facing +x.
                                    DataBase.GameWorld_UsersEntities_Dictionary[PublicID].thisGlobalUser.transform.SetPositionAndRotation(new Vector3(EntitySnapShot["Body_Location"]["POSITION"]["x"].f, EntitySnapShot["Body_Location"]["POSITION"]["y"].f, EntitySnapShot["Body_Location"]["POSITION"]["z"].f), Quaternion.Euler(new Vector3(EntitySnapShot["Body_Location"]["ROTATION"]["x"].f, EntitySnapShot["Body_Location"]["ROTATION"]["y"].f, EntitySnapShot["Body_Location"]["ROTATION"]["z"].f)));
                                }

                                if (EntitySnapShot.HasField("Character_Identity"))
                                {
                                    Debug.Log("Character_Identity");

                                }

                                if (EntitySnapShot.HasField("Character_AbilityScore"))
                                {
                                    Debug.Log("Character_AbilityScore");

                                }

                                if (EntitySnapShot.HasField("Character_Body_Identity"))
                                {
                                    Debug.Log("Character_Body_Identity");

                                }

                                if (EntitySnapShot.HasField("Character_Body_Endurance"))
                                {
                                    Debug.Log("Character_Body_Endurance");

                                }

                                if (EntitySnapShot.HasField("Character_Body_Movement_Stat"))
                                {
                                    Debug.Log("Character_Body_Movement_Stat");
                                    // For the device user, this snapshot field is what hides the
                                    // launcher camera, enables the network camera and runs the
                                    // scene load.
                                    if (PublicID == DeviceUser_PublicID)
                                    {
                                        LoginClient._Script.LauncherCamera.SetActive(false);
                                        DataBase.GameWorld_UsersEntities_Dictionary[DeviceUser_PublicID].thisGlobalUser._NetworkCamera.EnableCamera();
                                        scene_Transition_Manager.Load();
                                    }
                                }
                            } 
                            else { 
                                
                                // Reached when spawning did not register the ID. The error is
                                // logged only if a chat box exists.
                                if (chat_Box_Menu != null)
                                {
                                    chat_Box_Menu.incomingLogs.Enqueue("error: entity needs to be spawned before triggering this task" + PublicID);
                                }
                            }
                        }
                    }
                }
            }
        }

        void LoadScene() {
            // isLoading makes this run once. The device user is spawned through
            // Spawn_Offline_Online_DeviceUser.
            if (scene_Transition_Manager.isLoading == false) {

                scene_Transition_Manager.isLoading = true;
                if (chat_Box_Menu != null)
                {
                    chat_Box_Menu.incomingLogs.Enqueue("Loading Offline User in GameScene");
                }
                spawnManager.User_Spawner.Spawn_Offline_Online_DeviceUser();
            }
        }
        /// <summary>
        /// In this code only start is assigned, during Start.
        /// </summary>
        public enum GameWorld_GamePlay_Frame_Rendering_Phases{
            start,
            NetworK_SnapShot_Input_Collection_Phase,
            Create_And_Execute_Frame
        }
    }
}
