/*
 * Drives the game scene through the host's frame loop and simulated input, then checks spawning,
 * the loading screen, snapshot netcode, movement, camera, abilities, menus, chat and aim by
 * reading scene objects, animator parameters, log lines and private fields. Offline and OnlineGame
 * each return the device user's GlobalUser, offline from a directly built scene or online after
 * the full launcher flow. Steps, Mouse, View and Active wrap the frame, input and hierarchy
 * helpers inherited from GameTest. OtherClient opens its own TCP and UDP sockets to the same
 * server, so a second player can be injected with hand-written JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using IxvaVo;
using MelvoLor;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Game world jobs through the game scene as the host builds it: offline with GameScene.Build(false), online after the launcher's Play.
public class GameWorldTests : GameTest
{
    /// <summary>
    /// Name of the device user's object in an offline game; Offline and several tests look the
    /// player up by it.
    /// </summary>
    const string Player = "Device_User: Offline_Player";

    /// <summary>
    /// Builds the offline scene and lets five frames run so the player has been spawned before its
    /// GlobalUser is read.
    /// </summary>
    static GlobalUser Offline()
    {
        GameScene.Build(false);
        Frames(5);
        return Obj(Player).GetComponent<GlobalUser>();
    }

    // Launcher flow against the in-process server: register, verify the mailed token, UDP authentication, Play.
    GlobalUser OnlineGame(string name)
    {
        // The server's port is handed to the scene registration, so the launcher connects to this
        // server rather than a default address.
        int port = StartServer();
        Program.RegisterScenes(port);
        EngineHost.LoadScene(LauncherScene.Name);
        // Nothing can be sent until the login client reports it is connected; the flag is private
        // and read by reflection.
        Assert.True(Until(() => (bool)Field(LoginClient._Script, "isOnlineAndConnected")));
        Get<InputField>("loginUserName_InputField").text = name;
        Get<InputField>("loginUserEmail_InputField").text = name + "@mail.test";
        Get<InputField>("loginUserPassword_InputField").text = "secret1";
        Assert.True(Get<Button>("RegisterButton_").Click());
        // The verification token is fetched from the server's mail for this address, so the test
        // never has to know how tokens are made.
        string token = Token(name + "@mail.test");
        Assert.True(Until(() => Active("Account_Registration_Verification_Token_InputField")));
        Get<InputField>("Account_Registration_Verification_Token_InputField").text = token;
        Assert.True(Get<Button>("RegisterUser_WithToken_SubmissionButton_GameObject").Click());
        // UDP authentication can take several retries, so it gets a 30-unit wait instead of the
        // default one.
        Assert.True(Until(() => Dratelin_Net_Udp_Authenticator._Script.isUDP_Auth, 30));
        Assert.True(Get<Button>("PlayButton_").Click());
        GlobalUser user = null;
        // The assignment inside the condition keeps the component found on the frame the user
        // object appears, so it can be returned.
        Assert.True(Until(() => (user = Obj("Device_User: " + name)?.GetComponent<GlobalUser>()) != null));
        return user;
    }

    /// <summary>
    /// Sets one frame's mouse delta and runs that frame so camera and aim code see it exactly once.
    /// </summary>
    static void Mouse(float dx, float dy) { Input.SetMouseDelta(dx, dy); Frames(1); }

    // Runs frames until the game has taken its input step this many times: offline it takes it on its own clock.
    static void Steps(GlobalUser user, int count) => Assert.True(Until(() =>
    {
        // Counts only frames on which the input step is allowed to run; Steps(user, 20) waits for
        // 21 such frames, Steps(user, 0) for the next one.
        if (user.device_User_KeyBoard_Mouse_Input.can_runDratelinNetFrame) count--;
        return count < 0;
    }, 30));

    /// <summary>
    /// Returns the text of every child of the named content object in child order, as the chat and
    /// log views lay out their lines.
    /// </summary>
    static List<string> View(string content)
    {
        var t = Obj(content).transform;
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<TMP_Text>().text).ToList();
    }

    static List<string> LogView() => View("_Logs_ViewPort_Content");

    static bool Active(string name) => Obj(name).activeInHierarchy;

    [Fact]
    public void OfflineStart_SpawnsThePlayerAtTheSpawnPoint_EnablesItsCamera_AndRunsTheLoadingScreen()
    {
        GameScene.Build(false);
        // Turned before the first frame runs, so the spawn that happens on that frame takes this
        // rotation.
        Obj("spawnPoint").transform.eulerAngles = new Vector3(0, 90, 0);
        Frames(1);
        var user = Obj(Player).GetComponent<GlobalUser>();
        Vector3 spawn = Obj("spawnPoint").transform.position;
        // Only x and z are compared because the player may settle vertically onto the floor after
        // spawning.
        Assert.Equal(new Vector2(spawn.x, spawn.z), new Vector2(user.transform.position.x, user.transform.position.z));
        Assert.Equal(90, user.transform.eulerAngles.y, 2); // facing as the spawn point does
        // Spawning an ID that is already in the world leaves no second user object behind.
        GameWorld._Script.spawnManager.User_Spawner.Spawn("Again", GameWorld._Script.DeviceUser_PublicID, new Vector3Template(), new Vector3Template());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GlobalUser>());
        Assert.True(user.isDeviceUser && !user.isConnected && GameWorld._Script.isOffline);
        Assert.True(user._NetworkCamera.GetComponentInChildren<Camera>().enabled);
        var splash = Get<Image>("splashImage");
        var bar = Get<Slider>("loadingProgressBar");
        // Right after start the splash is fully opaque and the progress bar is still hidden.
        Assert.True(splash.gameObject.activeSelf && splash.canvasRenderer.GetAlpha() == 1 && !bar.gameObject.activeSelf);
        Frames(65);
        // After 65 frames the bar is showing at half; after 130 it is full and hidden again while
        // the splash remains.
        Assert.True(bar.gameObject.activeSelf && bar.value == 0.5f);
        Frames(65);
        Assert.True(!bar.gameObject.activeSelf && bar.value == 1 && splash.gameObject.activeSelf);
        Frames(10);
        Assert.True(splash.canvasRenderer.GetAlpha() < 1 && splash.gameObject.activeSelf); // it fades out, then hides
        Frames(150);
        Assert.True(splash.canvasRenderer.GetAlpha() == 0 && !splash.gameObject.activeSelf);
        // The loading sequence reports its completion and the offline state into the visible log
        // view.
        Assert.Contains("Loading Complete", LogView());
        Assert.Contains("Application State [Offline]", LogView());

        // A user object without one of the class components is still initialized and spawned.
        EngineHost.Reset();
        GameScene.Build(false);
        var world = GameWorld._Script.gameObject;
        // The world is turned off first so it cannot start before the component removal below has
        // taken effect; Unity's Destroy only acts at the end of the frame.
        world.SetActive(false);
        // The component is removed from the prefab, so the user spawned when the world is switched
        // back on lacks it.
        UnityEngine.Object.Destroy(GameWorld._Script.spawnManager.GameObjectsDataBaseTemplate.globalUserPrefab.GetComponent<Ranger_Class>());
        Frames(1);
        world.SetActive(true);
        Frames(1);
        Assert.True(Obj(Player).GetComponent<GlobalUser>().isSpawn_Completed);
    }

    [Fact]
    public void OnlineStart_SpawnsTheLoggedInUser_AndTakesQuest11FromTheServersAnswer()
    {
        var user = OnlineGame("Tester");
        // Online, the device user is marked connected and the world is not offline, the reverse of
        // the offline test.
        Assert.True(user.isDeviceUser && user.isConnected && !GameWorld._Script.isOffline);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // The server's log line shows it answered the spawn message over TCP with a quest
        // snapshot.
        Assert.True(Until(() => Logged("tcp #1 Device_User_Spawned_In_GameWorld -> tcpSnapShot Quest")));
        // Quest 1.1 comes from the server's answer, and the game book names Deva as its quest
        // giver.
        Assert.True(Until(() => Zone1Manager._Script.currentQuestID == "1.1"));
        Assert.Equal("Deva", Field(GameWorld._Script.DataBase.NeverRage_Game_Book, "QuestGiverNPCID"));
        Assert.True(Until(() => LogView().Contains("Application State [Online]")));
    }

    // A second client speaking the server's JSON on its own sockets: registers, verifies its token, authenticates over UDP.
    (TcpClient, UdpClient, string) OtherClient(string name)
    {
        // Opens its own TCP connection, apart from the game's client, to the same in-process
        // server.
        var client = new TcpClient("127.0.0.1", Server.Port);
        var tcp = client.GetStream();
        // A 10 second read timeout makes a missing answer fail the test instead of blocking it
        // forever.
        tcp.ReadTimeout = 10000;
        var buf = new byte[65536];
        // Sends the JSON if any, then reads until the collected text contains the expected answer,
        // because one reply may arrive over several reads; it returns all text read.
        string Ask(string json, string answer)
        {
            if (json != null) tcp.Write(Encoding.UTF8.GetBytes(json));
            string got = "";
            while (!got.Contains(answer)) got += Encoding.UTF8.GetString(buf, 0, tcp.Read(buf));
            return got;
        }
        // The server greets every new TCP client with Open_Accepted before anything else.
        Ask(null, "Open_Accepted");
        Ask($"{{\"event_name\":\"Register\",\"userName\":\"{name}\",\"userEmail\":\"{name}@mail.test\",\"userPassword\":\"secret2\"}}", "Registration_Success");
        // The verification reply is awaited until it carries an "SNo" field; the same reply holds
        // the account's _id.
        string verified = Ask($"{{\"event_name\":\"Account_Registration_Verification_Token\",\"token\":\"{Token(name + "@mail.test")}\"}}", "\"SNo\"");
        // The first "_id" value in the reply is the account ID used to authenticate over UDP and
        // to tag input.
        string id = Regex.Match(verified, "\"_id\":\"(\\w+)\"").Groups[1].Value;
        var udp = new UdpClient("127.0.0.1", Server.Port);
        // The UDP authentication request goes out over UDP, but its success comes back on the TCP
        // stream.
        Send(udp, $"{{\"event_name\":\"Auth_Client_UDP\",\"_id\":\"{id}\"}}");
        Ask(null, "UDP_Authentication_Success");
        return (client, udp, id);
    }

    /// <summary>
    /// Sends the JSON as a single UTF-8 datagram.
    /// </summary>
    static void Send(UdpClient udp, string json) => udp.Send(Encoding.UTF8.GetBytes(json), Encoding.UTF8.GetByteCount(json));

    [Fact]
    public void OnlineSnapshots_AcknowledgeInputFramesOfFour_EnableCameraOnTheOwnFirst_AndSpawnAndMoveAnotherUser()
    {
        var user = OnlineGame("Tester");
        var acks = new List<(int, int)>();
        // Records the acknowledged ack and sequence pair carried by each snapshot, in arrival
        // order.
        Dratelin_Net._Script.udpComponent.OnMelvoLorMessageReceived += (name, e) =>
        {
            if (name == "SnapShot") acks.Add(((int)e.data()["R_ANo_SNo"][0].f, (int)e.data()["R_ANo_SNo"][1].f));
        };
        // A handler that fails on the first snapshot stops none of the later ones.
        Dratelin_Net._Script.udpComponent.OnMelvoLorMessageReceived += (name, e) => { if (acks.Count == 1) throw new InvalidOperationException("handler failed"); };
        var camera = user._NetworkCamera.GetComponentInChildren<Camera>();
        Assert.False(camera.enabled);
        // The camera is off until the first snapshot syncs the game, then it is switched on.
        Assert.True(Until(() => camera.enabled));
        Assert.False(Obj("LauncherCamera").activeSelf);
        Assert.True(Until(() => LogView().Contains("Loading Complete")));
        Assert.True(Until(() => acks.Count >= 12));
        // Every snapshot acknowledges one input step: four sequence numbers 0 to 3 per ack number,
        // ack numbers counting up from 1.
        Assert.Equal(new[] { (1, 0), (1, 1), (1, 2), (1, 3), (2, 0), (2, 1), (2, 2), (2, 3), (3, 0), (3, 1), (3, 2), (3, 3) }, acks.Take(12));
        Assert.Contains("new udp snapshot received-gameworld-connection-sync", LogView());
        // The sync flag being set on the user's own network manager shows the snapshot loops
        // changed it in place.
        Assert.True(user._Network_Manager.IsNetCodeFrameSynced); // the loops work on the user's own manager, not on copies
        // Every input step is sent, four to a frame in the order taken, also those taken while the front frame waits for its tick.
        var steps = new List<Dratelin_Net_Input_Sequence_Renderer>();
        Assert.True(Until(() =>
        {
            var last = GameWorld._Script.dratelin_Net_Input_Sequence_Renderer;
            // A new renderer object appears each input step, so a change of reference marks one
            // more step taken.
            if (steps.Count == 0 || steps[^1] != last) steps.Add(last);
            return steps.Count == 24;
        }));
        // A step counts as sent once it has been given an ack number, which starts at 1.
        Assert.True(Until(() => steps.All(s => s.AckNo > 0), 30));
        // Turns each step into a position in the send order: AckNo 2 with SeqNo 3 gives (2-1)*4+3
        // = 7, the next step AckNo 3 with SeqNo 0 gives 8.
        var sent = steps.Select(s => (int)((s.AckNo - 1) * 4 + s.SeqNo)).ToList();
        // Consecutive steps must be one apart modulo 44, so no step is skipped, repeated or
        // reordered, and 43 is followed by 0.
        Assert.All(sent.Zip(sent.Skip(1)), p => Assert.Equal((p.First + 1) % 44, p.Second));

        var (tcp, udp, id) = OtherClient("Other");
        using var closeTcp = tcp;
        using var closeUdp = udp;
        // One input frame from the other client at the given position and yaw, tagged with its
        // account ID and its own ack number.
        void Move(int ack, int x, int z, int yaw) =>
            Send(udp, $"{{\"event_name\":\"GlobalUserInput\",\"_id\":\"{id}\",\"AckNo\":{ack},\"SeqNo\":0,\"PkgSz\":1,\"pos\":[{x},0.02,{z}],\"rot\":[0,{yaw},0]}}");
        Move(1, 2, -3, 90);
        GameObject newPlayer = null;
        // The game names users that arrive through snapshots "Global_User: NewPlayer".
        Assert.True(Until(() => (newPlayer = Obj("Global_User: NewPlayer")) != null));
        Assert.True(Until(() => newPlayer.transform.position == new Vector3(2, 0.02f, -3)));
        // The new user takes the yaw sent in the input and is not treated as the device user.
        Assert.True(Math.Abs(newPlayer.transform.eulerAngles.y - 90) < 0.01f && !newPlayer.GetComponent<GlobalUser>().isDeviceUser);
        Move(2, 4, -1, 180);
        Assert.True(Until(() => newPlayer.transform.position == new Vector3(4, 0.02f, -1)));
        // A camera set up for the other user stays still and throws nothing.
        var otherCamera = UnityEngine.Object.Instantiate(GameWorld._Script.spawnManager.GameObjectsDataBaseTemplate.NetworkCamera).GetComponentInChildren<NetworkCamera>();
        otherCamera.Set_Default_Values(newPlayer.GetComponent<GlobalUser>());
        Frames(3);
        // No log line names NetworkCamera.Update after three frames with that camera.
        Assert.False(Logged("NetworkCamera.Update"));
    }

    [Fact]
    public void OnlineSnapshots_DuplicateIsLoggedAsDuplicateAndMissing_LaterOnesAreStillHandled_ALostOneFallsBackOffline()
    {
        var user = OnlineGame("Tester");
        bool doubled = false, lose = false, lost = false;
        var udp = Dratelin_Net._Script.udpComponent;
        var received = user._Network_Manager.Network_UDP_Packets_Recieved_Events;
        udp.OnMelvoLorMessageReceived += (name, e) =>
        {
            // Only snapshots numbered 3 to 9 are touched, after the frame numbers have synced and
            // before they wrap.
            if (name != "SnapShot" || e.data()["NSFNo"].f < 3 || e.data()["NSFNo"].f > 9) return;
            // The same datagram arrives twice, once the frame numbers are synced and before they wrap.
            if (!doubled) { doubled = true; udp.Emit_Recieved_Udp_Packet(name, e); }
            // Later one datagram is lost: taken out of the queue that the user's listener has just put it in.
            else if (lose && !lost)
            {
                lost = true;
                // A queue has no remove, so every entry but this one is kept in order, the queue
                // is emptied and the kept entries are queued again.
                var kept = received.Where(r => r != e).ToList();
                received.Clear();
                kept.ForEach(received.Enqueue);
            }
        };
        Assert.True(Until(() => doubled));
        Assert.True(Until(() => LogView().Any(l => l.EndsWith("==>is Duplicate"))));
        // The duplicate is both logged as such and dropped; the missing-frame line that follows
        // shows the gap it leaves is asked for again.
        Assert.True(Until(() => LogView().Contains("The recently recieved UDP Network Server SnapShot Packet will be dropped since it is a duplicate")));
        Assert.True(Until(() => LogView().Any(l => l.EndsWith("==> is Missing_and is being requested"))));

        // The snapshots after the duplicate are still handled: another user is spawned and moved, and the game stays online.
        var (tcp, other, id) = OtherClient("Other");
        using var closeTcp = tcp;
        using var closeUdp = other;
        Send(other, $"{{\"event_name\":\"GlobalUserInput\",\"_id\":\"{id}\",\"AckNo\":1,\"SeqNo\":0,\"PkgSz\":1,\"pos\":[2,0.02,-3],\"rot\":[0,90,0]}}");
        GameObject newPlayer = null;
        // The other user's spawn and move prove snapshots after the duplicate still reach the
        // game.
        Assert.True(Until(() => (newPlayer = Obj("Global_User: NewPlayer")) != null && newPlayer.transform.position == new Vector3(2, 0.02f, -3)));
        Assert.True(!GameWorld._Script.isOffline && user.isDeviceUser);
        // No disconnect line has appeared yet: the duplicate alone does not push the game offline.
        Assert.DoesNotContain(LogView(), l => l.StartsWith("Please Disconnect"));

        // A lost snapshot is never requested again: its input frame stays unacknowledged and the game falls back offline.
        lose = true;
        Assert.True(Until(() => lost));
        // Waits up to 30 units for the disconnect line saying an ack number was awaited and resent
        // 11 times.
        Assert.True(Until(() => LogView().Any(l => Regex.IsMatch(l, "^Please Disconnect User: The AckNo:\\d+ Has been awaited and Resent11 times$")), 30));
        // Falling back offline clears the device-user flag and the netcode sync flag.
        Assert.True(GameWorld._Script.isOffline && !user.isDeviceUser && !user._Network_Manager.IsNetCodeFrameSynced);
    }

    [Fact]
    public void BarbarianFreeMovement_FallsToTheFloor_WalksAndRunsRelativeToCameraYaw_AndStopsWhileChatIsSelected()
    {
        var user = Offline();
        var t = user.transform;
        // Hashed animator parameter for free-movement speed; Speed reads it to tell walking from
        // running.
        int speedParameter = user.hashIDs.freeLocomotion_State_MovementSpeed_Float;
        // Placed 0.6 above the floor so gravity has to bring the player down.
        t.position = new Vector3(0, 0.6f, -3);
        Assert.True(Until(() => t.position.y < 0.05f && user.characterController.isGrounded, 30));
        // The player lands on the floor and does not sink below it.
        Assert.True(t.position.y > -0.01f);

        float Speed() => user.animator.GetFloat(speedParameter);
        // The median distance of 21 steps in which the player moved.
        float Stride()
        {
            var strides = new List<float>();
            Vector3 last = t.position;
            // Per-frame displacements under 1e-4 are skipped so frames without a step do not count
            // as strides.
            Assert.True(Until(() => { float d = (t.position - last).magnitude; if (d > 1e-4f) strides.Add(d); last = t.position; return strides.Count == 21; }, 30));
            // Of the 21 sorted strides the eleventh (index 10) is the median, which ignores single
            // long or short frames.
            return strides.OrderBy(d => d).ElementAt(10);
        }
        Input.SetKey(KeyCode.W, true);
        Assert.True(Until(() => t.position.z > -2.8f, 30));
        // Holding W with the camera unturned moves the player straight along z, leaving x at 0.
        Assert.Equal(0, t.position.x, 3);
        float walk = Stride();
        Assert.InRange(Speed(), 0.4f, 0.55f);
        Input.SetKey(KeyCode.LeftShift, true);
        Assert.True(Until(() => Speed() >= 0.9f, 30));
        float run = Stride();
        Assert.InRange(Speed(), 0.9f, 1.05f);
        // A running stride is about twice a walking stride.
        Assert.InRange(run / walk, 1.7f, 2.3f);
        Input.SetKey(KeyCode.W, false);
        // Settled: the step sees no direction and the speed has eased to its target.
        Assert.True(Until(() =>
        {
            object move = user.device_User_CharacterController_Free_Movement;
            // Both values are private fields of the free-movement component, read by reflection.
            return (Vector2)Field(move, "inputDirection") == Vector2.zero && Math.Abs((float)Field(move, "current_Speed") - (float)Field(move, "Movement_Speed")) < 1e-3f;
        }, 30));
        Vector3 from = t.position;
        Steps(user, 20);
        // With Shift still held but W released, 21 input steps leave the player in place.
        Assert.InRange((t.position - from).magnitude, 0, 0.01f); // Shift alone does not move the player
        Input.SetKey(KeyCode.LeftShift, false);

        // A mouse x delta of 900 turns the camera yaw to 90 degrees, so W now points along +x.
        Mouse(900, 0);
        Assert.Equal(90, user._NetworkCamera.transform.eulerAngles.y, 2);
        from = t.position;
        Input.SetKey(KeyCode.W, true);
        // The player first turns to face the camera's yaw, then walks along +x with z unchanged.
        Assert.True(Until(() => Math.Abs(t.eulerAngles.y - 90) < 1, 30));
        Assert.True(t.position.x > from.x + 0.05f);
        from = t.position;
        Assert.True(Until(() => t.position.x > from.x + 0.1f, 30));
        Assert.InRange(t.position.z - from.z, -0.01f, 0.01f);

        // Selecting the chat input field pauses movement input while W is still held.
        EventSystem.current.SetSelectedGameObject(Obj("tMP_InputField"));
        Frames(2);
        from = t.position;
        Steps(user, 0);
        // Steps(user, 0) waits for a step frame, and five more frames show the due step still held
        // back.
        Frames(5); // the step that is due waits while the chat is selected
        Assert.Equal(from, t.position);
        EventSystem.current.SetSelectedGameObject(null);
        // Deselecting the chat lets the held W move the player again.
        Assert.True(Until(() => t.position.x > from.x + 0.05f, 30));
    }

    [Fact]
    public void Camera_OrbitsAboveThePlayer_ClampsPitch_PullsInAgainstTheFloor_AndTrailsInLockedOrbit()
    {
        var user = Offline();
        var cam = user._NetworkCamera;
        var view = cam._User_CharacterController_Camera_View_Collider.transform;
        // The player has to be grounded before the camera's resting position is checked.
        Assert.True(Until(() => user.characterController.isGrounded)); // the first step sets the player on the floor, where it stays
        // The camera's rig sits one unit above the player's position.
        Assert.Equal(user.transform.position + Vector3.up, cam.transform.position);
        Mouse(300, 0);
        // A mouse x delta of 300 turns the yaw to 30 degrees: 10 units per degree.
        Assert.Equal(new Vector3(0, 30, 0), cam.transform.eulerAngles);
        Mouse(0, 200);
        // A mouse y delta of 200 pitches up to 340 degrees, that is -20: positive y looks up.
        Assert.Equal(340, cam.transform.eulerAngles.x, 3);
        // Caught up with a player moved in toward the world origin from far out, the camera takes the mouse input.
        cam.transform.position = new Vector3(0, 1.02f, -11.026f);
        user.transform.position = new Vector3(0, 0.02f, -0.031f);
        // The mouse input is set on the component directly and one update is called by hand, with
        // no frame run between.
        user.device_User_KeyBoard_Mouse_Input.MouseInput = new Vector2(10, 0);
        float yaw = cam._CharacterController_Camera_Pivot.xInput;
        cam._CharacterController_Camera_Pivot._Update_Transform();
        // The pivot's yaw input grows, so the mouse input is applied in that position.
        Assert.True(cam._CharacterController_Camera_Pivot.xInput > yaw);

        // Looking up 50 degrees (the clamp), the floor lies behind the camera: it is pulled in to the minimum distance.
        Mouse(0, 5000);
        // 5000 units of y would give -500 degrees, but pitch stops at 310, which is -50.
        Assert.Equal(310, cam.transform.eulerAngles.x, 3);
        Frames(60);
        // Over 60 frames the view collider is pulled in to -1 on local z, its closest distance.
        Assert.Equal(-1, view.localPosition.z, 2);
        // Looking down 80 degrees (the clamp), nothing is behind: it eases back out to the maximum distance.
        Mouse(0, -9000);
        // -9000 units of y would pitch far down, but pitch stops at 80 degrees.
        Assert.Equal(80, cam.transform.eulerAngles.x, 3);
        Frames(1);
        // One frame later the collider is partway back out, between -1.01 and -1.9.
        Assert.InRange(view.localPosition.z, -1.9f, -1.01f);
        Frames(60);
        // After 60 frames it rests at -4, its farthest distance.
        Assert.Equal(-4, view.localPosition.z, 2);

        cam.camera_Orbit_State = NetworkCamera.CamStateEnum.inInLockedOrb;
        var target = user.transform.Find("cameraLookTarget");
        // The point 0.4 behind and 0.1 above the look target, where the locked orbit places the
        // camera.
        Vector3 behind = target.position - user.transform.forward * 0.4f + user.transform.up * 0.1f;
        float gap = (cam.transform.position - behind).magnitude;
        Mouse(500, 0);
        // In locked orbit a mouse turn does not swing the camera away: the distance to that point
        // does not grow and shrinks by at most 5% in the first frame.
        Assert.InRange((cam.transform.position - behind).magnitude, gap * 0.95f, gap);
        Frames(600);
        // After 600 frames the camera is within 1% of the starting gap from that point and looks
        // at the target.
        Assert.True((cam.transform.position - behind).magnitude < gap * 0.01f);
        Assert.True(Quaternion.Angle(cam.transform.rotation, Quaternion.LookRotation(target.position - behind)) < 1);
    }

    [Fact]
    public void BarbarianRage_LogsEachPhaseUntilCompleted_PausesMovement_AndUnarmoredDefenseNotesTheCancellation()
    {
        var user = Offline();
        var t = user.transform;
        // Alpha2 on its own, with no cast under way, logs nothing about Unarmored Defense.
        Press(KeyCode.Alpha2);
        Frames(5);
        Assert.DoesNotContain(LogView(), l => l.Contains("Unarmored Defense"));

        Press(KeyCode.Alpha1);
        // Alpha1 starts the Rage cast at once, inside the same press.
        Assert.True(user._Barbarian_Class.IsCasting());
        Press(KeyCode.Alpha2);
        Frames(2);
        // Alpha2 while Rage is casting logs a cancellation token meant to pass into Unarmored
        // Defense.
        Assert.Contains("Adding Cancelation Token ForRage to transition into Unarmored Defense!", LogView());
        Input.SetKey(KeyCode.W, true);
        Vector3 from = t.position;
        bool moved = false;
        // W is held during the whole cast; the flag tracks whether the player moved on any frame
        // before "Rage Completed" is logged.
        Assert.True(Until(() => { moved |= t.position != from; return Logged("Rage Completed"); }, 30));
        Assert.False(moved);
        // Each entry is the prefix of one phase's log line, in the order the phases must run, up
        // to the completion line.
        string[] phases = { "TRage Casting  0 started castDuration 1000", "TRage Casting Trigger anim 200 ", "TRage Casting is in Wind_Up anim 300 ",
            "TRage Casting is in Execution anim 600 ", "TRage Casting is in Follow Through anim 800 ", "TRage Casting is in Wind_Down anim 910 ",
            "TRage Completed 0 castDuration 1000 Result is being calculated" };
        List<int> at;
        // Logs is read under its lock; each phase's first matching line is found by index.
        lock (Logs) at = phases.Select(p => Logs.FindIndex(l => l.StartsWith(p))).ToList();
        Assert.DoesNotContain(-1, at);
        // Every phase was logged, and in ascending order, so the phases ran in sequence.
        Assert.Equal(at.OrderBy(i => i), at);
        Assert.Equal("New State", user.animator.currentState);
        Assert.False(user._Barbarian_Class.IsCasting());
        // Once the cast is over, the still-held W moves the player forward again.
        Assert.True(Until(() => t.position.z > from.z + 0.05f, 30));
    }

    [Fact]
    public void MenuKeys_OpenAndCloseEachPanel_ClickOutsideClosesAll_AndTheCursorFollows()
    {
        var user = Offline();
        var ui = UiManager._Script;
        Assert.False(Cursor.visible);
        Press(KeyCode.Escape);
        // Escape opens the main menu and shows the cursor; a second Escape closes it, hides the
        // cursor and leaves it unlocked.
        Assert.True(Active("MainMenuPanel") && Cursor.visible);
        Press(KeyCode.Escape);
        Assert.False(Active("MainMenuPanel") || Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Press(KeyCode.Escape);
        Press(KeyCode.D);
        // After Escape and then D the main menu is not showing and the cursor is hidden.
        Assert.False(Active("MainMenuPanel") || Cursor.visible);

        var viewer = user.Character_Inspector_Model_Viewer_Camera.GetComponent<Camera>();
        Press(KeyCode.C);
        // C opens the character inspector together with its model viewer camera and the cursor; a
        // second C closes all three.
        Assert.True(Active("CharacterInspectorMenuPanel") && viewer.enabled && Cursor.visible);
        Press(KeyCode.C);
        Assert.False(Active("CharacterInspectorMenuPanel") || viewer.enabled || Cursor.visible);

        Press(KeyCode.Escape);
        // Opens settings on top of the main menu before the panel keys are pressed.
        EventSystem.Click(Obj("Opens_Settings_Content_Page"));
        Press(KeyCode.C);
        Press(KeyCode.I);
        Press(KeyCode.LeftBracket);
        Press(KeyCode.RightBracket);
        Press(KeyCode.O);
        string[] panels = { "CharacterInspectorMenuPanel", "InventoryPanel", "FeatMenuPanel", "AbilitiesMenuPanel", "DungeonMasterMenuPanel" };
        Assert.All(panels, p => Assert.True(Active(p), p));
        // The first two ability slots show the Rage and Unarmored Defense icons.
        Assert.Equal(new[] { "Rage", "Unarmored Defense" }, new[] { 0, 1 }.Select(i => Get<Image>("slots[" + i + "]").sprite.name));
        // Seven open elements: the five keyed panels plus the main menu and settings.
        Assert.True(Active("SettingMenuPanel") && Cursor.visible && ui.ActiveUiElements.Count == 7);

        // A click at screen position 5,5 lands on no panel.
        Input.SetMousePosition(new Vector3(5, 5, 0));
        Input.SetMouseButton(0, true);
        Frames(1);
        Input.SetMouseButton(0, false);
        Frames(1);
        // That one outside click closes all seven panels, empties the open list and hides the
        // cursor and viewer camera.
        Assert.All(panels.Append("MainMenuPanel").Append("SettingMenuPanel"), p => Assert.False(Active(p), p));
        Assert.Empty(ui.ActiveUiElements);
        Assert.False(Cursor.visible || viewer.enabled);

        Kept(() => UiManager._Script);
    }

    [Fact]
    public void MenuButtons_OpenAndCloseMenus_AndKeyBindingOverwritesCrouch()
    {
        Offline();
        // Wrapped in a function so each call reads the current controller from the UI manager.
        var controller = (Func<GameSetting_Controller_Menu_Panel>)(() => UiManager._Script._Settings_Menu_Panel.thisGameSetting_Controller_Menu_Panel);
        string KeyText(string action) => Get<TMP_Text>(action + "_binded_Key_Title_Text").text;
        Press(KeyCode.Escape);
        // The Escape_Menu button closes the main menu that Escape opened.
        Assert.True(EventSystem.Click(Obj("Escape_Menu")));
        Assert.False(Active("MainMenuPanel"));
        Press(KeyCode.Escape);
        EventSystem.Click(Obj("Opens_Settings_Content_Page"));
        Assert.True(Active("SettingMenuPanel"));
        // The settings page button toggles: a second click closes the panel again.
        EventSystem.Click(Obj("Opens_Settings_Content_Page"));
        Assert.False(Active("SettingMenuPanel"));
        EventSystem.Click(Obj("Opens_Settings_Content_Page"));
        EventSystem.Click(Obj("Opens_Settings_Ui_Controller_Content_Page"));
        Assert.True(Active("Content_ScrollView"));
        // Default bindings: Crouch on X, Jump on Space.
        Assert.Equal(new[] { "X", "Space" }, new[] { KeyText("Crouch"), KeyText("Jump") });

        // The mouse is moved over the Jump entry for a frame before it is clicked.
        Input.SetMousePosition(Obj("Jump").transform.position);
        Frames(1);
        EventSystem.Click(Obj("Jump"));
        Assert.Equal("Select the key you want to bind to this action", Get<TMP_Text>("popUpText").text);
        Press(KeyCode.C);
        // While the binding popup waits for a key, C does not open the character inspector.
        Assert.False(Active("CharacterInspectorMenuPanel"));
        // X is held for two frames so the binding popup reads it.
        Input.SetKey(KeyCode.X, true);
        Frames(2);
        Input.SetKey(KeyCode.X, false);
        Assert.True(Active("PopUp_Windows_Panel"));
        // X is already bound to Crouch, so a conflict window names that action.
        Assert.Equal("The Key You Are Trying To Bind Is Already Linked to Crouch", Get<TMP_Text>("ReadMe_Prompt_Panel_TextLines[1]").text);
        Input.SetMousePosition(Obj("OverWrite_Keybind").transform.position);
        Frames(1);
        EventSystem.Click(Obj("OverWrite_Keybind"));
        Assert.False(Active("PopUp_Windows_Panel"));
        // Overwriting moves X to Jump and leaves Crouch with None, on the labels and in the
        // controller's key list.
        Assert.Equal(new[] { "None", "X" }, new[] { KeyText("Crouch"), KeyText("Jump") });
        // Indices 0 and 2 of the key list are the entries for Crouch and Jump.
        Assert.Equal(new[] { KeyCode.None, KeyCode.X }, new[] { 0, 2 }.Select(i => controller().Gameplay_Keyboard_Generic_Action_Abilities_Keys[i].Activation_KeyCode));
        Assert.Equal("", Get<TMP_Text>("popUpText").text);
        Press(KeyCode.I);
        Assert.True(Active("InventoryPanel"));

        EventSystem.Click(Obj("Quit_Application"));
        // The quit button asks the host to quit rather than closing anything itself.
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void Chat_ReturnPostsIntoTheChatView_TheTwelfthReusesTheOldestSlot_AndLogsShowOneAFrame()
    {
        Offline();
        // 150 frames let the loading screen post its log lines so the log view is stable before
        // chat is checked.
        Frames(150);
        var chat = GameWorld._Script.chat_Box_Menu;
        var field = chat.tMP_InputField;
        EventSystem.current.SetSelectedGameObject(field.gameObject);
        // Return with an empty field posts nothing: every chat slot stays blank.
        Press(KeyCode.Return);
        Assert.All(View("_Message_ViewPort_Content"), s => Assert.Equal("", s));
        var logs = LogView();
        for (int i = 1; i <= 11; i++)
        {
            field.text = "m" + i;
            Press(KeyCode.Return);
        }
        Assert.Equal(Enumerable.Range(1, 11).Select(i => "m" + i), View("_Message_ViewPort_Content"));
        // Chat messages go only to the chat view; the log view is unchanged after 11 posts.
        Assert.Equal(logs, LogView());
        field.text = "m12";
        Press(KeyCode.Return);
        // The chat holds 11 slots; the twelfth message reuses slot 0, which held m1, and the view
        // now reads m2 to m12.
        Assert.Equal("m12", chat._Messages[0].textMeshPro_Text.text);
        Assert.Equal(Enumerable.Range(2, 11).Select(i => "m" + i), View("_Message_ViewPort_Content"));

        // Two logs queued at once reach the log view one per frame, in order.
        chat.incomingLogs.Enqueue("first log");
        chat.incomingLogs.Enqueue("second log");
        Frames(1);
        Assert.Equal("first log", LogView().Last());
        Frames(1);
        Assert.Equal(new[] { "first log", "second log" }, LogView().TakeLast(2));
        // The log view keeps 11 lines, and incoming logs leave the chat view untouched.
        Assert.Equal(11, LogView().Count);
        Assert.Equal(Enumerable.Range(2, 11).Select(i => "m" + i), View("_Message_ViewPort_Content"));
    }

    [Fact]
    public void Aim_LeftControlPitchesTheAimWithTheMouse_AndFeedsAimAngle()
    {
        var user = Offline();
        var aim = user._Aim.transform;
        Mouse(0, 100);
        // Without LeftControl the mouse does not pitch the aim and AimAngle stays 0.
        Assert.Equal(0, aim.eulerAngles.x);
        Assert.Equal(0f, user.animator.GetFloat("AimAngle"));
        Input.SetKey(KeyCode.LeftControl, true);
        Mouse(0, 100);
        // With LeftControl a y delta of 100 pitches the aim to 350, that is -10; -300 then brings
        // it to 20, so 10 units per degree.
        Assert.Equal(350, aim.eulerAngles.x, 3);
        Assert.Equal(-220, user.animator.GetFloat("AimAngle"), 3);
        Mouse(0, -300);
        Assert.Equal(20, aim.eulerAngles.x, 3);
        Assert.Equal(50, user.animator.GetFloat("AimAngle"), 3);
        Input.SetKey(KeyCode.LeftControl, false);
        Frames(1);
        // Releasing LeftControl resets AimAngle to 0 within one frame.
        Assert.Equal(0f, user.animator.GetFloat("AimAngle"));
    }

    [Fact]
    public void FighterHeavyMovement_JogsForwardAndStrafesFromThePredictedStep()
    {
        var user = Offline();
        // Switching the class to Fighter makes the player use the heavy movement path.
        user._Entity.IdentityData.Character.Identity.CLASS = GameClassName.Fighter;
        var t = user.transform;
        Input.SetKey(KeyCode.W, true);
        Assert.True(Until(() => t.position.z > 0.2f, 30));
        Assert.Equal(1f, user.animator.GetFloat("Vertical"));
        // Heavy movement drives the Vertical and combat parameters and leaves the free-movement
        // speed parameter at 0.
        Assert.True(user.animator.GetBool("isInCombat"));
        Assert.Equal(0, user.animator.GetFloat(user.hashIDs.freeLocomotion_State_MovementSpeed_Float));
        Input.SetKey(KeyCode.W, false);
        Vector3 from = t.position;
        Input.SetKey(KeyCode.D, true);
        // D strafes along +x with Horizontal at 1 and Vertical back at 0.
        Assert.True(Until(() => t.position.x > from.x + 0.2f, 30));
        Assert.Equal(1f, user.animator.GetFloat("Horizontal"));
        Assert.Equal(0f, user.animator.GetFloat("Vertical"));
    }
}
