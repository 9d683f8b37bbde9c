/*
 * Runs the launcher scene on the host and checks connection state, field checks for registration,
 * token verification, login, password reset, the version update of NPC data, UDP authentication
 * and the hand-over to the game. Open registers the scenes for a port and loads the launcher,
 * reusing the port across Restart, which quits so preferences are saved and then loads the scene
 * again. Scripted is a server run by the test itself on a free port: it greets each client and
 * then sends only the JSON the test writes, so message framing and update replies can be
 * controlled exactly. The alert text, the active forms and interactable buttons are what the tests
 * read back.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using IxvaVo;
using IxvaVo.GameContent;
using MelvoLor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Launcher jobs through the launcher scene the host builds, against the in-process server stand-in.
public class LauncherTests : GameTest
{
    /// <summary>
    /// Port of the current server, kept so Restart reconnects to the same one.
    /// </summary>
    int port;

    void Open(int at = 0)
    {
        // An explicit port wins; otherwise the last port is reused, and only the first Open starts
        // a new server.
        port = at != 0 ? at : port != 0 ? port : StartServer();
        Program.RegisterScenes(port);
        EngineHost.LoadScene(LauncherScene.Name);
        // With an explicit port the test decides for itself what connecting should do, since that
        // port may have nothing listening.
        if (at == 0) Assert.True(Until(() => Online, 15));
    }

    // A second run: quit (OnApplicationQuit saves), then the same scene again on the kept preferences file.
    void Restart()
    {
        // Quit comes before Reset so the quit handlers save preferences and world data that the
        // next load reads back.
        EngineHost.Quit();
        EngineHost.Reset();
        Open();
    }

    /// <summary>
    /// Private connection flag of the login client, read by reflection.
    /// </summary>
    static bool Online => (bool)Field(LoginClient._Script, "isOnlineAndConnected");
    static Text Alert => Get<Text>("loginErrorAlert");
    /// <summary>
    /// Usable means shown in the hierarchy and interactable, which is how the launcher disables a
    /// form while it waits.
    /// </summary>
    static bool Usable(string name) => Obj(name).activeInHierarchy && Get<Selectable>(name).interactable;
    static void Type(string field, string text) => Get<InputField>(field).text = text;
    static void Click(string button) => Assert.True(Get<Button>(button).Click(), button + " not clickable");

    void Form(string name, string email, string password)
    {
        Type("loginUserName_InputField", name);
        Type("loginUserEmail_InputField", email);
        Type("loginUserPassword_InputField", password);
    }

    /// <summary>
    /// Waits until the alert shows exactly this text.
    /// </summary>
    bool Says(string text) => Until(() => Alert.text == text);

    // A server played by the test on a free port: Open_Accepted to each client (UDP bound too, unanswered), then the
    // messages the test writes, as the stream brings them; Read waits until what the client sent holds a text this often.
    sealed class Scripted : IDisposable
    {
        /// <summary>
        /// Port 0 lets the operating system pick a free port, read back in the constructor.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly UdpClient udp;
        TcpClient peer;
        string sent = "";
        public readonly int Port;

        public Scripted()
        {
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // A UDP socket is bound on the same port number so the client's UDP sends have a
            // socket to reach; nothing answers them.
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, Port));
            System.Threading.Tasks.Task.Run(() =>
            {
                // Each new client replaces the previous one, which is closed, clears the received
                // text and is greeted with Open_Accepted; the loop ends when Stop makes Accept
                // throw.
                try { while (true) { var c = listener.AcceptTcpClient(); peer?.Close(); sent = ""; peer = c; Write("{\"event_name\":\"Open_Accepted\",\"data_type\":\"Dratelin_Net_Connection_Event\"}"); } }
                catch (SocketException) { }
            });
        }

        public void Write(string text)
        {
            peer.GetStream().Write(Encoding.UTF8.GetBytes(text));
            // The pause spaces writes so two Write calls normally reach the client as separate
            // reads.
            Thread.Sleep(100);
        }

        public bool Read(string part, int times = 1) => Until(() =>
        {
            // Drains everything the client has sent so far into one growing string.
            while (peer.Available > 0) { var b = new byte[peer.Available]; sent += Encoding.UTF8.GetString(b, 0, peer.GetStream().Read(b)); }
            // Splitting on the text gives one more piece than its number of occurrences: two
            // matches give three pieces, and 3 > 2.
            return sent.Split(part).Length > times;
        });

        /// <summary>
        /// Closing the peer and the listener is what the client sees as the server going away.
        /// </summary>
        public void Dispose() { peer?.Close(); udp.Close(); listener.Stop(); }
    }

    void Register(string name, string email, string password)
    {
        Form(name, email, password);
        Click("RegisterButton_");
        // Registration succeeds only once the token form appears; then the mailed token completes
        // it and Play shows.
        Assert.True(Until(() => Obj("EmailVerificationToken_Form_GameObject").activeInHierarchy));
        Type("Account_Registration_Verification_Token_InputField", Token(email));
        Click("RegisterUser_WithToken_SubmissionButton_GameObject");
        Assert.True(Until(() => Obj("PlayButton_").activeInHierarchy));
    }

    [Fact]
    public void Connect_TurnsTheSignalGreenAndSubscribes_ServerDownStaysRedAndSendsNothing()
    {
        Open();
        Assert.True(Until(() => Get<Image>("ConnectionStatusColorSignal").color == Color.green));
        // Subscribed is private and read by reflection; it is set once the connection is made.
        Assert.True((bool)Field(LoginClient._Script, "Subscribed"));

        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        // A port taken from the operating system and released at once, so nothing listens on it.
        int down = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        EngineHost.Reset();
        Open(down);
        Frames(120);
        Assert.False(Dratelin_Net._Script.Connected);
        Assert.Equal(Color.red, Get<Image>("ConnectionStatusColorSignal").color);
        Form("nobody", "nobody@x.org", "secret1");
        // With no server both buttons still take the click, but nothing is sent, no alert appears
        // and the form stays usable.
        Assert.True(Get<Button>("RegisterButton_").Click());
        Assert.True(Get<Button>("LoginButton_").Click());
        Frames(30);
        Assert.Equal("", Alert.text);
        Assert.True(Usable("RegisterButton_") && Usable("LoginButton_"));

        // Two messages in one read, then one message over two reads.
        EngineHost.Reset();
        using var server = new Scripted();
        Open(server.Port);
        Assert.True(Until(() => Online));
        // Two JSON messages arrive as one read; both must be handled, the registration error into
        // the log and the login error into the alert.
        server.Write("{\"event_name\":\"NRSAUTH_User_Registeration\",\"data_type\":\"Registration_Error\",\"Error\":\"The user name {ann} is taken\"}" +
            "{\"event_name\":\"Login\",\"data_type\":\"Login_Error\",\"Error\":\"Wrong password\"}");
        Assert.True(Says("Wrong password"));
        Assert.True(Logged("Error : The user name {ann} is taken"));
        // Then one message split over two writes, which the client must join before handling.
        server.Write("{\"event_name\":\"Login\",\"data_type\":");
        server.Write("\"Login_Error\",\"Error\":\"Unknown user name or email\"}");
        Assert.True(Says("Unknown user name or email"));
        // The server closes without any closing message.
        server.Dispose(); // the server goes without a word
        Assert.True(Until(() => Get<Image>("ConnectionStatusColorSignal").color == Color.red));
    }

    [Fact]
    public void Register_EachFieldCheckShowsItsRedMessageAndReenablesTheForm()
    {
        Open();
        // Each case breaks one rule: a 21-character name, a 4-character email, a 31-character
        // email and a 4-character password, plus the two empty fields.
        var checks = new (string Name, string Email, string Password, string Message)[]
        {
            ("", "ann@x.org", "secret1", "Please Fill In Your User Name"),
            (new string('n', 21), "ann@x.org", "secret1", "Your USER_NAME can not be more than 20 characters "),
            ("ann", "", "secret1", "Please Fill In Your User Email"),
            ("ann", "a@x.", "secret1", "Your USER_EMAIL can not be less than 5 character, or more than 30 characters in length"),
            ("ann", new string('e', 23) + "@x.org12", "secret1", "Your USER_EMAIL can not be less than 5 character, or more than 30 characters in length"),
            ("ann", "ann@x.org", "abcd", "Your User Password Needs to Be at least 5 characters in length"),
        };
        foreach (var c in checks)
        {
            Form(c.Name, c.Email, c.Password);
            Click("RegisterButton_");
            Assert.Equal(c.Message, Alert.text);
            Assert.Equal(Color.red, Alert.color);
            // After every failed check the form is usable again at once, with no server round
            // trip.
            Assert.True(Usable("RegisterButton_") && Usable("LoginButton_") && Usable("loginUserName_InputField") && Usable("loginUserPassword_InputField"));
        }
        // No Register message reached the server for any of these cases.
        Assert.False(Logged("server: tcp #1 Register"));
    }

    [Fact]
    public void Register_ShowsCreatingAccountThenTheTokenForm_ATakenNameOrEmailShowsTheServersReason()
    {
        Open();
        Form("ann", "ann@x.org", "secret1");
        Click("RegisterButton_");
        // The alert and disabled button are shown at once, before the server answers.
        Assert.Equal("Creating Account... ", Alert.text);
        Assert.False(Usable("RegisterButton_"));
        Assert.True(Says("Account ann created: enter the token sent to ann@x.org"));
        Assert.True(Obj("EmailVerificationToken_Form_GameObject").activeInHierarchy);
        Assert.False(Obj("Register_Form_GameObject").activeInHierarchy);

        // The first Return in the token form only warns; the second leaves it.
        Click("ReturnButton_");
        Click("ReturnButton_");
        Form("ann", "other@x.org", "secret1");
        Click("RegisterButton_");
        Assert.True(Says("The user name ann is taken"));
        Assert.Equal(Color.red, Alert.color);
        Assert.True(Usable("RegisterButton_"));
        // An email that differs from a registered one only in letter case is refused as already
        // registered.
        Form("bob", "ANN@x.org", "secret1");
        Click("RegisterButton_");
        Assert.True(Says("The email ANN@x.org is already registered"));
    }

    [Fact]
    public void VerifyToken_WrongTokenReenablesTheForm_MailedTokenStoresTheUserSavesNameAndEmailAndShowsPlay()
    {
        Open();
        // Comes before the form is filled, because Restart reloads the scene.
        Restart(); // a run before saved the world data: else the version check shows its load error over the message
        Form("ann", "ann@x.org", "secret1");
        Click("RegisterButton_");
        string token = Token("ann@x.org");
        Assert.True(Until(() => Obj("EmailVerificationToken_Form_GameObject").activeInHierarchy));
        // A six-digit token that the test assumes does not match the mailed one.
        Type("Account_Registration_Verification_Token_InputField", "000000");
        Click("RegisterUser_WithToken_SubmissionButton_GameObject");
        Assert.Equal("verifying token", Alert.text);
        Assert.True(Says("Wrong verification token"));
        Assert.Equal(Color.red, Alert.color);
        Assert.True(Usable("RegisterUser_WithToken_SubmissionButton_GameObject") && Usable("Account_Registration_Verification_Token_InputField") && Usable("ReturnButton_"));
        Assert.False(Obj("PlayButton_").activeInHierarchy);

        Type("Account_Registration_Verification_Token_InputField", token);
        Click("RegisterUser_WithToken_SubmissionButton_GameObject");
        Assert.True(Says("Account ann verified"));
        Assert.Equal(Color.green, Alert.color);
        var lc = LoginClient._Script;
        // After verification the client holds a 32-character private ID and a 12-character public
        // ID.
        Assert.Equal(32, lc.DeviceUser_PrivateID.Length);
        Assert.Equal(12, lc.DeviceUser_PublicID.Length);
        Assert.Equal("ann", lc.DeviceUser_NAME);
        Assert.Equal(1f, lc.DeviceUser_Zone_Number);
        Assert.Equal(1f, lc.DeviceUser_Zone_Section_Number);
        // Name and email are saved in PlayerPrefs so the next run fills the form.
        Assert.Equal("ann", PlayerPrefs.GetString("UserName"));
        Assert.Equal("ann@x.org", PlayerPrefs.GetString("Email"));
        Assert.True(Usable("PlayButton_"));
        Assert.False(Obj("ReturnButton_").activeInHierarchy);
        // Verification leads the client to ask the server to compare game versions.
        Assert.True(Until(() => Logged("server: tcp #2 GameClient_GameBook_Message -> GameClient_GameBook_Callback compareGameVersion")));
    }

    [Fact]
    public void Return_FirstClickInTheTokenFormWarns_SecondBringsTheRegisterAndLoginFormBack()
    {
        Open();
        Form("ann", "ann@x.org", "secret1");
        Click("RegisterButton_");
        Assert.True(Until(() => Obj("EmailVerificationToken_Form_GameObject").activeInHierarchy));
        Click("ReturnButton_");
        Assert.Equal("[WAIT!] Leaving this menu will cancel your progress...If that's fine...Click return to exit.", Alert.text);
        Assert.True(Obj("EmailVerificationToken_Form_GameObject").activeInHierarchy);
        Click("ReturnButton_");
        Assert.False(Obj("EmailVerificationToken_Form_GameObject").activeInHierarchy);
        Assert.True(Obj("Register_Form_GameObject").activeInHierarchy);
        Assert.True(Usable("RegisterButton_") && Usable("LoginButton_") && Usable("loginUserEmail_InputField"));
    }

    [Fact]
    public void Login_WrongPasswordReenablesTheForm_ReturnKeyLogsInFromTheRememberedNameAndEmail_DeleteAllForgetsThem()
    {
        Open();
        Register("ann", "ann@x.org", "secret1");
        Restart();
        // The restarted launcher fills name and email from the saved preferences.
        Assert.Equal("ann", Get<InputField>("loginUserName_InputField").text);
        Assert.Equal("ann@x.org", Get<InputField>("loginUserEmail_InputField").text);

        Type("loginUserPassword_InputField", "secret2");
        Click("LoginButton_");
        Assert.True(Says("Wrong password"));
        Assert.Equal(Color.red, Alert.color);
        Assert.True(Usable("LoginButton_") && Usable("RegisterButton_") && Usable("PasswordResetButton_") && Usable("loginUserPassword_InputField"));

        Type("loginUserPassword_InputField", "secret1");
        // Return in the password field logs in like the Login button.
        Press(KeyCode.Return);
        Assert.True(Says("Welcome back ann [Checking For Updates...]"));
        Assert.Equal(Color.green, Alert.color);
        Assert.False(Usable("LoginButton_"));
        Assert.Equal(32, LoginClient._Script.DeviceUser_PrivateID.Length);
        Assert.Equal("ann", LoginClient._Script.DeviceUser_NAME);
        Assert.True(Until(() => Logged("server: tcp #2 GameClient_GameBook_Message")));

        // Clearing the saved preferences leaves both fields empty after the next restart.
        Obj("LoginClient").GetComponent<Login_Cache>().DeleteAll_User_Pref_Data();
        Restart();
        Assert.Equal("", Get<InputField>("loginUserName_InputField").text);
        Assert.Equal("", Get<InputField>("loginUserEmail_InputField").text);
    }

    [Fact]
    public void VersionCheck_InstallsDeva_SavesTheWorldOnQuit_AndTheNextCheckReloadsTheQuestTasks()
    {
        Open();
        Register("ann", "ann@x.org", "secret1");
        var world = Launcher_Update_Manager._Script.gameWorld_Dictionaries;
        // The first version check installs Deva with its one quest but no task yet.
        Assert.True(Until(() => world.GameWorld_NPCEntities_Dictionary.TryGetValue("Deva", out var e) && e.IdentityData.Quests.Count == 1));
        var quest = world.GameWorld_NPCEntities_Dictionary["Deva"].IdentityData.Quests[0];
        Assert.Equal(("1", "1", "Finding Your Feet"), (quest.Chapter, quest.Page, quest.Title));
        Assert.True(quest.task == null || quest.task.Count == 0);
        Assert.Equal("NPC", world.GameWorld_NPCEntities_Dictionary["Deva"].IdentityData.TYPE);

        Restart();
        // The quit inside Restart saved the world dictionaries, Deva included, into PlayerPrefs.
        Assert.Contains("\"Deva\"", PlayerPrefs.GetString("GameWorld_Dictionaries"));
        Type("loginUserPassword_InputField", "secret1");
        Click("LoginButton_");
        world = Launcher_Update_Manager._Script.gameWorld_Dictionaries;
        // The second check finds Deva already known and loads the quest's one key-press task.
        Assert.True(Until(() => world.GameWorld_NPCEntities_Dictionary.TryGetValue("Deva", out var e) && e.IdentityData.Quests.Count == 1 && e.IdentityData.Quests[0].task.Count == 1));
        var task = world.GameWorld_NPCEntities_Dictionary["Deva"].IdentityData.Quests[0].task[0];
        Assert.Equal(TaskTypeEnum.key_press, task.type);
        Assert.Equal("Walk forward, left, back and right.", task.textLines);
        // The task's keys, joined in order, read WASD.
        Assert.Equal("WASD", string.Concat(task.keyCode_listener.taskActionKeys.Select(k => k.keyToBePressed)));
        Assert.True(Logged("Deva ALREADY EXISTS"));

        // An update of two NPCs, both replies in one read: each goes to its own NPC, a new quest joins the one Deva has,
        // and the next run loads both NPCs again, so the known quest takes its task.
        using var server = new Scripted();
        // Quit before Reset so this run's world data is saved for the scripted server's run.
        EngineHost.Quit();
        EngineHost.Reset();
        Open(server.Port);
        Assert.True(Until(() => Online));
        // One NPC quest reply with the given ID and a one-task jump quest.
        string Doc(string id) => $"{{\"event_name\":\"NPC_Data_Callback\",\"data_type\":\"Quests\",\"_id\":\"{id}\",\"title\":\"Quest {id}\",\"lore\":\"\",\"summary\":\"\"," +
            "\"task\":[{\"taskType\":\"press_key\",\"textLine\":\"Jump.\",\"actions\":[{\"press\":\"Space\"}]}]}";
        void Update()
        {
            Type("loginUserPassword_InputField", "secret1");
            Click("LoginButton_");
            // Each step waits for the client's request before writing the answer to it.
            Assert.True(server.Read("\"Login\""));
            server.Write("{\"event_name\":\"Login\",\"data_type\":\"Login_Success\",\"result\":\"Welcome back ann\",\"_id\":\"a1\",\"Pub_ID\":\"p1\",\"ZNo\":1,\"SNo\":1}");
            Assert.True(server.Read("compareGameVersion"));
            // The update lists two NPCs, so the client asks for two documents.
            server.Write("{\"event_name\":\"GameClient_GameBook_Callback\",\"data_type\":\"compareGameVersion\",\"meta_data\":{\"updateType\":\"major\",\"version\":\"1.0.0\"},\"update\":{\"NPC_IDs\":[\"Deva\",\"Bard\"]}}");
            Assert.True(server.Read("GetNpcDocument", 2));
            // Both documents go out in one write and must each reach their own NPC.
            server.Write(Doc("1.2") + Doc("2.1"));
        }
        Update();
        world = Launcher_Update_Manager._Script.gameWorld_Dictionaries;
        // Lists an NPC's quests as chapter.page joined by spaces, or an empty string when the NPC
        // is unknown.
        string Quests(string npc) => world.GameWorld_NPCEntities_Dictionary.TryGetValue(npc, out var e) ? string.Join(" ", e.IdentityData.Quests.Select(q => q.Chapter + "." + q.Page)) : "";
        // Quest 1.2 joins Deva's existing 1.1, and Bard is created with 2.1.
        Assert.True(Until(() => Quests("Deva") == "1.1 1.2" && Quests("Bard") == "2.1"));

        Restart();
        Update();
        world = Launcher_Update_Manager._Script.gameWorld_Dictionaries;
        // On the next run Bard is already known, so its quest takes its task.
        Assert.True(Until(() => Quests("Bard") == "2.1" && world.GameWorld_NPCEntities_Dictionary["Bard"].IdentityData.Quests[0].task?.Count == 1));
        Assert.Equal("1.1 1.2", Quests("Deva"));
        Assert.True(Logged("Bard ALREADY EXISTS"));

        // A run without the network object saves on quit too.
        EngineHost.Reset();
        // With no network object the update manager runs alone.
        Dratelin_Net._Script = null;
        var alone = new GameObject("Launcher_Update_Manager").AddComponent<Launcher_Update_Manager>();
        alone.gameWorld_Dictionaries = ScriptableObject.CreateInstance<GameWorld_Dictionaries>();
        alone.gameWorld_Dictionaries.name = "Alone";
        EngineHost.Quit();
        // On quit the dictionaries are saved under their own name as the key.
        Assert.True(PlayerPrefs.HasKey("Alone"));
    }

    [Fact]
    public void UdpAuthentication_AnUnknownIdIsTriedEvery5sThreeTimesWithTheLoggedError_ALoginCompletesItAndEnablesPlay()
    {
        Open();
        // An ID the server does not know, so every UDP authentication attempt fails.
        LoginClient._Script.DeviceUser_PrivateID = "nobody";
        int Sent() { lock (Logs) return Logs.Count(l => l == "Udp Auth request Send"); }
        // With 20 ms frames, about 4.8 s shows no request yet, just after 5 s one, just after 10 s
        // two, after 15.2 s three, and 15 s more still three.
        foreach (var (seconds, sent) in new[] { (4.8f, 0), (0.4f, 1), (4.6f, 1), (0.4f, 2), (5f, 3), (15f, 3) })
        {
            // Runs the given seconds as frames of 0.02 s each, 240 frames for 4.8 s.
            Frames((int)(seconds / 0.02f), 0.02f);
            Assert.Equal(sent, Sent());
        }
        Assert.True(Dratelin_Net_Udp_Authenticator._Script.isConnectionTimeOut);
        // Each of the three requests got an error reply from the server.
        Assert.True(Until(() => { lock (Logs) return Logs.Count(l => l.EndsWith("Auth_Client_UDP -> UDP_Authentication_Error")) == 3; }));
        Assert.True(Until(() => Logged("Udp Auth Failed==>Unknown user id: log in first")));
        Assert.False(Dratelin_Net_Udp_Authenticator._Script.isUDP_Auth);

        Register("ann", "ann@x.org", "secret1");
        Restart();
        Type("loginUserPassword_InputField", "secret1");
        Click("LoginButton_");
        Assert.True(Says("Welcome back ann [Checking For Updates...]"));
        // After login, Play stays hidden until UDP authentication succeeds.
        Assert.False(Obj("PlayButton_").activeInHierarchy);
        Assert.True(Until(() => Alert.text == "Udp AuthSuccess ---> Connection Complete!!!", 20));
        Assert.True(Dratelin_Net_Udp_Authenticator._Script.isUDP_Auth);
        Assert.True(Usable("PlayButton_"));
    }

    [Fact]
    public void Play_HidesTheLauncherAndLoadsTheGameOnline_KeepingTheNetwork()
    {
        Open();
        Register("ann", "ann@x.org", "secret1");
        var net = Obj("Dratelin_Net");
        Click("PlayButton_");
        Frames(5);
        // Play hides the launcher UI and its event system and builds the online game world.
        Assert.False(Obj("LauncherUi").activeSelf);
        Assert.False(Obj("Ui_eventSystem").activeSelf);
        Assert.True(GameWorld._Script != null);
        Assert.False(GameWorld._Script.isOffline);
        // The game uses the launcher's dictionaries object itself, and the network object survives
        // the scene change.
        Assert.Same(Launcher_Update_Manager._Script.gameWorld_Dictionaries, GameWorld._Script.DataBase);
        Assert.Same(net, Obj("Dratelin_Net"));
        Assert.True(Dratelin_Net._Script.Connected);
    }

    [Fact]
    public void Play_WithReturnOnceUdpAuthenticationShowsPlay()
    {
        Open();
        Register("ann", "ann@x.org", "secret1");
        Restart();
        Type("loginUserPassword_InputField", "secret1");
        Press(KeyCode.Return);
        Assert.True(Says("Welcome back ann [Checking For Updates...]"));
        // Return while the login is still checking for updates does not start the game.
        Press(KeyCode.Return);
        Assert.True(GameWorld._Script == null);
        Assert.True(Until(() => Usable("PlayButton_"), 20));
        // Once Play is usable, Return starts the game online.
        Press(KeyCode.Return);
        Assert.False(Obj("LauncherUi").activeSelf);
        Assert.True(GameWorld._Script != null);
        Assert.False(GameWorld._Script.isOffline);
    }

    [Fact]
    public void ShowPassword_SwitchesToStandardContent_TermsShowTheLegalLine()
    {
        Open();
        Assert.Equal(InputField.ContentType.Password, Get<InputField>("loginUserPassword_InputField").contentType);
        Type("loginUserPassword_InputField", "secret1");
        // The password shows as one mask character per typed character until the toggle switches
        // to standard content.
        Assert.Equal("*******", Get<InputField>("loginUserPassword_InputField").label);
        Click("ShowPasswordInputFieldContent");
        Assert.Equal(InputField.ContentType.Standard, Get<InputField>("loginUserPassword_InputField").contentType);
        Assert.Equal("secret1", Get<InputField>("loginUserPassword_InputField").label);
        // The terms text holds the line with the legal terms.
        Assert.Contains("| Legal Terms: https://media.wizards.com/2016/downloads/DND/SRD-OGL_V5.1.pdf |", Get<Text>("UserTerms").text);
    }

    [Fact]
    public void PasswordReset_MailedTokenSetsTheNewPassword_WrongTokenAndOldPasswordAreRefused()
    {
        Open();
        Register("ann", "ann@x.org", "secret1");
        Restart();
        Type("loginUserPassword_InputField", "forgot");
        Click("LoginButton_");
        Assert.True(Says("Wrong password"));
        Click("PasswordResetButton_");
        Assert.True(Obj("PasswordReset_Form_GameObject").activeInHierarchy);
        Assert.False(Obj("Register_Form_GameObject").activeInHierarchy);
        // Submitting the reset form changes the alert at once and shows the token form once the
        // server answers.
        Click("PasswordReset_Form_Submission_Button_GameObject");
        Assert.Equal("Password Resest Requested", Alert.text);
        Assert.True(Until(() => Obj("PasswordReset_VerificationToken_Form_GameObject").activeInHierarchy));
        Assert.False(Obj("PasswordReset_Form_GameObject").activeInHierarchy);
        string token = Token("ann@x.org");

        // Chooses a token that is sure to differ from the mailed one.
        Type("PasswordReset_VerificationToken_inputField", token == "123456" ? "654321" : "123456");
        Type("PasswordRest_UserPassword_inputField", "secret2");
        Click("PasswordRest_WithToken_SubmissionButton_GameObject");
        Assert.Equal("verifying token", Alert.text);
        Assert.True(Says("Wrong password reset token"));
        Assert.Equal(Color.red, Alert.color);
        // After a wrong token all three inputs of the form are usable again.
        Assert.True(Usable("PasswordRest_WithToken_SubmissionButton_GameObject") && Usable("PasswordReset_VerificationToken_inputField") && Usable("PasswordRest_UserPassword_inputField"));

        Type("PasswordReset_VerificationToken_inputField", token);
        Click("PasswordRest_WithToken_SubmissionButton_GameObject");
        Assert.True(Says("Password of ann changed: log in with the new password"));
        Assert.Equal(Color.green, Alert.color);
        // A successful reset returns to the register and login form.
        Assert.True(Obj("Register_Form_GameObject").activeInHierarchy);
        Assert.False(Obj("PasswordReset_VerificationToken_Form_GameObject").activeInHierarchy);

        // After the green message, a field check's message is red again.
        Type("loginUserName_InputField", "");
        Click("LoginButton_");
        // After the green reset message the next field check is red again.
        Assert.Equal("Please Fill In Your User Name", Alert.text);
        Assert.Equal(Color.red, Alert.color);
        Type("loginUserName_InputField", "ann");
        Type("loginUserPassword_InputField", "secret1");
        Click("LoginButton_");
        // The old password is refused and the new one logs in.
        Assert.True(Says("Wrong password"));
        Type("loginUserPassword_InputField", "secret2");
        Click("LoginButton_");
        Assert.True(Says("Welcome back ann [Checking For Updates...]"));
    }
}
