/*
 * Drives the game scene's parts through the shared test base. Most tests build the offline scene
 * with Offline, move the player with Place or a held key in Walk, and feed pointer input with
 * Mouse. They then read component state, camera activity or captured log lines. Frames advance at
 * the base's fixed 1/60 s step, while Walk waits in real time through the base's Until. Components
 * are found by object name or through their static _Script instances, and Kept checks that each of
 * those allows only one instance. The last test leaves the offline scene, registers and verifies
 * an account against a local server, and plays as that user.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using IxvaVo;
using IxvaVo.GameContent;
using MelvoLor;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Game world parts as the game scene holds them: console, triggers, dialogue, tasks, pop-ups, health, AI, drag and drop, chest, settings, cursor.
public class GameWorldPartsTests : GameTest
{
    /// <summary>
    /// Object name the offline scene gives its spawned player; Offline looks it up after start-up.
    /// </summary>
    const string Player = "Device_User: Offline_Player";

    /// <summary>
    /// Builds the scene through GameScene.Build(false) and returns the player, throwing instead of
    /// returning null if no object of that name exists after start-up.
    /// </summary>
    static GameObject Offline()
    {
        GameScene.Build(false);
        // Thirty frames at 1/60 s, half a second of game time, let the scene start up and spawn
        // the player before the lookup.
        Frames(30);
        return Obj(Player) ?? throw new Exception("player not spawned");
    }

    // Holds the key in real time (the game's offline input tick runs on its own clock) until the condition holds.
    static void Walk(KeyCode key, Func<bool> until)
    {
        Input.SetKey(key, true);
        // Fails the test if the condition has not held within 30 seconds; on success the key is
        // released so later presses start from an up state.
        Assert.True(Until(until, 30));
        Input.SetKey(key, false);
    }

    static void Place(GameObject go, Vector3 position)
    {
        // The five frames after the teleport let triggers and other per-frame code react to the
        // new position before anything is checked.
        go.transform.position = position;
        Frames(5);
    }

    static void Mouse(float x, float y, bool? button = null)
    {
        Input.SetMousePosition(new Vector3(x, y, 0));
        // Button index 0 is the left button; null leaves its state unchanged, so a drag is a
        // press, moves without a button value, then a release.
        if (button != null) Input.SetMouseButton(0, button.Value);
        Frames(1);
    }

    [Fact]
    public void DeveloperConsole_LogsRoundedMagnitudeAndDotOnReturn_AndClearsField()
    {
        var player = Offline();
        Place(player, new Vector3(0.4f, 0.02f, 1.1f));
        var field = Get<TMP_InputField>("inputField");
        // Submits a command with Return, checks the field was emptied, and returns the first log
        // line after the submit that parses as an invariant-culture float, or NaN when none does.
        float Run(string command)
        {
            field.text = command;
            int before = Logs.Count;
            Press(KeyCode.Return);
            Assert.Equal("", field.text);
            return Logs.Skip(before).Select(l => float.TryParse(l, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : float.NaN).FirstOrDefault(v => !float.IsNaN(v), float.NaN);
        }
        // Expectations use the position after the frames rather than the placed literal, rounded
        // to three decimals per axis.
        Vector3 p = player.transform.position;
        Vector3 unit = new Vector3(Mathf.Round(p.x * 1000) / 1000, Mathf.Round(p.y * 1000) / 1000, Mathf.Round(p.z * 1000) / 1000);
        Assert.Equal(unit.magnitude, Run("getMag"), 3);
        // getDot ignores x: at exactly (0.4, 0.02, 1.1) it is 0.02 × 106.93 + 1.1 × 163.277 =
        // 2.1386 + 179.6047 = 181.7433, and getMag is √1.3704 ≈ 1.1706.
        Assert.Equal(unit.y * (106.95f - unit.y) + unit.z * (164.377f - unit.z), Run("getDot"), 3);
        // An unknown command writes no number but still clears the field, which Run asserts before
        // returning NaN.
        Assert.True(float.IsNaN(Run("getNothing")));
    }

    [Fact]
    public void SectionTrigger_SetsSection_AndSwapsToCutSceneCameraUntilItReachesTheEnd()
    {
        var player = Offline();
        var netCam = player.GetComponent<GlobalUser>()._NetworkCamera.gameObject;
        var cut = Obj("cutSceneCamera");
        // Reads the section number from the player's entity data on each call, so it reflects what
        // the trigger changed.
        float Section() => player.GetComponent<Entity>().IdentityData.Character.GameWorld_Location.BODY_LOCATION.Zone_Section_Number;
        Assert.Equal(1, Section());
        // Starting at z 1.3 with the cut-scene camera still off shows the trigger is reached only
        // by walking forward from there.
        Place(player, new Vector3(0, 0.02f, 1.3f));
        Assert.False(cut.activeSelf);
        Walk(KeyCode.W, () => cut.activeSelf);
        Assert.Equal(2, Section());
        Assert.True(cut.activeSelf);
        Assert.False(netCam.activeSelf);
        // Its animation carries the cut-scene camera to the end position: the network camera comes back.
        cut.transform.position = Obj("cutSceneCameraEndPosition").transform.position + new Vector3(0, 0, 0.5f);
        // Five frames let the camera's end check see it half a unit from the end marker.
        Frames(5);
        Assert.False(cut.activeSelf);
        Assert.True(netCam.activeSelf);
    }

    [Fact]
    public void AutoTyper_TypesLetterByLetterWithRedMarkup_AndDialoguePanelsOpenAndClose()
    {
        Offline();
        var ui = UiManager._Script;
        ui._Dialogue_Ui_Panel_Struct.onClick_OpenTab();
        Assert.True(Obj("DialoguePanel").activeSelf);
        var text = ui._Dialogue_Ui_Panel_Struct.dialogueText;
        // The markers <cr> and </c> become <color=red> and </color> by the time typing ends, as
        // the 300-frame check shows.
        ui._AutoTyper.TypeOutLetters(text, "Find <cr>Deva</c>!", 0.1f);
        Assert.Equal("F", text.text);
        // The first letter appears during the call; with a 0.1 s delay, seven 1/60 s frames (about
        // 0.117 s) pass one delay but not two, so exactly one more letter shows.
        Frames(7);
        Assert.Equal("Fi", text.text);
        Frames(300);
        Assert.Equal("Find <color=red>Deva</color>!", text.text);
        // Emptied before each new sentence so the single-letter checks see only that sentence.
        text.text = "";
        ui._AutoTyper.TypeOutLetters(text, "Go", 0.1f);
        Assert.Equal("G", text.text);
        // Stopped typing lets the next sentence type.
        ui._AutoTyper.stop_Typing();
        text.text = "";
        ui._AutoTyper.TypeOutLetters(text, "Hi", 0.1f);
        Assert.Equal("H", text.text);
        ui._Dialogue_Ui_Panel_Struct.onClick_Escape_Button();
        Assert.False(Obj("DialoguePanel").activeSelf);

        var container = DialoguePanel_GameObjectContainer._Script;
        container.Enable_DialoguePanel_1();
        Assert.True(Obj("DialoguePanel_1").activeSelf);
        container.Disable_DialoguePanel_1();
        Assert.False(Obj("DialoguePanel_1").activeSelf);
        Kept(() => Text_AutoTyper._Script);
        Kept(() => DialoguePanel_GameObjectContainer._Script);
        Kept(() => Zone1_Intro_DialogueTemplate._Script);
    }

    [Fact]
    public void KeyTask_IsIncompleteUntilEveryKeyIsPressed_ThenCompleted_AndResetClearsIt()
    {
        // Built without a game object; repeated and unknown keys leave the task incomplete, and it
        // completes once both keys have been seen, in either order.
        var listener = new Task_KeyCode_Listener { taskActionKeys = new[] { new TaskActionKey { keyToBePressed = "w" }, new TaskActionKey { keyToBePressed = "a" } } };
        Assert.Equal("task_incomplete", listener.KeyCheck("w"));
        Assert.Equal("task_incomplete", listener.KeyCheck("w"));
        Assert.Equal("task_incomplete", listener.KeyCheck("x"));
        Assert.Equal("task_completed", listener.KeyCheck("a"));
        // Reset clears the completion marks, so the keys count again from scratch, here in the
        // order a then w.
        listener.Reset_Keys_Completion_Status_InArray();
        Assert.Equal("task_incomplete", listener.KeyCheck("a"));
        Assert.Equal("task_completed", listener.KeyCheck("w"));

        // Same object as listener, not a copy, so the flag and reset apply to the listener used
        // above.
        var passcode = listener;
        // With isPasscodeArray at 1, pressing w then a, the array's own order, leaves the task
        // incomplete, unlike plain mode above.
        passcode.isPasscodeArray = 1;
        passcode.Reset_Keys_Completion_Status_InArray();
        Assert.Equal("task_incomplete", passcode.KeyCheck("w"));
        Assert.Equal("task_incomplete", passcode.KeyCheck("a"));
    }

    [Fact]
    public void PopUpTexts_ShowMinusAmountInColour_AndAreRecycledWhenAllAreOut()
    {
        Offline();
        var manager = Get<PopUpText_Manager>("PopUpText_Manager");
        // The pooled texts start inactive under PopUpText_Ref_Parent and are handed out in array
        // order.
        var texts = manager.PopUpText_Objects;
        var pool = Obj("PopUpText_Ref_Parent").transform;
        Assert.All(texts, t => Assert.False(t.activeSelf));
        manager.ShowPopUpText(25, Color.red);
        Assert.True(texts[0].activeSelf);
        Assert.Equal("-25", texts[0].GetComponent<Text>().text);
        Assert.Equal(Color.red, texts[0].GetComponent<Text>().color);
        Assert.Same(manager.transform, texts[0].transform.parent);
        // Still shown two frames later; the return to the pool happens only in the frame after the
        // third text goes out.
        Frames(2);
        Assert.True(texts[0].activeSelf);
        manager.ShowPopUpText(7, Color.yellow);
        manager.ShowPopUpText(3, Color.green);
        Assert.Equal("-7", texts[1].GetComponent<Text>().text);
        Assert.Equal(Color.green, texts[2].GetComponent<Text>().color);
        Frames(1);
        Assert.All(texts, t => { Assert.False(t.activeSelf); Assert.Same(pool, t.transform.parent); });
        // After recycling, handing out starts again from the first text.
        manager.ShowPopUpText(1, Color.red);
        Assert.Equal("-1", texts[0].GetComponent<Text>().text);
        Assert.True(texts[0].activeSelf);
    }

    [Fact]
    public void HealthCanvas_TakeDamageLowersSliderAndTurnsFillRedAtSixty_AndMiniHealthCanvasFacesMainCamera()
    {
        Offline();
        var panel = Obj("HealthBar_UiPanel");
        var slider = Get<Slider>("Health_Slider");
        var fill = slider.fillRect.GetComponent<Image>();
        // The UiManager's start has run the health bar's Start.
        Assert.Equal(100, slider.maxValue);
        Assert.Equal(100, slider.value);
        Assert.False(panel.activeSelf);
        var canvas = UiManager._Script._HealthCanvas;
        canvas.ShowHealthUi();
        Assert.True(panel.activeSelf);
        // 30 damage from 100 leaves 70 with a white fill; 10 more reaches 60, where the fill is
        // red, so red shows at 60 but not at 70.
        canvas.TakeDamage(30);
        Assert.Equal(70, slider.value);
        Assert.Equal(Color.white, fill.color);
        canvas.TakeDamage(10);
        Assert.Equal(60, slider.value);
        Assert.Equal(Color.red, fill.color);

        var mini = new GameObject("MiniHealthCanvas");
        mini.transform.position = new Vector3(2, 1, 2);
        mini.AddComponent<MiniHealthCanvas>();
        // The camera is turned with a mouse delta first, so the mini canvas must follow the camera
        // rather than share a default rotation with it.
        Input.SetMouseDelta(40, 10);
        Frames(3);
        var cam = Camera.main.transform;
        Assert.True(Vector3.Distance(-cam.forward, mini.transform.forward) < 0.01f);
        Assert.True(Vector3.Distance(cam.up, mini.transform.up) < 0.01f);
    }

    [Fact]
    public void Ai_PatrolFlagNodesPathFindingAndAgent()
    {
        Offline();
        var nodes = NodeContainer._Script.Nodes;
        var goblin = new GameObject("Goblin");
        var entity = goblin.AddComponent<AiEntity>();
        var model = new GameObject("model");
        model.transform.SetParent(goblin.transform, false);
        var anim = model.AddComponent<Animator>();
        // Setting Patrol on the entity's data turns on isPatroling on the child model's Animator
        // within two frames.
        entity.DataBase.Patrol = true;
        Frames(2);
        Assert.True(anim.GetBool("isPatroling"));
        // At 0.4 units from node 0 patrolling stops and the collision is logged; at 0.6 it
        // resumes, so the contact distance lies between the two.
        Place(goblin, nodes[0].transform.position + new Vector3(0.4f, 0, 0));
        Assert.False(anim.GetBool("isPatroling"));
        Assert.True(Logged("CollidedNodes[0]"));
        Place(goblin, nodes[0].transform.position + new Vector3(0.6f, 0, 0));
        Assert.True(anim.GetBool("isPatroling"));

        var finder = new GameObject("Walker").AddComponent<AiPathFinder>();
        Frames(1);
        finder.Patrol(nodes[0].transform);
        // 150 frames are 2.5 s of game time, enough for the finder to end within 0.01 of its
        // target.
        Frames(150);
        Assert.True(Vector3.Distance(nodes[0].transform.position, finder.transform.position) < 0.01f);
        finder.Chase(nodes[1].transform);
        Frames(150);
        Assert.True(Vector3.Distance(nodes[1].transform.position, finder.transform.position) < 0.01f);

        var ai = new GameObject("Ai").AddComponent<Ai>();
        // Adding Ai brings an AiPatrolAgent with it before any frame; after the first frame the
        // path finder's navAgent is off.
        Assert.NotNull(ai.GetComponent<AiPatrolAgent>());
        Frames(1);
        Assert.False(ai.GetComponent<AiPathFinder>().navAgent.enabled);

        Kept(() => NodeContainer._Script);
    }

    [Fact]
    public void Dragging_MovesMenuPanelUnderPointer_FadesExampleItem_AndDropSnapsIt()
    {
        Offline();
        Press(KeyCode.Escape);
        var menu = Obj("MainMenuPanel");
        Assert.True(menu.activeSelf);
        // Press at (1200, 700), drag, release at (700, 400): the panel ends exactly at the release
        // point, not offset by where it was grabbed.
        Mouse(1200, 700, true);
        Mouse(1100, 650);
        Mouse(700, 400);
        Mouse(700, 400, false);
        Assert.Equal(new Vector3(700, 400, 0), menu.transform.position);
        Assert.True(menu.activeSelf);
        EventSystem.Click(Obj("Opens_Settings_Content_Page"));
        Mouse(1200, 700, true);
        Mouse(1100, 650);
        Mouse(800, 300);
        Mouse(800, 300, false);
        Assert.Equal(new Vector3(800, 300, 0), Obj("SettingMenuPanel").transform.position);

        var canvas = UiManager._Script.canvas;
        RectTransform Item(string name, Vector2 at)
        {
            var g = new GameObject(name, typeof(RectTransform));
            g.transform.SetParent(canvas.transform, false);
            g.AddComponent<Image>();
            var rt = (RectTransform)g.transform;
            rt.anchoredPosition = at;
            return rt;
        }
        var slot = Item("slot", new Vector2(-400, 300));
        slot.gameObject.AddComponent<OnDropHandler>();
        var card = Item("card", new Vector2(-700, 300));
        var group = card.gameObject.AddComponent<CanvasGroup>();
        var example = card.gameObject.AddComponent<ExampleEventSystem>();
        LauncherScene.Set(example, "canvas", canvas);
        // The card's anchored position moves by the pointer's change: (300, 830) − (260, 840) =
        // (40, −10) takes (−700, 300) to (−660, 290); (580, 850) is (320, 10) in all, giving
        // (−380, 310).
        Mouse(260, 840, true);
        Mouse(300, 830);
        // While dragged the card is faded to 0.8 and stops blocking raycasts, so the pointer can
        // reach the slot beneath it.
        Assert.Equal(0.8f, group.alpha);
        Assert.False(group.blocksRaycasts);
        Assert.Equal(new Vector2(-660, 290), card.anchoredPosition);
        Mouse(580, 850);
        Assert.Equal(new Vector2(-380, 310), card.anchoredPosition);
        Mouse(580, 850, false);
        // The drop over the slot snaps the card to the slot's anchored position and restores its
        // fade and raycast blocking.
        Assert.Equal(slot.anchoredPosition, card.anchoredPosition);
        Assert.Equal(1f, group.alpha);
        Assert.True(group.blocksRaycasts);
        Assert.True(Logged("OnDrop"));
    }

    [Fact]
    public void LootChest_OpensWithFOnlyInRange_AndEPutsEmberIntoFirstFreeInventorySlot()
    {
        var player = Offline();
        var chest = Get<Animator>("chestObject");
        var slots = UiManager._Script._Inventory_Ui_Panel.inventorySlot;
        // The duplicate is given its own object as chestObject before it is enabled.
        Kept(() => LootChestAnimationTrigger._Script, c => c.chestObject = c.gameObject);
        // At x −1.05 the chest is out of reach, so F leaves it closed; walking left past −1.2
        // brings it within reach.
        Place(player, new Vector3(-1.05f, 0.02f, 0));
        Press(KeyCode.F);
        Assert.False(chest.GetBool("Open"));
        Walk(KeyCode.A, () => player.transform.position.x < -1.2f);
        // E before the chest is open leaves the EmberMissile in place; only after F opens it does
        // E take the item.
        Press(KeyCode.E);
        Assert.True(Obj("EmberMissile").activeSelf);
        Press(KeyCode.F);
        Assert.True(chest.GetBool("Open"));
        Press(KeyCode.E);
        Assert.False(Obj("EmberMissile").activeSelf);
        // The item fills slot 0, the first free one, and slot 1 stays empty.
        Assert.Equal("EmberSprite", slots[0].GetComponent<Image>().sprite.name);
        Assert.Null(slots[1].GetComponent<Image>().sprite);

        // Back at the origin the chest has closed again, and F out of range does not reopen it.
        Place(player, new Vector3(0, 0.02f, 0));
        Assert.False(chest.GetBool("Open"));
        Press(KeyCode.F);
        Assert.False(chest.GetBool("Open"));
    }

    [Fact]
    public void SettingsControls_SetScreenQualityMusicAndGameSettings()
    {
        Offline();
        var settings = UiManager._Script._Settings_Menu_Panel;
        Press(KeyCode.Escape);
        UnityEngine.EventSystems.EventSystem.Click(Obj("Opens_Settings_Content_Page"));
        Assert.True(settings.SettingMenuPanel.activeSelf);
        // The resolution list is rebuilt from Screen.resolutions, one option per entry, in the
        // same order.
        Assert.Equal(Screen.resolutions.Select(r => r.ToString()), settings.resolutionDropdown.options.Select(o => o.text));
        bool full = Screen.fullScreen;
        Assert.True(settings.fullscreenToggle.Click());
        Assert.Equal(!full, Screen.fullScreen);
        Assert.Equal(!full, UiManager._Script._Settings_Menu_Panel.gameSettings.fullscreen);
        // Changes apply at once: resolution index 1 is 1366 × 768 and antialiasing index 3 yields
        // 8 samples.
        settings.resolutionDropdown.value = 1;
        Assert.Equal((1366, 768), (Screen.width, Screen.height));
        settings.textureQualityDropdown.value = 2;
        settings.antialiasingDropdown.value = 3;
        settings.vSyncDropdown.value = 2;
        settings.musicVolumeSlider.value = 0.25f;
        Assert.Equal((2, 8, 2), (QualitySettings.masterTextureLimit, QualitySettings.antiAliasing, QualitySettings.vSyncCount));
        Assert.Equal(0.25f, settings.MusicSource.volume);
        var saved = UiManager._Script._Settings_Menu_Panel.gameSettings;
        Assert.Equal((2, 8, 2, 0.25f), (saved.textureQuality, saved.antialiasing, saved.vSync, saved.musicVolume));
    }

    [Fact]
    public void GameSettingsCanvas_WiresItsOwnControlsOnEnable()
    {
        var go = new GameObject("GameSettingsCanvas");
        go.SetActive(false);
        var canvas = go.AddComponent<GameSettingsCanvas>();
        Dropdown List(params string[] options)
        {
            var d = go.AddComponent<Dropdown>();
            foreach (var o in options) d.options.Add(new Dropdown.OptionData(o));
            return d;
        }
        canvas.fullscreenToggle = go.AddComponent<Toggle>();
        // The placeholder option is replaced on enable by the resolution list, which is why index
        // 2 is valid later.
        canvas.resolutionDropdown = List("Option A");
        canvas.textureQualityDropdown = List("Full", "Half", "Quarter");
        canvas.antialiasingDropdown = List("Off", "2x", "4x");
        canvas.vSyncDropdown = List("Off", "Every", "Second");
        canvas.musicVolumeSlider = go.AddComponent<Slider>();
        canvas.MusicSource = go.AddComponent<AudioSource>();
        // Enabled twice, the list still matches Screen.resolutions exactly, so a second enable
        // does not append another copy.
        go.SetActive(true);
        go.SetActive(false);
        go.SetActive(true);
        Assert.Equal(Screen.resolutions.Select(r => r.ToString()), canvas.resolutionDropdown.options.Select(o => o.text));
        canvas.fullscreenToggle.isOn = false;
        // Index 2 picks 1600 × 900; antialiasing index 2 gives 4 samples here.
        canvas.resolutionDropdown.value = 2;
        canvas.textureQualityDropdown.value = 1;
        canvas.antialiasingDropdown.value = 2;
        canvas.vSyncDropdown.value = 2;
        canvas.musicVolumeSlider.value = 0.5f;
        Assert.False(Screen.fullScreen);
        Assert.Equal((1600, 900), (Screen.width, Screen.height));
        Assert.Equal((1, 4, 2), (QualitySettings.masterTextureLimit, QualitySettings.antiAliasing, QualitySettings.vSyncCount));
        Assert.Equal(0.5f, canvas.MusicSource.volume);
        var s = canvas.gameSettings;
        Assert.Equal((false, 1, 4, 2, 0.5f), (s.fullscreen, s.textureQuality, s.antialiasing, s.vSync, s.musicVolume));
    }

    [Fact]
    public void HiddenCursor_IsLockedOnlyInTheBuiltGame()
    {
        Offline();
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // Clears the offline scene so the network run starts from an empty engine, as a new test
        // would.
        EngineHost.Reset();

        Program.RegisterScenes(StartServer());
        EngineHost.LoadScene(LauncherScene.Name);
        Assert.True(Until(() => Logged("Subscribe To Network Events")));
        Get<InputField>("loginUserName_InputField").text = "cursor";
        Get<InputField>("loginUserEmail_InputField").text = "cursor@example.com";
        Get<InputField>("loginUserPassword_InputField").text = "Secret123!";
        Get<Button>("RegisterButton_").Click();
        Assert.True(Until(() => Logged("use token to verify User")));
        // The token is the text after "token " in the first log line that contains that marker
        // exactly once.
        lock (Logs) Get<InputField>("Account_Registration_Verification_Token_InputField").text = Logs.Select(l => l.Split("token ")).First(p => p.Length == 2)[1];
        Get<Button>("RegisterUser_WithToken_SubmissionButton_GameObject").Click();
        Assert.True(Until(() => Logged("Account Verification Success")));
        Get<Button>("PlayButton_").Click();
        // The logged-in player object is named after the user name entered above.
        Assert.True(Until(() => Obj("Device_User: cursor") != null));
        Frames(2);
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }
}
