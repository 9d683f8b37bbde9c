/*
 * Central in-game menu controller: it tracks open menus in ActiveUiElements, toggles panels from
 * hotkeys and Escape, keeps the mouse cursor visible only while a menu is open, and wires the
 * settings panel's controls. _Start initialises the panels and settings listeners.
 * Handle_Ui_User_KeyBoard_Input first runs Handle_Mouse_Cursor_States and then reads
 * Input.GetKeyDown, so it sees presses only when called each frame. A menu name is appended only
 * when it is absent, so each name appears at most once. The last entry is therefore the most
 * recently opened menu, and OnEscape closes that one first.
 */
using System.Collections.Generic;
using MelvoLor;
using System;
using UnityEngine;
using MelvoLor.Utility;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace IxvaVo
{
    public class UiManager : MonoBehaviour
    {
       /// <summary>
       /// Set by the first instance to be enabled; a later instance destroys only its own UiManager
       /// component, not its GameObject.
       /// </summary>
       public static UiManager _Script;
        
        public enum MenuNames
        {
            Main_Menu_Home_Page,
            Character_Inspector_Menu,
            Feat_Menu,
            Abilities_Menu,
            Inventory_Menu,
            DungeonMaster_Menu,
            Settings
        }

        /// <summary>
        /// The reference is readonly but the list itself changes throughout; its order matters
        /// because OnEscape treats the last entry as the top menu.
        /// </summary>
        public readonly List<MenuNames> ActiveUiElements = new List<MenuNames>();

        /// <summary>
        /// Serialized but shown read-only; _Start turns it on once a LoginClient instance exists,
        /// and nothing here turns it off.
        /// </summary>
        [SerializeField] [ReadOnly_Utility] private bool isInBuildMode;
        
        public Canvas canvas;
        public MouseCursor _Mouse_Cursor;
        public Main_Menu_Panel _Main_Menu_Panel;
        public Character_Inspector_Menu_Ui_Panel _Character_Inspector_Menu_Ui_Panel;
        public Feat_Menu_Ui_Panel _Feat_Menu_Panel;
        public Abilities_Menu_Ui_Panel _Abilities_Menu_Ui_Panel;
        public Inventory_Ui_Panel _Inventory_Ui_Panel;
        public DungeonMaster_Menu_Ui_Panel _DungeonMaster_Menu_Ui_Panel;
        public Dialogue_Ui_Panel _Dialogue_Ui_Panel_Struct;
        public Settings_Menu_Panel _Settings_Menu_Panel;
        public HealthCanvas _HealthCanvas;
        public Game_PopUp_Windows PopUp_Windows;

        /// <summary>
        /// Filled from this GameObject in _Start when left unassigned.
        /// </summary>
        [ReadOnly_Utility]
        public Text_AutoTyper _AutoTyper;

        private bool lockMouseCursor;
        
        private void OnEnable()
        {
            if (_Script == null)
            {
                _Script = this;
            }
            else if (_Script != this)
            {
                Destroy(this);
            }
        }
        
        /// <summary>
        /// This is not Unity's Start callback, so it runs only when another script calls it. Every
        /// panel field must be assigned, since each is used without a null check. Clearing
        /// ActiveUiElements at the end means the session starts with no menu counted as open,
        /// whatever state the panels are in.
        /// </summary>
        public void _Start()
        {
            if (_AutoTyper == null)
            {
                _AutoTyper = this.GetComponent<Text_AutoTyper>();
            }
            
            
            if (LoginClient._Script != null && isInBuildMode == false)
            {
                isInBuildMode = true;
            }
            
            _Mouse_Cursor.Set_Default_Values();
            _Inventory_Ui_Panel.onUiManagerStart(this);
            _Character_Inspector_Menu_Ui_Panel.onUiManagerStart(this);
            _Feat_Menu_Panel.onUiManagerStart(this);
            _HealthCanvas.Start();
            Initialize_Default_Game_Settings_Panels();

            // The cursor is hidden only when the window has focus; after an unfocused start it
            // stays as it is until Handle_Mouse_Cursor_States runs.
            if (Application.isFocused)
            {
                _Mouse_Cursor.Hide_Mouse_Cursor();
            }
            
            // The main menu's escape handler is called only if its panel is active in the
            // hierarchy at start, and no list entry is added for it here.
            if (_Main_Menu_Panel.MainMenuPanel.activeInHierarchy)
            {
                _Main_Menu_Panel.onClick_Escape_Button();
            }

            if (ActiveUiElements.Count > 0)
            {
                ActiveUiElements.Clear();
            }
            
            _Settings_Menu_Panel.thisGameSetting_Controller_Menu_Panel.Set_Default_Values();
        }


        /// <summary>
        /// Each hotkey toggles one menu: if its name is absent, the name is appended and the
        /// panel's escape handler runs; otherwise the entry is removed. Hotkeys pressed in the same
        /// frame each toggle, so list order follows the check order C, I, [, ], O.
        /// </summary>
        public void Handle_Ui_User_KeyBoard_Input() 
        {
            Handle_Mouse_Cursor_States();

            
            // While the settings panel is capturing a key binding, all hotkeys are ignored and the
            // settings controller's Update is driven from here instead.
            if (_Settings_Menu_Panel.thisGameSetting_Controller_Menu_Panel.isBindingKey == false)
            {
                if (Input.GetKeyDown(KeyCode.C))
                {
                if (ActiveUiElements.Contains(MenuNames.Character_Inspector_Menu) == false) 
                {
                 ActiveUiElements.Add(MenuNames.Character_Inspector_Menu);
                
                 _Character_Inspector_Menu_Ui_Panel.onClick_Escape_Button();
                 } 
                else
                {
                 // The C menu closes through onClick_Back_Button, while the other hotkey menus
                 // call onClick_Escape_Button both to open and to close.
                 _Character_Inspector_Menu_Ui_Panel.onClick_Back_Button();
                 // The Contains check above guarantees that IndexOf finds the entry, so RemoveAt
                 // never gets -1.
                 ActiveUiElements.RemoveAt(ActiveUiElements.IndexOf(MenuNames.Character_Inspector_Menu)); 
                }
                }
                  
                  if (Input.GetKeyDown(KeyCode.I))
                {
                if (ActiveUiElements.Contains(MenuNames.Inventory_Menu) == false) 
                {
                 ActiveUiElements.Add(MenuNames.Inventory_Menu);
                
                 _Inventory_Ui_Panel.onClick_Escape_Button();
                 } 
                else
                {
                 _Inventory_Ui_Panel.onClick_Escape_Button();
                 ActiveUiElements.RemoveAt(ActiveUiElements.IndexOf(MenuNames.Inventory_Menu)); 
                }
                }
                  

                  if (Input.GetKeyDown(KeyCode.LeftBracket) && 
                    !Input.GetKey(KeyCode.LeftShift) &&
                    !Input.GetKey(KeyCode.RightShift)) //putting these to exclude when someone is shift-clicking
                {
                    if (ActiveUiElements.Contains(MenuNames.Feat_Menu) == false) 
                    {
                     ActiveUiElements.Add(MenuNames.Feat_Menu);
                     _Feat_Menu_Panel.onClick_Escape_Button();
                    }
                    else
                    {
                     _Feat_Menu_Panel.onClick_Escape_Button();
                     ActiveUiElements.RemoveAt(ActiveUiElements.IndexOf(MenuNames.Feat_Menu));     
                    }
                }
                
                
                
                if (Input.GetKeyDown(KeyCode.RightBracket) && !Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift)) //putting these to exlude when someone is shift-clicking
                {
                    if (ActiveUiElements.Contains(MenuNames.Abilities_Menu) == false)
                    {
                        ActiveUiElements.Add(MenuNames.Abilities_Menu);
                        _Abilities_Menu_Ui_Panel.onClick_Escape_Button();

                    }   
                    else
                    {
                        _Abilities_Menu_Ui_Panel.onClick_Escape_Button();
                        ActiveUiElements.RemoveAt(ActiveUiElements.IndexOf(MenuNames.Abilities_Menu));
                    }
                    
                }
                
             
                 
                if (Input.GetKeyDown(KeyCode.O))
                {
                 if (ActiveUiElements.Contains(MenuNames.DungeonMaster_Menu) == false) 
                 {
                            ActiveUiElements.Add(MenuNames.DungeonMaster_Menu);
                            _DungeonMaster_Menu_Ui_Panel.onClick_Escape_Button();
                            return;
                 }
                 
                             _DungeonMaster_Menu_Ui_Panel.onClick_Escape_Button();
                             ActiveUiElements.RemoveAt(ActiveUiElements.IndexOf(MenuNames.DungeonMaster_Menu));   
                }
                
            }
            else
            {
                _Settings_Menu_Panel.thisGameSetting_Controller_Menu_Panel.Update();
            }
            
        }
        
      
        /// <summary>
        /// Sets inWritingText on the input component of the entity stored under the device user's
        /// public ID. It does nothing when GameWorld has no instance or the ID has no entry.
        /// </summary>
        public void onUi_Text_Input_Field_Selected()
        {
            if (GameWorld._Script != null)
            {
                if (GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.ContainsKey(GameWorld._Script.DeviceUser_PublicID))
                {
                    GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[GameWorld._Script.DeviceUser_PublicID]
                        .thisGlobalUser.device_User_KeyBoard_Mouse_Input.inWritingText = true;
                }
            }
        }
        
        /// <summary>
        /// Clears the flag that onUi_Text_Input_Field_Selected sets, using the same two checks.
        /// </summary>
        public void onUi_Text_Input_Field_DeSelected()
        {
            if (GameWorld._Script != null)
            {
                if (GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.ContainsKey(GameWorld._Script.DeviceUser_PublicID))
                {
                    GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[GameWorld._Script.DeviceUser_PublicID]
                        .thisGlobalUser.device_User_KeyBoard_Mouse_Input.inWritingText = false;
                }
            }
        }
        
        
        /// <summary>
        /// Takes BaseEventData so it can be bound from an EventTrigger; each Drag_ method only
        /// forwards the data to its panel's onMouseDrag.
        /// </summary>
        public void Drag_Main_Menu_Home_Page(BaseEventData data)
        {
            _Main_Menu_Panel.onMouseDrag(data);
        }
        
        
        public void Drag_Character_Inspector_Menu(BaseEventData data)
        {
            _Character_Inspector_Menu_Ui_Panel.onMouseDrag(data);
        }

        public void Drag_FeatMenu(BaseEventData data)
        {
            _Feat_Menu_Panel.onMouseDrag(data);
        }
        
        
        public void Drag_Abilities_Menu(BaseEventData data)
        {
            _Abilities_Menu_Ui_Panel.onMouseDrag(data);
        }

        public void Drag_Inventory_Menu(BaseEventData data)
        {
            _Inventory_Ui_Panel.onMouseDrag(data);
        }

        public void Drag_DungeonMaster_Menu(BaseEventData data)
        {
            _DungeonMaster_Menu_Ui_Panel.onMouseDrag(data);
        }

        public void Drag_Settings_Menu(BaseEventData data)
        {
            _Settings_Menu_Panel.onMouseDrag(data);
        }

        /// <summary>
        /// Creates GameSettings only when it is missing. If the checked controls are assigned, it
        /// then adds value-change listeners that ignore the new value and call the panel's
        /// parameterless handlers. Each call adds another set of listeners, so a second call would
        /// run every handler twice per change.
        /// </summary>
        public void Initialize_Default_Game_Settings_Panels()
        {
            if (_Settings_Menu_Panel.gameSettings == null)
            {
                 _Settings_Menu_Panel.gameSettings = new GameSettings();
            }
            
            if (_Settings_Menu_Panel.fullscreenToggle != null && 
                _Settings_Menu_Panel.resolutionDropdown != null &&
                _Settings_Menu_Panel.textureQualityDropdown != null &&
                _Settings_Menu_Panel.vSyncDropdown != null &&
                _Settings_Menu_Panel.musicVolumeSlider != null &&
                _Settings_Menu_Panel.resolutionDropdown != null)
            {
                _Settings_Menu_Panel.fullscreenToggle.onValueChanged.AddListener(a => {_Settings_Menu_Panel.OnFullScreenToggle(); });
                _Settings_Menu_Panel.resolutionDropdown.onValueChanged.AddListener(a => {_Settings_Menu_Panel.OnResolutionChange(); });
                _Settings_Menu_Panel.textureQualityDropdown.onValueChanged.AddListener(a => {_Settings_Menu_Panel.OnTextureQualityChange(); });
                _Settings_Menu_Panel.antialiasingDropdown.onValueChanged.AddListener(a => {_Settings_Menu_Panel.OnAntialiasingChange(); });
                _Settings_Menu_Panel.vSyncDropdown.onValueChanged.AddListener(a => {_Settings_Menu_Panel.OnVSyncChange(); });
                _Settings_Menu_Panel.musicVolumeSlider.onValueChanged.AddListener(a => {_Settings_Menu_Panel.OnMusicVolumeChange(); });
                // The dropdown is cleared and refilled in Screen.resolutions order, so option
                // index n matches resolutions[n]; for example, the third option is resolutions[2].
                _Settings_Menu_Panel.resolutions = Screen.resolutions;
                _Settings_Menu_Panel.resolutionDropdown.ClearOptions();
                
                foreach (var resolution in _Settings_Menu_Panel.resolutions)
                {
                    _Settings_Menu_Panel.resolutionDropdown.options.Add(new TMP_Dropdown.OptionData(resolution.ToString()));
                }
            }
            
        }
        
        /// <summary>
        /// Closes only the most recent menu. The loop finds the entry whose index plus one equals
        /// Count, which is the last entry because names never repeat. For example, with
        /// [Inventory_Menu, Feat_Menu], Escape closes the feat panel and leaves [Inventory_Menu],
        /// and a second press closes the inventory. With an empty list, it opens the main menu and
        /// shows the cursor instead.
        /// </summary>
        public void OnEscape()
        {
            if (ActiveUiElements.Count > 0)
            {
                foreach (MenuNames uiElement in ActiveUiElements)
                {
                    if (ActiveUiElements.IndexOf(uiElement) + 1 == ActiveUiElements.Count )
                    {
                        switch (uiElement)
                        {
                            case MenuNames.Main_Menu_Home_Page:
                                _Main_Menu_Panel.onClick_Back_Button();
                                ActiveUiElements.RemoveAt(ActiveUiElements.IndexOf(uiElement)); 
                                // Closing the main menu as the last open entry hides the cursor;
                                // the other cases leave that to Handle_Mouse_Cursor_States.
                                if (ActiveUiElements.Count == 0)
                                {
                                    _Mouse_Cursor.Hide_Mouse_Cursor();
                                }
                                break;
                            case MenuNames.Character_Inspector_Menu:
                                _Character_Inspector_Menu_Ui_Panel.onClick_Back_Button();
                                ActiveUiElements.RemoveAt(ActiveUiElements.IndexOf(uiElement));   
                                break;
                            case MenuNames.Feat_Menu:
                                _Feat_Menu_Panel.onClick_Back_Button();
                                ActiveUiElements.RemoveAt(ActiveUiElements.IndexOf(uiElement)); 
                                break;
                            case MenuNames.Abilities_Menu:
                                _Abilities_Menu_Ui_Panel.onClick_Back_Button();
                                ActiveUiElements.RemoveAt(ActiveUiElements.IndexOf(uiElement)); 
                                break;
                            case MenuNames.Inventory_Menu:
                                _Inventory_Ui_Panel.onClick_Back_Button();
                                ActiveUiElements.RemoveAt(ActiveUiElements.IndexOf(uiElement)); 
                                break;
                            case MenuNames.DungeonMaster_Menu:
                                _DungeonMaster_Menu_Ui_Panel.onClick_Back_Button();
                                ActiveUiElements.RemoveAt(ActiveUiElements.IndexOf(uiElement));
                                break;
                            case MenuNames.Settings:
                                _Settings_Menu_Panel.onClick_Back_Button();
                                ActiveUiElements.RemoveAt(ActiveUiElements.IndexOf(uiElement)); 
                                break;
                        } 
                        // Returning right after RemoveAt stops the foreach from continuing over a
                        // list it just changed, which would throw InvalidOperationException.
                        return;
                    }
                }
            }

            // Reached only when the list was empty on entry, since a non-empty list always returns
            // from inside the loop.
            if (!ActiveUiElements.Contains(MenuNames.Main_Menu_Home_Page) && ActiveUiElements.Count == 0)
            {
                ActiveUiElements.Add(MenuNames.Main_Menu_Home_Page);
                _Main_Menu_Panel.onClick_Escape_Button();
                _Mouse_Cursor.ShowMouseCursor();
            }
        }

        /// <summary>
        /// Uses the same add-or-remove toggle as the hotkeys and closes through
        /// onClick_Back_Button.
        /// </summary>
        public void Open_Settings_Menu()
        {
            if (ActiveUiElements.Contains(MenuNames.Settings) == false)
            {
                ActiveUiElements.Add(MenuNames.Settings);
               _Settings_Menu_Panel.onClick_Escape_Button();
                return;
            }
            
            _Settings_Menu_Panel.onClick_Back_Button();
            ActiveUiElements.RemoveAt(ActiveUiElements.IndexOf(MenuNames.Settings));
        }

        /// <summary>
        /// Calls every panel's back handler without checking or changing ActiveUiElements, so the
        /// caller must clear the list itself, as Handle_Mouse_Cursor_States does.
        /// </summary>
        public void Diable_All_Menu()
        {
            _Main_Menu_Panel.onClick_Back_Button();
            _Character_Inspector_Menu_Ui_Panel.onClick_Back_Button();
            _Feat_Menu_Panel.onClick_Back_Button();
            _Abilities_Menu_Ui_Panel.onClick_Back_Button();
            _Inventory_Ui_Panel.onClick_Back_Button();
            _Inventory_Ui_Panel.onClick_Back_Button();
            _DungeonMaster_Menu_Ui_Panel.onClick_Back_Button();
            _Settings_Menu_Panel.onClick_Back_Button();
        }

        /// <summary>
        /// If the left mouse button is released over no UI element while any menu is open, all
        /// menus close and the list is emptied. After that, cursor visibility follows the list on
        /// every call: shown while at least one menu is open, hidden when none is.
        /// </summary>
        public void Handle_Mouse_Cursor_States()
        {
             if (EventSystem.current.IsPointerOverGameObject() == false 
                 && ActiveUiElements.Count > 0
                 && Input.GetMouseButtonUp(0))
             {
                 _Mouse_Cursor.Hide_Mouse_Cursor();
                 Diable_All_Menu();
                 ActiveUiElements.Clear();
             }

            if (ActiveUiElements.Count > 0)
            {
                // The visibility check avoids calling ShowMouseCursor every frame once the cursor
                // is shown; the hide below has no such check.
                if (Cursor.visible == false)
                {
                    _Mouse_Cursor.ShowMouseCursor();
                }
            }

            if (ActiveUiElements.Count <= 0)
            {
               _Mouse_Cursor.Hide_Mouse_Cursor();
               
            }
        }

        
        /// <summary>
        /// Application.Quit has no effect in the Unity editor; it only closes a built player.
        /// </summary>
        public void Quit_Application()
        {
            Application.Quit();
        }


        

    }
}
