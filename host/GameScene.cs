// Host: builds the game scene from the game's own classes, as its scene file would: objects named after the fields that hold them.
using System.Collections.Generic;
using IxvaVo;
using MelvoLor;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// Root objects made through Go and Ui, held inactive until the end of Build.
    /// </summary>
    static List<GameObject> roots;

    /// <summary>
    /// Resets roots, so each call builds and wakes only its own objects. When online is false,
    /// GameWorld gets a fresh local GameWorld_Dictionaries; when true, DataBase is not touched
    /// here.
    /// </summary>
    public static void Build(bool online)
    {
        roots = new List<GameObject>();

        // Assets: class templates and the spawnable objects data base with its prefabs, kept under an inactive root.
        var barbarian = Class(GameClassName.Barbarian);
        // Two named abilities with keys 1 and 2, then placeholders 3 to 27 without keys: 27 slots
        // in all. This matches the 27 ability slot images built for the UI below.
        barbarian.Abilities.Add(Slot("Rage", KeyCode.Alpha1));
        barbarian.Abilities.Add(Slot("Unarmored Defense", KeyCode.Alpha2));
        for (int i = 3; i <= 27; i++) barbarian.Abilities.Add(Slot("Ability_" + i, KeyCode.None));
        // Created directly rather than through Go, so it is not in roots. It stays inactive after
        // Build, and templates under it run no Awake or Update.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        var player = Go("globalUserPrefab", prefabs.transform);
        var user = player.AddComponent<GlobalUser>();
        // No Entity is added here. The code relies on one being on the object once GlobalUser is
        // there, and sets the character's class on it.
        var entity = player.GetComponent<Entity>();
        entity.IdentityData.Character.Identity.CLASS = GameClassName.Barbarian;
        player.AddComponent<CharacterController>();
        // Each class component gets its own template. Only the barbarian's holds abilities.
        player.AddComponent<Barbarian_Class>().BARBARIAN_CLASS_DATA = barbarian;
        player.AddComponent<Fighter_Class>().FIGHTER_CLASS_DATA = Class(GameClassName.Fighter);
        player.AddComponent<Ranger_Class>().RANGER_CLASS_DATA = Class(GameClassName.Ranger);
        var model = Go("animator", player.transform);
        model.AddComponent<HashIDs>();
        model.AddComponent<HumanMale>();
        model.AddComponent<Animator>();
        model.AddComponent<CharacterMesh>();
        Go("_Aim", player.transform, new Vector3(0, 0.5f, 0)).AddComponent<Aim>();
        Go("cameraLookTarget", player.transform, new Vector3(0, 0.6f, 0));
        // The viewer sits 1.5 ahead of the player and is turned 180 degrees about y to face back
        // at it. Its camera starts disabled.
        var viewer = Go("Character_Inspector_Model_Viewer_Camera", player.transform, new Vector3(0, 0.4f, 1.5f));
        viewer.transform.localRotation = Quaternion.Euler(0, 180, 0);
        viewer.AddComponent<Camera>().enabled = false;
        // The one viewer component is stored both on the GlobalUser and on the Entity.
        user.Character_Inspector_Model_Viewer_Camera = entity.user_Character_Inpector_Model_Viewer_Camera = viewer.AddComponent<User_Character_Inpector_Model_Viewer_Camera>();

        var netCam = Go("NetworkCamera", prefabs.transform);
        // The pivot is 3 units behind the network camera object. It carries the MainCamera tag and
        // a disabled camera.
        var pivot = Go("_User_CharacterController_Camera_View_Collider", netCam.transform, new Vector3(0, 0, -3));
        netCam.AddComponent<NetworkCamera>()._User_CharacterController_Camera_View_Collider = pivot.AddComponent<User_CharacterController_Camera_View_Collider>();
        pivot.tag = "MainCamera";
        pivot.AddComponent<Camera>().enabled = false;

        // A runtime data-base asset holding the two templates; SpawnManager receives it below.
        var objects = ScriptableObject.CreateInstance<GameWorldObjectsDataBase>();
        objects.globalUserPrefab = player;
        objects.NetworkCamera = netCam;

        // World: floor, GameWorld with its spawners, loading screen, preview area, zone, triggers, chest, nodes.
        var floor = Go("floor", null, new Vector3(0, -0.5f, 0));
        floor.tag = "floor";
        // A solid 500 x 500 box one unit high, centred at y = -0.5, so its top is at y = 0.
        Box(floor, new Vector3(500, 1, 500), false);

        var world = Go("GameWorld");
        var gameWorld = world.AddComponent<GameWorld>();
        // GameWorld, SpawnManager and both spawn handlers all live on the one GameWorld object.
        var spawn = gameWorld.spawnManager = world.AddComponent<SpawnManager>();
        spawn.GameObjectsDataBaseTemplate = objects;
        spawn.User_Spawner = world.AddComponent<User_Spawner_Handler>();
        spawn.User_Spawner.spawnPoint = Go("spawnPoint", world.transform).transform;
        spawn.Npc_Spawner = world.AddComponent<Npc_Spawner_Handler>();
        if (!online) gameWorld.DataBase = ScriptableObject.CreateInstance<GameWorld_Dictionaries>();

        var loading = Ui("scene_Transition_Manager", null);
        loading.AddComponent<Canvas>();
        var transition = gameWorld.scene_Transition_Manager = loading.AddComponent<Scene_Transition_Manager>();
        transition.splashImage = Ui<Image>("splashImage", loading.transform);
        // The progress bar is created inactive; the splash image is active.
        transition.loadingProgressBar = Ui<Slider>("loadingProgressBar", loading.transform, false);

        var preview = Go("previewArea").AddComponent<PreviewArea>();
        preview.DefaultCamera = Go("DefaultCamera", preview.transform, new Vector3(0, 2, -5)).AddComponent<Camera>();
        // The preview area is passed to LauncherScene.Set on gameWorld under the name
        // "previewArea".
        LauncherScene.Set(gameWorld, "previewArea", preview);

        Go("Zone1Manager").AddComponent<Zone1Manager>();
        var section = Go("Section_Trigger", null, new Vector3(0, 0.5f, 2));
        // A 2 x 1 x 1 trigger box centred at z = 2, sitting on the floor.
        Box(section, new Vector3(2, 1, 1), true);
        var trigger = section.AddComponent<Section_Trigger>();
        trigger.SectionNumber = 2;
        trigger.cutSceneTriggerNumber = 1;
        trigger.cutSceneCamera = Go("cutSceneCamera", section.transform, new Vector3(0, 3, 2)).AddComponent<Camera>();
        // The cut-scene camera starts inactive. Its end position is 5 units further along z.
        trigger.cutSceneCamera.gameObject.SetActive(false);
        trigger.cutSceneCameraEndPosition = Go("cutSceneCameraEndPosition", section.transform, new Vector3(0, 3, 7)).transform;

        var loot = Go("loot", null, new Vector3(-2, 0.5f, 0));
        // The chest's trigger box stands at x = -2. Its chestObject child has an Animator, and an
        // EmberMissile sits beside it.
        Box(loot, new Vector3(1.5f, 1, 1.5f), true);
        var chest = loot.AddComponent<LootChestAnimationTrigger>();
        (chest.chestObject = Go("chestObject", loot.transform)).AddComponent<Animator>();
        Go("EmberMissile", loot.transform).AddComponent<EmberMissile>();

        var nodes = Go("NodeContainer").AddComponent<NodeContainer>();
        // Two nodes, at (3, 0, 3) and (-3, 0, 3).
        nodes.Nodes = new[] { Go("Nodes[0]", nodes.transform, new Vector3(3, 0, 3)), Go("Nodes[1]", nodes.transform, new Vector3(-3, 0, 3)) };
        Go("Network_Container_Spawner").AddComponent<Network_Container_Spawner>();
        // The scene's EventSystem, which the host's input and UI selection work through.
        Go("EventSystem").AddComponent<EventSystem>();

        // UI: UiManager with its canvas and every panel its fields hold.
        var uiObject = Go("UiManager");
        var ui = uiObject.AddComponent<UiManager>();
        ui._AutoTyper = uiObject.AddComponent<Text_AutoTyper>();
        var canvasObject = Ui("canvas", uiObject.transform);
        ui.canvas = canvasObject.AddComponent<Canvas>();
        var c = canvasObject.transform;

        // Panels start inactive. The three buttons on the main menu are told apart only by their
        // MenuButtonType.
        var mainMenu = ui._Main_Menu_Panel.MainMenuPanel = Panel("MainMenuPanel", c);
        MenuButton("Escape_Menu", mainMenu.transform, MenuButtonType.Escape_Menu);
        MenuButton("Quit_Application", mainMenu.transform, MenuButtonType.Quit_Application);
        MenuButton("Opens_Settings_Content_Page", mainMenu.transform, MenuButtonType.Opens_Settings_Content_Page);
        ui._Character_Inspector_Menu_Ui_Panel.CharacterInspectorMenuPanel = Panel("CharacterInspectorMenuPanel", c);
        ui._Feat_Menu_Panel.FeatMenuPanel = Panel("FeatMenuPanel", c);
        ui._DungeonMaster_Menu_Ui_Panel.DungeonMasterMenuPanel = Panel("DungeonMasterMenuPanel", c);
        // The health bar, shown until its Start hides it.
        ui._HealthCanvas.HealthBar_UiPanel = Ui("HealthBar_UiPanel", c);
        ui._HealthCanvas.Health_Slider = Ui<Slider>("Health_Slider", ui._HealthCanvas.HealthBar_UiPanel.transform);
        // The slider's fill graphic; a Slider draws its value through fillRect.
        ui._HealthCanvas.Health_Slider.fillRect = Ui<Image>("Fill", ui._HealthCanvas.Health_Slider.transform).rectTransform;

        var abilities = ui._Abilities_Menu_Ui_Panel.AbilitiesMenuPanel = Panel("AbilitiesMenuPanel", c);
        ui._Abilities_Menu_Ui_Panel.slots = new List<Ability_Slot>();
        // Each of the 27 slots holds only an image named after its index.
        for (int i = 0; i < 27; i++) ui._Abilities_Menu_Ui_Panel.slots.Add(new Ability_Slot { abilityPower_imagee = Ui<Image>("slots[" + i + "]", abilities.transform) });

        var inventory = ui._Inventory_Ui_Panel.InventoryPanel = Panel("InventoryPanel", c);
        ui._Inventory_Ui_Panel.inventorySlot = new GameObject[20];
        // 20 inventory slots, stored as GameObjects rather than as their images.
        for (int i = 0; i < 20; i++) ui._Inventory_Ui_Panel.inventorySlot[i] = Ui<Image>("inventorySlot[" + i + "]", inventory.transform).gameObject;
        ui._Inventory_Ui_Panel.DataBaseInstance = ScriptableObject.CreateInstance<SpellDataBase_Template>();
        ui._Inventory_Ui_Panel.DataBaseInstance.EmberSprite = Icon("EmberSprite");
        // The inventory refers to the chest built in the world above.
        ui._Inventory_Ui_Panel.loot = chest;

        var dialogue = ui._Dialogue_Ui_Panel_Struct.DialoguePanel = Panel("DialoguePanel", c);
        ui._Dialogue_Ui_Panel_Struct.dialogueText = Ui<Text>("dialogueText", dialogue.transform);

        // Settings panel, its controls and the controller (key binding) page.
        var settings = Panel("SettingMenuPanel", c);
        ui._Settings_Menu_Panel.SettingMenuPanel = settings;
        var s = settings.transform;
        ui._Settings_Menu_Panel.fullscreenToggle = Ui<Toggle>("fullscreenToggle", s);
        // Each dropdown is filled with its option texts in the order given.
        ui._Settings_Menu_Panel.resolutionDropdown = Dropdown("resolutionDropdown", s, "Option A", "Option B", "Option C");
        ui._Settings_Menu_Panel.textureQualityDropdown = Dropdown("textureQualityDropdown", s, "Full Res", "Half Res", "Quarter Res", "Eighth Res");
        ui._Settings_Menu_Panel.antialiasingDropdown = Dropdown("antialiasingDropdown", s, "Disabled", "2x", "4x", "8x");
        ui._Settings_Menu_Panel.vSyncDropdown = Dropdown("vSyncDropdown", s, "Don't Sync", "Every V Blank", "Every Second V Blank");
        ui._Settings_Menu_Panel.musicVolumeSlider = Ui<Slider>("musicVolumeSlider", s);
        // Music volume starts at full.
        ui._Settings_Menu_Panel.musicVolumeSlider.value = 1;
        ui._Settings_Menu_Panel.MusicSource = Go("MusicSource", uiObject.transform).AddComponent<AudioSource>();
        // The scaler goes on the canvas object, not on the settings panel.
        ui._Settings_Menu_Panel.canvasScaler = canvasObject.AddComponent<CanvasScaler>();
        MenuButton("Opens_Settings_Ui_Controller_Content_Page", s, MenuButtonType.Opens_Settings_Ui_Controller_Content_Page);

        var controller = ui._Settings_Menu_Panel.thisGameSetting_Controller_Menu_Panel;
        controller.Content_ScrollView = Panel("Content_ScrollView", s);
        var popUpText = Ui<TextMeshProUGUI>("popUpText", controller.Content_ScrollView.transform);
        // actions and keys pair up by index: index 2 binds Jump to Space.
        string[] actions = { "Crouch", "Interact", "Jump", "Mount_Skill", "Slide", "Voice_Chat", "Sprint" };
        KeyCode[] keys = { KeyCode.X, KeyCode.E, KeyCode.Space, KeyCode.G, KeyCode.Z, KeyCode.V, KeyCode.LeftShift };
        var keyButtons = new Menu_Ui_Button[actions.Length];
        controller.Gameplay_Keyboard_Generic_Action_Abilities_Keys = new Ability_Slot[actions.Length];
        for (int i = 0; i < actions.Length; i++)
        {
            controller.Gameplay_Keyboard_Generic_Action_Abilities_Keys[i] = new Ability_Slot { name = actions[i], Activation_KeyCode = keys[i] };
            var b = keyButtons[i] = MenuButton(actions[i], controller.Content_ScrollView.transform, MenuButtonType.GameSetting_Controller_Menu_Panel_Key_Binding_Button);
            b.keyBind_Ability_Category = KeyBind_Ability_Category.Generic;
            b.keyBind_Ability_Category_Array_Index = i;
            // Buttons stack from y = 330 down in steps of 110: index 0 at 330, index 6 at -330,
            // all at x = -400.
            b.transform.localPosition = new Vector3(-400, 330 - 110 * i, 0); // a column apart from the other UI, so the pointer can point at each
            b.popUpText = popUpText;
            // Each binding button has a child text titled after its action.
            b.binded_Key_Title_Text = Ui<TextMeshProUGUI>(actions[i] + "_binded_Key_Title_Text", b.transform);
        }
        // The controller goes to Set as one boxed object, and that box is cast back and stored.
        // The field Set writes therefore ends up in UiManager even when the panel type is a value
        // type, whose local copy would otherwise be lost.
        object boxed = controller;
        LauncherScene.Set(boxed, "menu_Ui_Keybind_Buttons", keyButtons);
        ui._Settings_Menu_Panel.thisGameSetting_Controller_Menu_Panel = (GameSetting_Controller_Menu_Panel)boxed;

        var popUp = ui.PopUp_Windows.PopUp_Windows_Panel = Panel("PopUp_Windows_Panel", c);
        // The pop-up panel's own RectTransform, which Ui added when creating it.
        ui.PopUp_Windows.rectTransform = (RectTransform)popUp.transform;
        ui.PopUp_Windows.ReadMe_Prompt_Panel = Ui("ReadMe_Prompt_Panel", popUp.transform);
        ui.PopUp_Windows.ReadMe_Prompt_Panel_TextLines = new TMP_Text[3];
        // Three text lines under the read-me prompt, named by index.
        for (int i = 0; i < 3; i++) ui.PopUp_Windows.ReadMe_Prompt_Panel_TextLines[i] = Ui<TextMeshProUGUI>("ReadMe_Prompt_Panel_TextLines[" + i + "]", ui.PopUp_Windows.ReadMe_Prompt_Panel.transform);
        MenuButton("OverWrite_Keybind", popUp.transform, MenuButtonType.OverWrite_Keybind);

        // Chat and logs: 11 reused message slots and 11 log slots, the chat and log views, the input field that pauses movement while selected.
        var chat = gameWorld.chat_Box_Menu = Ui<Chat_Box_Menu_Ui_Panel>("Chat_Box_Menu_Ui_Panel", c);
        var t = chat.transform;
        chat._Message_ViewPort = Ui("_Message_ViewPort", t).transform;
        chat._Message_ViewPort_Content = Ui("_Message_ViewPort_Content", chat._Message_ViewPort).transform;
        chat._Logs_ViewPort = Ui("_Logs_ViewPort", t).transform;
        chat._Logs_ViewPort_Content = Ui("_Logs_ViewPort_Content", chat._Logs_ViewPort).transform;
        // 11 message slots and 11 log slots, each a text under its viewport's content object.
        chat._Messages = new Message[11];
        for (int i = 0; i < 11; i++) chat._Messages[i] = new Message { textMeshPro_Text = Ui<TextMeshProUGUI>("_Messages[" + i + "]", chat._Message_ViewPort_Content) };
        chat._Logs = new Message[11];
        for (int i = 0; i < 11; i++) chat._Logs[i] = new Message { textMeshPro_Text = Ui<TextMeshProUGUI>("_Logs[" + i + "]", chat._Logs_ViewPort_Content) };
        chat.tMP_InputField = Ui<TMP_InputField>("tMP_InputField", t);
        // Selecting the chat input calls UiManager's selected handler; deselecting calls its
        // deselected handler.
        chat.tMP_InputField.onSelect.AddListener(_ => ui.onUi_Text_Input_Field_Selected());
        chat.tMP_InputField.onDeselect.AddListener(_ => ui.onUi_Text_Input_Field_DeSelected());

        var console = Ui<DeveloperConsole>("DeveloperConsole", c);
        console.inputField = Ui<TMP_InputField>("inputField", console.transform);

        var container = Ui<DialoguePanel_GameObjectContainer>("DialoguePanel_GameObjectContainer", c);
        container.DialoguePanel_1 = Panel("DialoguePanel_1", container.transform);
        container.DialoguePanel_1_SpaceBarText = Ui<Text>("DialoguePanel_1_SpaceBarText", container.DialoguePanel_1.transform);
        var intro = Ui<Zone1_Intro_DialogueTemplate>("Zone1_Intro_DialogueTemplate", c);
        // Four dialogue texts, named DialogueText_Box1 to DialogueText_Box4, each passed to Set
        // under the same name on the intro template.
        for (int i = 1; i <= 4; i++) LauncherScene.Set(intro, "DialogueText_Box" + i, Ui<Text>("DialogueText_Box" + i, intro.transform));

        var popUps = Ui<PopUpText_Manager>("PopUpText_Manager", c);
        Ui<PopUpText_Ref_Parent>("PopUpText_Ref_Parent", popUps.transform);
        popUps.PopUpText_Objects = new GameObject[3];
        // Three pop-up texts, stored as GameObjects under the manager.
        for (int i = 0; i < 3; i++) popUps.PopUpText_Objects[i] = Ui<Text>("PopUpText_Objects[" + i + "]", popUps.transform).gameObject;

        // Each menu panel's EventTrigger hands its drags to UiManager's Drag_ handlers.
        Drag(mainMenu, ui.Drag_Main_Menu_Home_Page);
        Drag(ui._Character_Inspector_Menu_Ui_Panel.CharacterInspectorMenuPanel, ui.Drag_Character_Inspector_Menu);
        Drag(ui._Feat_Menu_Panel.FeatMenuPanel, ui.Drag_FeatMenu);
        Drag(abilities, ui.Drag_Abilities_Menu);
        Drag(inventory, ui.Drag_Inventory_Menu);
        Drag(ui._DungeonMaster_Menu_Ui_Panel.DungeonMasterMenuPanel, ui.Drag_DungeonMaster_Menu);
        Drag(settings, ui.Drag_Settings_Menu);

        // As in a loaded scene: every field is set before any Awake/OnEnable runs.
        foreach (var root in roots) root.SetActive(true);
    }

    static GameClassTemplate Class(GameClassName name)
    {
        var template = ScriptableObject.CreateInstance<GameClassTemplate>();
        // Named after the enum value, e.g. "Barbarian_Class".
        template.name = name + "_Class";
        template.className = name;
        return template;
    }

    /// <summary>
    /// An ability slot whose icon sprite carries the ability's name.
    /// </summary>
    static Ability_Slot Slot(string name, KeyCode key) => new Ability_Slot { name = name, Activation_KeyCode = key, abilityPower_sprite = Icon(name) };

    /// <summary>
    /// A sprite that holds nothing but a name.
    /// </summary>
    static Sprite Icon(string name) => new Sprite { name = name };

    // A new object under parent, or a new inactive root (activated at the end of Build).
    static GameObject Go(string name, Transform parent = null, Vector3 position = default) => Place(new GameObject(name), parent, true, position);

    /// <summary>
    /// Like Go but with a RectTransform, for UI. A child may be created inactive.
    /// </summary>
    static GameObject Ui(string name, Transform parent, bool active = true) => Place(new GameObject(name, typeof(RectTransform)), parent, active, default);

    /// <summary>
    /// A root is made inactive and recorded for Build to wake at the end. A child is parented with
    /// worldPositionStays false, so the given local position holds under the parent's transform.
    /// </summary>
    static GameObject Place(GameObject g, Transform parent, bool active, Vector3 position)
    {
        if (parent == null) { g.SetActive(false); roots.Add(g); }
        else { g.transform.SetParent(parent, false); g.SetActive(active); }
        g.transform.localPosition = position;
        return g;
    }

    static T Ui<T>(string name, Transform parent, bool active = true) where T : Component => Ui(name, parent, active).AddComponent<T>();

    // A menu panel: an inactive 600 x 400 image, so its rim shows around the 100 x 100 elements drawn over its centre.
    static GameObject Panel(string name, Transform parent)
    {
        // Created inactive, so each panel is shown only when something enables it.
        var g = Ui(name, parent, false);
        g.AddComponent<Image>();
        ((RectTransform)g.transform).sizeDelta = new Vector2(600, 400);
        return g;
    }

    static Menu_Ui_Button MenuButton(string name, Transform parent, MenuButtonType type)
    {
        // Each menu button is an Image with a Menu_Ui_Button whose type decides which button it
        // is.
        var b = Ui<Image>(name, parent).gameObject.AddComponent<Menu_Ui_Button>();
        b.Button_Type = type;
        return b;
    }

    static TMP_Dropdown Dropdown(string name, Transform parent, params string[] options)
    {
        var d = Ui<TMP_Dropdown>(name, parent);
        foreach (var o in options) d.options.Add(new TMP_Dropdown.OptionData(o));
        return d;
    }

    /// <summary>
    /// Adds a new EventTrigger with one Drag entry that calls handler.
    /// </summary>
    static void Drag(GameObject panel, UnityEngine.Events.UnityAction<BaseEventData> handler)
    {
        var entry = new EventTrigger.Entry { eventID = EventTriggerType.Drag };
        entry.callback.AddListener(handler);
        panel.AddComponent<EventTrigger>().triggers.Add(entry);
    }

    /// <summary>
    /// A box collider of the given size: solid, or a trigger when trigger is true.
    /// </summary>
    static void Box(GameObject g, Vector3 size, bool trigger)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
    }
}
