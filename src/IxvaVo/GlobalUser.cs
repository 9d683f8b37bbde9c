/*
 * Sets up one networked character on an Entity and, for the local player, builds that player's
 * input, movement, networking, camera and aim. On_Initialize_GlobalUser_Callback sizes the
 * CharacterController, ties the animator to the HumanMale child and starts the entity's network
 * listener. When isDeviceUser is set, it creates the device-user helpers and the camera. When
 * isConnected is also set, it subscribes the UDP and TCP listeners to Dratelin_Net and announces
 * the spawn. After that, Update drives keyboard input and aim every frame once isSpawn_Completed
 * is true. The listeners push UDP snapshots into the network manager's queue and react to TCP
 * snapshots, and OnDestroy and OnApplicationQuit detach them again.
 */
using IxvaVo.GameContent;
using MelvoLor;
using MelvoLor.Utility;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace IxvaVo
{
    /// <summary>
    /// RequireComponent makes Unity add an Entity to this object, but _Entity is not looked up in
    /// this class, so it must be assigned before On_Initialize_GlobalUser_Callback calls its
    /// network listener.
    /// </summary>
    [RequireComponent(typeof(Entity))]
    [DisallowMultipleComponent]
    public class GlobalUser : MonoBehaviour
    {
        /// <summary>
        /// STATS
        /// </summary>

        [ReadOnly_Utility]
        public Entity _Entity;

        /// <summary>
        /// ANIMATOR
        /// </summary>

        public HashIDs hashIDs;
        /// <summary>
        /// Taken from the HumanMale child during initialization, not from this object itself.
        /// </summary>
        public Animator animator;
        [ReadOnly_Utility]
        public CharacterController characterController;

        /// <summary>
        /// NETWORKING & INPUT
        /// </summary>

        [ReadOnly_Utility]
        public NetworkCamera _NetworkCamera;
        /// <summary>
        /// For device users, initialization creates the network manager, packet emitter, keyboard
        /// input and free-movement helper with new, replacing any serialized values.
        /// </summary>
        public DratelinNet_GameClient_IO_Manager _Network_Manager;
        public DeviceUser_Network_Packets_Emitter deviceUser_Network_Packets_Emitter;
        public Device_User_KeyBoard_Mouse_Input device_User_KeyBoard_Mouse_Input;
        public Device_User_CharacterController_Free_Movement device_User_CharacterController_Free_Movement;
        public Device_User_CharacterController_Heavy_Movement device_User_CharacterController_Heavy_Movement;
        /// <summary>
        /// Update does nothing until this is true, and no method in this class sets it.
        /// </summary>
        [ReadOnly_Utility]
        public bool isSpawn_Completed;
        /// <summary>
        /// Must be set before initialization runs, because it selects the local-player path with
        /// input, camera and networking.
        /// </summary>
        [ReadOnly_Utility]
        public bool isDeviceUser;
        /// <summary>
        /// Only matters on the device-user path, where it decides the network manager's flag and
        /// whether the server listeners are subscribed and the spawn is announced.
        /// </summary>
        [ReadOnly_Utility]
        public bool isConnected;

        /// <summary>
        /// PLAYER_INPECTOR
        /// </summary>

        public User_Character_Inpector_Model_Viewer_Camera Character_Inspector_Model_Viewer_Camera;

        /// <summary>
        /// USER_BODY
        /// </summary>


        public Aim _Aim;
        public Crosshair _Crosshair;

        /// <summary>
        /// CLASS_NAME
        /// </summary>

        [ReadOnly_Utility]
        public Barbarian_Class _Barbarian_Class;

        /// <summary>
        /// Of the twelve class fields, initialization looks up only Barbarian, Fighter and Ranger;
        /// this one and the rest keep whatever the Inspector assigned.
        /// </summary>
        [ReadOnly_Utility]
        public Bard_Class _Bard_Class;

        [ReadOnly_Utility]
        public Cleric_Class _Cleric_Class;

        [ReadOnly_Utility]
        public Druid_Class _Druid_Class;

        [ReadOnly_Utility]
        public Fighter_Class _Fighter_Class;

        [ReadOnly_Utility]
        public Monk_Class _Monk_Class;

        [ReadOnly_Utility]
        public Paladin_Class _Paladin_Class;

        [ReadOnly_Utility]
        public Ranger_Class _Ranger_Class;

        [ReadOnly_Utility]
        public Rogue_Class _Rogue_Class;

        [ReadOnly_Utility]
        public Sorcerer_Class _Sorcerer_Class;

        [ReadOnly_Utility]
        public Warlock_Class _Warlock_Class;

        [ReadOnly_Utility]
        public Wizard_Class _Wizard_Class;

        /// <summary>
        /// TEST_  CALLBACK
        /// </summary>

        public bool On_Initialize_GlobalUser_Callback()
        {
            // The capsule is 0.7 tall with its center 0.33 above the pivot, so it spans about
            // -0.02 to 0.68 in local height. A zero step offset keeps the controller from climbing
            // ledges on its own.
            characterController = GetComponent<CharacterController>();
            characterController.stepOffset = 0.0f;
            characterController.radius = 0.1f;
            characterController.height = 0.7f;
            characterController.center = new Vector3(0.0f, 0.33f, 0.0f);

            /// Intergrates hashIds With Human_Male
            hashIDs = GetComponentInChildren<HashIDs>();
            // The Animator is read from the HumanMale child, so a missing HumanMale makes the next
            // line throw a NullReferenceException.
            HumanMale humanMale = GetComponentInChildren<HumanMale>();
            animator = humanMale.GetComponent<Animator>();
            // Gives animator layer 1 full weight and sets the male flag through hashIDs, so
            // hashIDs has to come from the same hierarchy before these calls.
            animator.SetLayerWeight(1, 1.0f);
            animator.SetBool(hashIDs.isHuman_Male, true);

            /// Initailize Network
            _Entity.Initialize_Network_Listener();

            /// Configure Device_User_Spawn_Process
            if (isDeviceUser == true)
            {
                // Every helper receives this GlobalUser after the CharacterController and animator
                // are already configured, and the camera and aim are only set up once these
                // helpers exist.
                Initialize_Device_User_Ui_Manager();
                Initialize_Device_User_Keyboard_Input();
                Initialize_FreeMovement_Controller();
                Initialize_HeavyMovement_Controller();
                Initialize_Network_Manager();
                Initialize_Network_Transform_Emitter();
                
                // The camera prefab is instantiated as a child of this object.
                GameObject _Instance_NetWorkCamera = Instantiate(GameWorld._Script.spawnManager.GameObjectsDataBaseTemplate.NetworkCamera, transform);
                _Instance_NetWorkCamera.transform.SetParent(transform);
                _NetworkCamera = _Instance_NetWorkCamera.GetComponentInChildren<NetworkCamera>();
                _NetworkCamera.Set_Default_Values(this);
                // This search runs after the camera is parented here, so an Aim inside the spawned
                // camera prefab is found as well as one already under this object.
                _Aim = GetComponentInChildren<Aim>();
                _Aim.Set_Default_Values(this);

                // Offline device users still get input, camera and aim, but they never subscribe
                // to server events or announce their spawn.
                if (isConnected == true)
                {
                    Debug.Log("DeviceUser...Subscribing To Local Network Events Announcer");
                    Subscribe();
                    SendDeviceUserSpawn_Completion_Callback();
                }
            }

            // GetComponent returns null when a class component is absent, so each
            // Set_Default_Values call runs only for the classes present on this object.
            _Barbarian_Class = GetComponent<Barbarian_Class>();
            if (_Barbarian_Class != null) _Barbarian_Class.Set_Default_Values(this);

            _Fighter_Class = GetComponent<Fighter_Class>();
            if (_Fighter_Class != null) _Fighter_Class.Set_Default_Values(this);

            _Ranger_Class = GetComponent<Ranger_Class>();
            if (_Ranger_Class != null) _Ranger_Class.Set_Default_Values(this);

            if (_Barbarian_Class != null)
            {
                if (_Entity.IdentityData.Character.Identity.CLASS == GameClassName.Barbarian)
                {
                    _Entity.IdentityData.Character.Identity.CLASS = GameClassName.Barbarian;
                }
            }

            // Returns true on every path that reaches the end.
            return true;
        }

        private void Update()
        {
            if (isSpawn_Completed == true)
            {
                // Input is updated before aim within each frame.
                if (isDeviceUser == true)
                {
                    device_User_KeyBoard_Mouse_Input.Update_Device_User_Input();
                    _Aim._Update();
                }
            }
        }

        public void Write(string str)
        {
            // Sends text to the chat box's incoming queue when a chat box exists, and to the Unity
            // console otherwise.
            if (GameWorld._Script.chat_Box_Menu != null)
            {
                GameWorld._Script.chat_Box_Menu.incomingLogs.Enqueue(str);
            }
            else
            {
                print(str);
            }
        }

        public void Initialize_Device_User_Ui_Manager()
        {
            if (UiManager._Script != null)
            {
                UiManager._Script._Start();
            }
        }

        public void SendDeviceUserSpawn_Completion_Callback()
        {
            // Only event_name is set on this request.
            GameClient_Data_Download_REQUEST _request = new GameClient_Data_Download_REQUEST
            {
                event_name = "Device_User_Spawned_In_GameWorld"
            };

            // This runs right after Subscribe, so the listeners are already attached when replies
            // to the announcement arrive.
            Dratelin_Net._Script.Emit(_request);
            print("Device user Spawn-Process-Complete");
        }

        private void Initialize_Device_User_Keyboard_Input()
        {
            // Each initialization creates a new helper and replaces any earlier instance.
            device_User_KeyBoard_Mouse_Input = new Device_User_KeyBoard_Mouse_Input();
            device_User_KeyBoard_Mouse_Input.Set_Default_Values(this);
        }

        private void Initialize_FreeMovement_Controller()
        {
            device_User_CharacterController_Free_Movement = new Device_User_CharacterController_Free_Movement();
            device_User_CharacterController_Free_Movement.Set_Default_Values(this);
        }

        private void Initialize_HeavyMovement_Controller()
        {
            device_User_CharacterController_Heavy_Movement.Set_Default_Values(this);
        }

        private void Initialize_Network_Manager()
        {
            _Network_Manager = new DratelinNet_GameClient_IO_Manager();
            // Inside the device-user branch isDeviceUser is true, so the flag passed here equals
            // isConnected.
            _Network_Manager.Set_Default_Values(isDeviceUser && isConnected, this);
        }

        private void Initialize_Network_Transform_Emitter()
        {
            deviceUser_Network_Packets_Emitter = new DeviceUser_Network_Packets_Emitter();
            deviceUser_Network_Packets_Emitter.Set_Default_Values(this);
        }

        /// <summary>
        /// NETWORK_SERVER_CALLBACKS
        /// </summary>

        private void UDP_Listener(string event_name, DratelinNetEvent_UDP udp_e) 
        {
            // Only SnapShot packets are queued for the network manager to process later; every
            // other UDP event is ignored.
            if (event_name == "SnapShot")
            {
                // On the device-user path _Network_Manager is created before Subscribe, so it
                // already exists when packets arrive.
                _Network_Manager.Network_UDP_Packets_Recieved_Events.Enqueue(udp_e);
                return;
            }
        }

        private void Tcp_Listener(string event_name, DratelinNetEvent_TCP tcp_e)
        {
            if (event_name == "tcpSnapShot")
            {
                // Only quest ID 1.1 is handled. It sets Zone1Manager's current quest when that
                // manager exists, and it asks the game book for chapter 1.1's NPC even when no
                // Zone1Manager is present.
                if (tcp_e.data()["_questID"] != null)
                {
                    if (tcp_e.data()["_questID"].str == "1.1")
                    {
                            if (Zone1Manager._Script != null)
                            {
                                if (Zone1Manager._Script.currentQuestID != "1.1")
                                {
                                    Zone1Manager._Script.currentQuestID = "1.1";
                                }
                            }

                        GameWorld._Script.DataBase.NeverRage_Game_Book.Get_Chapter_NPC_Name_ID("1.1");
                    }
                }

                // Returning here keeps a tcpSnapShot event from reaching the disconnect check.
                return;
            }

            if (event_name == "Disconnect_GlobalUser")
            {
                Debug.Log("Dc" + tcp_e.RawData);
            }
        }

        private void Subscribe()
        {
            Dratelin_Net._Script.udpComponent.OnMelvoLorMessageReceived += UDP_Listener;
            Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived += Tcp_Listener;
        }

        private void UnSubscribe()
        {
            // Removal is skipped when Dratelin_Net._Script is null. Removing a handler that was
            // never added leaves the event unchanged, so running this from both OnDestroy and
            // OnApplicationQuit does no harm.
            if(Dratelin_Net._Script != null)
            {
                Dratelin_Net._Script.udpComponent.OnMelvoLorMessageReceived -= UDP_Listener;
                Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived -= Tcp_Listener;
            }
        }

        private void OnDestroy()
        {
            UnSubscribe();
        }

        private void OnApplicationQuit()
        {
            UnSubscribe();
            // Dictionary.Remove returns false instead of throwing when the ID is not present.
            GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.Remove(_Entity.IdentityData.ID);
        }
    }
}
