/*
 * Runs a launcher's account screen, covering registration with an emailed token, login, and
 * password reset. Each request is sent through Dratelin_Net._Script.Emit, and each reply comes
 * back as an event name plus data_type pair on the TCP component's message event. Start hooks
 * Subscribe to the connection event, and once subscribed and connected, LateUpdate's status check
 * sets isOnlineAndConnected, which gates most click handlers.
 * LoginClient_IxderoNet_Callback_Listener routes replies to per-flow callbacks that swap forms,
 * toggle buttons and write loginErrorAlert; a successful login or verification stores the user's
 * ids and zone numbers and starts an update check. The classes after LoginClient are plain request
 * and data shapes whose event_name fields name the server event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MelvoLor;
using MelvoLor.Utility;
using IxvaVo;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;
using TMPro;
public class LoginClient : MonoBehaviour
{
   /// <summary>
   /// Set by LoginClient_SingleTon from OnEnable; LateUpdate calls setConnectionSatus through this
   /// reference rather than through this.
   /// </summary>
   public static LoginClient _Script;

   public Transform Ui_eventSystem;
   /// <summary>
   /// Defaults to "USER" and nothing in this class changes it.
   /// </summary>
   public string DeviceUser_TYPE = "USER";
   /// <summary>
   /// Filled from the "_id" field of a Login_Success or Account_Verification_Success reply; null
   /// until one arrives.
   /// </summary>
   public string DeviceUser_PrivateID { get; set; }
   public string DeviceUser_PublicID { get; set; }
   public string DeviceUser_NAME { get; set; }
   /// <summary>
   /// Read as floats from the "ZNo" and "SNo" fields of the same success replies.
   /// </summary>
   public float DeviceUser_Zone_Number { get; set; }
   public float DeviceUser_Zone_Section_Number { get; set; }
   /// <summary>
   /// The first instance becomes _Script and survives scene loads; a later copy destroys its own
   /// GameObject and returns before DontDestroyOnLoad.
   /// </summary>
   void LoginClient_SingleTon()
   {
        if (_Script == null) { _Script = this; }
        else if (_Script != this)
        {
            Debug.Log("Destroying LoginClient, theres one in the scene");
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
   }
   #region [Authenticator Attributes]
   [Space(10)]
    Login_Cache user_Document_Cache;
    [Space(10)]
    public InputField Account_Registration_Verification_Token_InputField;
    [Space(10)]
    public RegisteredUserAccountRequestTemplate registeredUserAccountRequestTemplate; 
    public LoginRequestTemplate loginRequestTemplate;
    public AccountRecoveryTemplate passwordResetTemplate;
    PasswordResetVerificationTokenTemplate passwordResetTokenTemplate;
    Account_Registration_Verification_Token account_Registration_Verification_Token;
    #endregion
    #region [Unity GameObject Attribues]
    [Space(10)]
    public GameObject RegisterButton_;

    [SerializeField] GameObject Register_Form_GameObject;

    [SerializeField] GameObject EmailVerificationToken_Form_GameObject;

    public GameObject RegisterUser_WithToken_SubmissionButton_GameObject;

    [Space(10)]
    public InputField loginUserName_InputField;
    public InputField loginUserEmail_InputField;
    public InputField loginUserPassword_InputField;

    [Space(10)]
    public GameObject LoginButton_;
    public GameObject ReturnButton_;

    [Space(10)]
    [Space(10)]
    public GameObject LauncherUi;
    public GameObject LauncherCamera;

    [Space(10)]
    [Space(10)]
    public GameObject PasswordReset_Form_GameObject;
    public GameObject PasswordResetButton_;
    public GameObject PasswordReset_Form_Submission_Button_GameObject;
    public GameObject PasswordReset_Form_ReturnButton_GameObject;
    
    public InputField PasswordRest_UserName_inputField;
    public InputField PasswordRest_UserEmail_inputField;
    public InputField PasswordRest_UserPassword_inputField;

    public GameObject PasswordResetTOKEN_ReturnButton_GameObject;
    public InputField PasswordReset_VerificationToken_inputField;
    public GameObject PasswordReset_VerificationToken_Form_GameObject;
    public GameObject PasswordRest_WithToken_SubmissionButton_GameObject;

    [Space(10)]
    public GameObject PlayButton_;
    public Text loginErrorAlert;
    #endregion

    #region [Unity Application Event Hander]
    [SerializeField][ReadOnly_Utility]
    bool Subscribed;
    /// <summary>
    /// Set when login is clicked and cleared only by a Login_Error reply, so a click that fails
    /// local validation leaves it true.
    /// </summary>
    public bool ON_Keyboard_EnterButton_Clicked;
    bool NewUserConnected;
    /// <summary>
    /// Recomputed every frame in LateUpdate; most click handlers return immediately while it is
    /// false.
    /// </summary>
    [SerializeField]bool isOnlineAndConnected;
    /// <summary>
    /// The two menu flags decide which branch OnClick_Return takes; the two password-reset
    /// verification flags are declared alongside.
    /// </summary>
    bool isRegistering, inAccoutEmailVerificationMenu, inPasswordResetFormMenu,
    inPasswordResetVerificationMenu;
    /// <summary>
    /// Stays 0 or 1: the first Return click in a guarded menu shows a warning and sets it to 1, and
    /// the second click resets it to 0 and leaves the menu.
    /// </summary>
    int amountOfTimeClicked_ReturnButton_;

  /// <summary>
  /// Runs the singleton check first, then resets buttons: login and register usable, play hidden
  /// and disabled until authentication, reset button hidden but left interactable for when it is
  /// shown.
  /// </summary>
  private void OnEnable() {
      LoginClient_SingleTon();
      //Protect User From Spaming Play Continue to Spam Login Attempts
      LoginButton_.GetComponent<Button>().interactable = true;
      PlayButton_.gameObject.SetActive(false);
      PlayButton_.GetComponent<Button>().interactable = false;  //Disable Play Button Until Player is Authenicated
      RegisterButton_.GetComponent<Button>().interactable = true;
      PasswordResetButton_.gameObject.SetActive(false);
      PasswordResetButton_.GetComponent<Button>().interactable = true;
   }

    private void Awake()
    {
        // With the flag true the fullscreen argument is false, so the window opens windowed at
        // 1080 by 820.
        bool isAndroidMobile = true;
        Screen.SetResolution(1080, 820, !isAndroidMobile);
    }

    /// <summary>
    /// Loads cached login data, hides the token and reset forms, and makes sure the register form
    /// is showing. If Dratelin_Net._Script is null here, Subscribe is never hooked,
    /// isOnlineAndConnected stays false, and every gated button does nothing.
    /// </summary>
    private void Start()
    {
        
        //Initialize Cache On Canvas so it can listen to end of login userData
        if (GetComponent<Login_Cache>() != null)
        {
            user_Document_Cache = GetComponent<Login_Cache>();
            user_Document_Cache._Fetch_All_Cached_Login_Data();

        }

         
          if (EmailVerificationToken_Form_GameObject.activeInHierarchy)
          {
                EmailVerificationToken_Form_GameObject.SetActive(false);
          }
          if (PasswordReset_Form_GameObject.activeInHierarchy)
          {
                PasswordReset_Form_GameObject.SetActive(false);
          }

          if(PasswordReset_VerificationToken_Form_GameObject.activeInHierarchy)
          {
                PasswordReset_VerificationToken_Form_GameObject.SetActive(false);
          }
          if (!Register_Form_GameObject.activeInHierarchy)
          {
               Register_Form_GameObject.SetActive(true);
          }
          
          // Only the connection event is hooked here; the message handler is attached later,
          // inside Subscribe.
          if (Dratelin_Net._Script != null) { Dratelin_Net._Script.OnDratelinNet_Connected += Subscribe; }
    }
    void LateUpdate() {

        // The status is refreshed before the play check, so click handlers see this frame's state.
        _Script.setConnectionSatus();
        // Checked every frame; Enable_Play_Button only ever shows the button, so once shown it
        // stays shown even if these conditions later turn false.
        if (Dratelin_Net_Udp_Authenticator._Script.isUDP_Auth && !Launcher_Update_Manager._Script.npc_Update_Installer.isInstalling_Updating){
           Enable_Play_Button();               //Enables Play Button When ALL Files are downloaded/updated.
        }
        
    }
    /// <summary>
    /// Called on connection; if tcpComponent is still null at that moment, nothing is attached,
    /// Subscribed stays false and the client counts as offline.
    /// </summary>
    void Subscribe()
    {
        if(Dratelin_Net._Script != null && Dratelin_Net._Script.tcpComponent != null){
            Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived += LoginClient_IxderoNet_Callback_Listener;
            Subscribed = true;   
            print("Game Launcher ==>  Subscribe To Network Events");
        }
        
    }
    /// <summary>
    /// All three must hold (instance present, Connected, Subscribed); losing any one of them sets
    /// the flag false on the next frame.
    /// </summary>
    public void setConnectionSatus()
    {
        if (Dratelin_Net._Script != null && Dratelin_Net._Script.Connected && Subscribed )
        {
        isOnlineAndConnected = true;
        
        
        }
        else
        {
            isOnlineAndConnected = false;
    
        }       
    }
      /// <summary>
      /// Dispatches first on event_name, then on data_type by exact string match; a null data_type
      /// or an unlisted pair is ignored. Note that Password_Reset_Request_Success arrives under the
      /// registration event name, not under "Password_Reset".
      /// </summary>
      void LoginClient_IxderoNet_Callback_Listener(string event_name, DratelinNetEvent_TCP e)
      {
           if(event_name == "NRSAUTH_User_Registeration") 
           {
              if (e.data_type != null && e.data_type == "Registration_Error")
              {
                   Register_CallBack(e.data_type, e.callbackMsg, null);
              }
              if (e.data_type != null && e.data_type == "Registration_Success")
              {
                     Register_CallBack(e.data_type, null, e.callbackMsg);
                   
              }
              if (e.data_type != null && e.data_type == "Password_Reset_Request_Success")
              {
                    print("password reset msg send");
                    // Swaps the email reset form for the token form, where the user enters the
                    // emailed token and new password.
                    PasswordReset_Form_GameObject.SetActive(false);
                    PasswordReset_VerificationToken_Form_GameObject.SetActive(true);
              }
           }
           if(event_name == "Password_Reset")
           {
                // data_type is passed through unchecked; PasswordResetCallback acts only on its
                // two known values.
                PasswordResetCallback(e.data_type, e.callbackMsg);
           }
            if(event_name == "Account_Verification") 
            {
                  if (e.data_type != null && e.data_type == "Account_Verification_Success")
                  {
                       // The callback runs first (saving the cache, hiding Return, checking for
                       // updates), then the ids are stored, and the play button is enabled
                       // directly instead of waiting for LateUpdate's condition.
                       User_Account_Verification_CallBack(e.data_type, null, e.callbackMsg);
                        DeviceUser_PrivateID = e.data()["_id"].str;
                        DeviceUser_PublicID = e.data()["Pub_ID"].str;
                        // The name comes from the input field, not from the reply data.
                        DeviceUser_NAME = loginUserName_InputField.text;
                        DeviceUser_Zone_Number = e.data()["ZNo"].f;
                        DeviceUser_Zone_Section_Number = e.data()["SNo"].f;
                       Enable_Play_Button();
                       print("Account Verification Success ==>");
                  }
                  if (e.data_type != null && e.data_type == "Account_Verification_Error")
                  {
                       User_Account_Verification_CallBack(e.data_type, e.callbackMsg, null);
                      
                  }  
            }
           if(event_name == "Login") 
           {
                  if (e.data_type != null && e.data_type == "Login_Error")
                  {
                       Login_CallBack(e.data_type, e.callbackMsg, null);
                       
                  }
                  if (e.data_type != null && e.data_type == "Login_Success")
                  {
                       // Unlike verification, login success does not enable play here; LateUpdate
                       // does that once UDP auth is reported and no install is running.
                       Login_CallBack(e.data_type, null, e.callbackMsg);
                       DeviceUser_PrivateID = e.data()["_id"].str; 
                       DeviceUser_PublicID = e.data()["Pub_ID"].str;
                       DeviceUser_NAME = loginUserName_InputField.text;
                       DeviceUser_Zone_Number = e.data()["ZNo"].f;
                       DeviceUser_Zone_Section_Number = e.data()["SNo"].f;
                  }
           }

      }
    #endregion
    /// <summary>
    /// Controls are disabled before validation. A validation failure re-enables them through
    /// Enable_Register_Menu_Interactability, while a successful send leaves them disabled until the
    /// server replies.
    /// </summary>
    public void OnClick_Register()
    {
        if(!isOnlineAndConnected || Dratelin_Net._Script == null){return;}

        loginErrorAlert.text = "";
        Disable_Register_Menu_Interactability();
        //Check For User Input Validation in the Email And Username InputFields
        if (is_Auth_InputField_Requirements_Complete())
        {


            registeredUserAccountRequestTemplate.userName = loginUserName_InputField.text; registeredUserAccountRequestTemplate.userEmail = loginUserEmail_InputField.text ; 
            registeredUserAccountRequestTemplate.userPassword = loginUserPassword_InputField.text; 
            Dratelin_Net._Script.Emit(registeredUserAccountRequestTemplate);
            loginErrorAlert.color = Color.white;
            // The alert stays white afterward, and the success callback changes only the text, so
            // "Registration_Success" text also shows in white.
            loginErrorAlert.text = "Creating Account... ";
            
            return;
        }
    }
    /// <summary>
    /// Restores the three fields and the register, login and reset buttons, and clears
    /// inPasswordResetFormMenu. The reset button is made interactable but not activated, so a
    /// hidden reset button stays hidden.
    /// </summary>
    void Enable_Register_Menu_Interactability()
    {
      //Reset Login Buttons Availability
        loginUserName_InputField.interactable = true;
        loginUserEmail_InputField.interactable = true;                            
        loginUserPassword_InputField.interactable = true;

       PasswordResetButton_.GetComponent<Button>().interactable = true;
       inPasswordResetFormMenu = false;
       RegisterButton_.GetComponent<Button>().interactable = true;
       RegisterButton_.gameObject.SetActive(true);

       LoginButton_.GetComponent<Button>().interactable = true;
       LoginButton_.gameObject.SetActive(true);
    }
    /// <summary>
    /// Touches only buttons currently active. The register button is hidden, while login and reset
    /// stay visible but disabled.
    /// </summary>
    void Disable_Register_Menu_Interactability()
    {
        if(RegisterButton_.activeInHierarchy)
        {
            RegisterButton_.GetComponent<Button>().interactable = false;
            RegisterButton_.gameObject.SetActive(false);                
        }
        if (PasswordResetButton_.activeInHierarchy)
        {
             PasswordResetButton_.GetComponent<Button>().interactable = false;
        }
        if (LoginButton_.activeInHierarchy)
        {
             LoginButton_.GetComponent<Button>().interactable = false;
        }
        
        loginUserName_InputField.interactable = false;
        loginUserEmail_InputField.interactable = false;
        loginUserPassword_InputField.interactable = false;
    }
    bool is_Auth_InputField_Requirements_Complete()
    {
        if (loginUserName_InputField.text == string.Empty)
        {
                Enable_Register_Menu_Interactability();
                loginErrorAlert.color = Color.red;
                loginErrorAlert.text = "Please Fill In Your User Name";
                return false;
        }
        if (loginUserName_InputField.text != string.Empty && loginUserName_InputField.text.Length > 20)
        {
                Enable_Register_Menu_Interactability();
                loginErrorAlert.color = Color.red;
                loginErrorAlert.text = "Your USER_NAME can not be more than 20 characters ";
                return false;
        }
        if (loginUserEmail_InputField.text ==  string.Empty)
        {
                Enable_Register_Menu_Interactability();
                loginErrorAlert.color = Color.red;
                loginErrorAlert.text = "Please Fill In Your User Email";
                return false;
        }
        if (loginUserEmail_InputField.text != string.Empty)
        {
            // Only length is checked here; no email format test is made.
            if (loginUserEmail_InputField.text.Length > 30 || loginUserEmail_InputField.text.Length < 5)
            {
                Enable_Register_Menu_Interactability();
                loginErrorAlert.color = Color.red;
                loginErrorAlert.text = "Your USER_EMAIL can not be less than 5 character, or more than 30 characters in length";
                return false;
            }
        }
        if (loginUserPassword_InputField.text ==  string.Empty || loginUserPassword_InputField.text.Length < 5)
        {
                Enable_Register_Menu_Interactability();
                loginErrorAlert.color = Color.red;
                loginErrorAlert.text = "Your User Password Needs to Be at least 5 characters in length";
                return false;
        }
        return true;
    }
    /// <summary>
    /// On error the register menu comes back with the server's message. On success the verification
    /// flag is set so Return warns first, and the register form is swapped for the token form.
    /// </summary>
    void Register_CallBack(string data_type, string Callback_Error_Info, string Callback_Success_Info)
    {
        if (data_type == "Registration_Error")
        {
                   Enable_Register_Menu_Interactability();
                   loginErrorAlert.color = Color.red;
                   loginErrorAlert.text = Callback_Error_Info;
                   print("Error : " + Callback_Error_Info);
        }
        else if (data_type == "Registration_Success")
        {
                    inAccoutEmailVerificationMenu = true;
                    Register_Form_GameObject.SetActive(false);

                        // The token form is opened only while the token input is not already
                        // active in the hierarchy.
                        if (!Account_Registration_Verification_Token_InputField.gameObject.activeInHierarchy)
                        {
                        EmailVerificationToken_Form_GameObject.SetActive(true);
                         }
                  
                    loginErrorAlert.text = Callback_Success_Info;
                    print("use token to verify User");
        }             
    }

    //Send Token to Server For Verifaction
    public void OnClick_Send_Account_Registration_Verification_Token()
    {
        //Disable Return Button From Working When Player Is in Middle of Sending Token
        if (ReturnButton_.activeInHierarchy)
        {
               // Return is locked so the user cannot leave while the token is in flight; only an
               // Account_Verification_Error reply unlocks it.
               ReturnButton_.GetComponent<Button>().interactable = false;
        }
        //Disable Submit Account_Registration_Verification_Token Button
        if (RegisterUser_WithToken_SubmissionButton_GameObject.activeInHierarchy)
        {
                RegisterUser_WithToken_SubmissionButton_GameObject.GetComponent<Button>().interactable = false;
        }
        //Disable Account_Registration_Verification_Token InputField
        if (Account_Registration_Verification_Token_InputField.gameObject.activeInHierarchy)
        {
               Account_Registration_Verification_Token_InputField.GetComponent<InputField>().interactable = false;
        }
       
        
          // No connection check is made before this send. A new token object is built each time,
          // carrying whatever text is in the token field.
          account_Registration_Verification_Token = new Account_Registration_Verification_Token();

          account_Registration_Verification_Token.event_name = "Account_Registration_Verification_Token";
          account_Registration_Verification_Token.token = Account_Registration_Verification_Token_InputField.text;           
          Dratelin_Net._Script.Emit(account_Registration_Verification_Token);
          loginErrorAlert.color = Color.white;
          loginErrorAlert.text = "verifying token";
          // Repeated unconditionally, so Return is disabled even when its GameObject was inactive
          // above.
          ReturnButton_.GetComponent<Button>().interactable = false; 
    }
    /// <summary>
    /// Success shows green text, saves name and email to the cache, hides Return for good and
    /// starts the update check. An error re-enables the token field, submit button and Return so
    /// the user can retry.
    /// </summary>
    void User_Account_Verification_CallBack(string data_type, string Callback_Error_Info, string Callback_Success_Info)
    {
        if (data_type == "Account_Verification_Success")
        {
                  loginErrorAlert.color = Color.green;
                  loginErrorAlert.text = Callback_Success_Info;
                  user_Document_Cache . SaveUserName_SaveUserEmail(loginUserName_InputField.text, loginUserEmail_InputField.text);

                  ReturnButton_.SetActive(false);
                  CheckForUpdates();
        }
        if (data_type == "Account_Verification_Error")
        {
                  loginErrorAlert.color = Color.red;
                  loginErrorAlert.text = Callback_Error_Info;
                  inPasswordResetFormMenu = false;
                  RegisterUser_WithToken_SubmissionButton_GameObject.GetComponent<Button>().interactable = true;
                  Account_Registration_Verification_Token_InputField.GetComponent<InputField>().interactable = true;
                  ReturnButton_.GetComponent<Button>().interactable = true;
        }
    }
    
    //Login Menu For Player
    public void OnClick_Login()
    {
        
        // Login requires the connection flag and the network singleton; otherwise the click is
        // ignored silently.
        if (!isOnlineAndConnected || Dratelin_Net._Script == null)
        {
             return;
        }

         ON_Keyboard_EnterButton_Clicked = true;
         loginErrorAlert.text = "";
         // Disabled before validation; if validation fails, Enable_Register_Menu_Interactability
         // re-shows login, register and the fields.
         Disable_Login_Menu_Interactability();
         if (is_Auth_InputField_Requirements_Complete())
         {
                loginRequestTemplate.userName =  loginUserName_InputField.text;
                loginRequestTemplate.userEmail = loginUserEmail_InputField.text;    
                loginRequestTemplate.userPassword = loginUserPassword_InputField.text;  
                Dratelin_Net._Script.Emit(loginRequestTemplate);
         }
    }
    /// <summary>
    /// Differs from the register version: it hides the login and reset buttons and leaves the
    /// register button visible but disabled.
    /// </summary>
    void Disable_Login_Menu_Interactability()
    {
        if (RegisterButton_.activeInHierarchy)
        {
              RegisterButton_.GetComponent<Button>().interactable = false;
        }
        if (LoginButton_.activeInHierarchy)
        {
              LoginButton_.GetComponent<Button>().interactable = false;
              LoginButton_.gameObject.SetActive(false);
        }
        if (PasswordResetButton_.activeInHierarchy)
        {
              PasswordResetButton_.SetActive(false);
        }

        loginUserName_InputField.interactable = false;
        loginUserEmail_InputField.interactable = false;
        loginUserPassword_InputField.interactable = false;
    }
    /// <summary>
    /// Success shows login and register again but keeps them non-interactable, so no second request
    /// can be sent while updates are checked. An error restores the fields and all three buttons
    /// and clears the keyboard flag.
    /// </summary>
    void Login_CallBack(string data_type, string Callback_Error_Info, string Callback_Success_Info)
    {
        if (data_type == "Login_Success")
        {
                   
                    LoginButton_.GetComponent<Button>().interactable = false;
                    LoginButton_.gameObject.SetActive(true);
                    RegisterButton_.GetComponent<Button>().interactable = false;
                    RegisterButton_.gameObject.SetActive(true);
                    PasswordResetButton_.GetComponent<Button>().interactable = false;
                    loginErrorAlert.color = Color.green;
                    // The server's success text is shown with a suffix while CheckForUpdates runs.
                    loginErrorAlert.text = Callback_Success_Info + " [Checking For Updates...]";
                    user_Document_Cache.SaveUserName_SaveUserEmail(loginUserName_InputField.text, loginUserEmail_InputField.text);
                    CheckForUpdates();
                 
        }
        if (data_type == "Login_Error")
        {
                   loginUserName_InputField.interactable = true;
                   loginUserEmail_InputField.interactable = true;
                   loginUserPassword_InputField.interactable = true;
                   LoginButton_.GetComponent<Button>().interactable = true;
                   LoginButton_.gameObject.SetActive(true);
                   RegisterButton_.GetComponent<Button>().interactable = true;
                   PasswordResetButton_.SetActive(true);
                   PasswordResetButton_.gameObject.GetComponent<Button>().interactable = true;
                   loginErrorAlert.color = Color.red;
                   loginErrorAlert.text = Callback_Error_Info;
                   ON_Keyboard_EnterButton_Clicked = false;
        }
    }

    /// <summary>
    /// Closes the token, register and reset forms, then reopens the reset form unless the
    /// registration token input is active. Opening it therefore always starts from a freshly
    /// enabled form.
    /// </summary>
    public void OpenPasswordResetForm()
    {
        //If Your Not Connected To The Netowkr Then This Dont Do Anythign
        if (!isOnlineAndConnected || Dratelin_Net._Script == null){return;}

         // Setting this and clearing the verification flag makes OnClick_Return use its
         // password-reset branch.
         inPasswordResetFormMenu = true;
         inAccoutEmailVerificationMenu = false;
         loginErrorAlert.text = "";

         //If Email Token Menu Currently Open then Close it to open the Password Recovery Menu           
         if (EmailVerificationToken_Form_GameObject.activeInHierarchy)
         {
                EmailVerificationToken_Form_GameObject.SetActive(false);
         }
         if (Register_Form_GameObject.activeInHierarchy)
         {
                Register_Form_GameObject.SetActive(false);
         }
         if (PasswordReset_Form_GameObject.activeInHierarchy)
         {
                PasswordReset_Form_GameObject.SetActive(false);
         }

         //If nothing is in the Menu then activity the Menu. Or IF the wrong menu is active close it, and restore these things
         if (!Account_Registration_Verification_Token_InputField.gameObject.activeInHierarchy)
         {
            PasswordReset_Form_GameObject.SetActive(true);
         }

         // The entry button is both disabled and hidden while the reset form is open.
         PasswordResetButton_.GetComponent<Button>().interactable = false; //Set for no duplicates
         PasswordResetButton_.SetActive(false);
    }
    /// <summary>
    /// Sends the email typed in the login email field, not the reset form's email field. The
    /// success reply arrives under the registration event name and opens the token form.
    /// </summary>
    public void OnClick_Send_PasswordReset_Request()
    {
         //If Your Not Connected 2 The Netowkr Then This Dont Do Anythign
         if (!isOnlineAndConnected){return;}

         loginErrorAlert.color = Color.cyan;
         loginErrorAlert.text = "Password Resest Requested";
         //Disable our ability to request more resets
         PasswordResetButton_.GetComponent<Button>().interactable = false;
         passwordResetTemplate = new AccountRecoveryTemplate();
         passwordResetTemplate.userEmail = loginUserEmail_InputField.text;
         Dratelin_Net._Script.Emit(passwordResetTemplate);
         
    }
    /// <summary>
    /// Success closes the token form and returns to an enabled register menu. An error re-enables
    /// only the token field, new-password field and submit button so the user can retry.
    /// </summary>
    void PasswordResetCallback(string data_type, string Callback_Info)
    {
        if (data_type == "Password_Reset_Success")
        {
                  loginErrorAlert.color = Color.green;
                  loginErrorAlert.text = Callback_Info;
                  inPasswordResetFormMenu = false;
                  PasswordReset_VerificationToken_Form_GameObject.SetActive(false);
                  Register_Form_GameObject.SetActive(true);
                  Enable_Register_Menu_Interactability();
        }
        if (data_type == "Password_Reset_Error")
        {
                  loginErrorAlert.color = Color.red;
                  loginErrorAlert.text = Callback_Info;
                  PasswordReset_VerificationToken_inputField.interactable = true;
                  PasswordRest_UserPassword_inputField.interactable = true;
                  PasswordRest_WithToken_SubmissionButton_GameObject.GetComponent<Button>().interactable = true;
        }
    }
    /// <summary>
    /// Combines the login email field with the token and new password from the reset form. These
    /// controls are re-enabled only by a Password_Reset_Error reply.
    /// </summary>
    public void OnClick_SubmitPasswordResetVerificationToken()
    {
         if (!isOnlineAndConnected){return;}

         PasswordReset_VerificationToken_inputField.interactable = false;
         PasswordRest_UserPassword_inputField.interactable = false;
         PasswordRest_WithToken_SubmissionButton_GameObject.GetComponent<Button>().interactable = false;
         passwordResetTokenTemplate = new PasswordResetVerificationTokenTemplate();
         passwordResetTokenTemplate.userEmail = loginUserEmail_InputField.text;
         passwordResetTokenTemplate.token = PasswordReset_VerificationToken_inputField.text;
         passwordResetTokenTemplate.userPassword = PasswordRest_UserPassword_inputField.text;
         Dratelin_Net._Script.Emit(passwordResetTokenTemplate);
         loginErrorAlert.color = Color.white;
         loginErrorAlert.text = "verifying token";
    }
    /// <summary>
    /// Does nothing when the update manager is missing, and the alert keeps its last text.
    /// </summary>
    public void CheckForUpdates()
    {
       
        if(Launcher_Update_Manager._Script !=  null){ Launcher_Update_Manager._Script.Check_GameVersion(); }
    }
    /// <summary>
    /// Shows and enables the button together; no code in this class hides it again after this.
    /// </summary>
    public void Enable_Play_Button()
    {
        PlayButton_.SetActive(true);
        PlayButton_.GetComponent<Button>().interactable = true;
    }
    //If thus is pressed Launch GameWorld, this is last thing launcher app will do
    public void Play()
    {
        // Ui_eventSystem must be assigned; when it is null the method logs an error and returns
        // without loading anything.
        if(Ui_eventSystem != null)
        {
                Ui_eventSystem.gameObject.SetActive(false);
        }
        else{ Debug.LogError("ui SYSTEM event reference is not attached to LogincLIENT"); return; }
        
        //If you are not connected dont do anything
        if(!isOnlineAndConnected){return;}
        
        // The launcher UI is hidden before the scene load. This object survives the load through
        // DontDestroyOnLoad.
        LauncherUi.gameObject.SetActive(false);

        //Let The Game Begin.
        SceneManager.LoadScene("NeverRageGame");
    }
    /// <summary>
    /// Gives a two-click exit for the token and reset menus, and does nothing when neither flag is
    /// set. Example: in the verification menu with the count at 0, one click warns and sets it to
    /// 1; a second click resets it to 0, hides the token form and restores the register menu.
    /// </summary>
    public void OnClick_Return()
    {
        //If Your Not Connected 2 The Netowkr Then This Dont Do Anythign
        if (!isOnlineAndConnected){return;}

        if (inAccoutEmailVerificationMenu && amountOfTimeClicked_ReturnButton_ == 0)
        {
            loginErrorAlert.color = Color.red;
            loginErrorAlert.text = "[WAIT!] Leaving this menu will cancel your progress...If that's fine...Click return to exit.";
            // Set directly to 1, whereas the reset branch below uses += 1; both start from 0, so
            // both give 1.
            amountOfTimeClicked_ReturnButton_ = 1;
        }
        else if(inAccoutEmailVerificationMenu && amountOfTimeClicked_ReturnButton_ > 0)
        {
            amountOfTimeClicked_ReturnButton_ = 0;
            inPasswordResetFormMenu = false;
            inAccoutEmailVerificationMenu = false;
            loginErrorAlert.text = " "; 

        if (EmailVerificationToken_Form_GameObject.activeInHierarchy)
        {
              EmailVerificationToken_Form_GameObject.SetActive(false);
        }

         //If nothing is in the Menu then activity the Menu. Or IF the wrong menu is active close it, and restore these things
        if (!Register_Form_GameObject.activeInHierarchy)
        {
                  loginUserName_InputField.interactable = true;
                  loginUserEmail_InputField.interactable = true;                            
                  loginUserPassword_InputField.interactable = true;

                  Register_Form_GameObject.SetActive(true);
                  RegisterButton_.GetComponent<Button>().interactable = true;
                  RegisterButton_.gameObject.SetActive(true);
                  LoginButton_.GetComponent<Button>().interactable = true;
                  LoginButton_.gameObject.SetActive(true);

        }
       

        }

        //Click Return Once A Warning will appear, click once againt he UI will close out
         if (inPasswordResetFormMenu && amountOfTimeClicked_ReturnButton_ == 0)
        {
            loginErrorAlert.color = Color.red;
            loginErrorAlert.text = "[WAIT!] Leaving this menu will cancel your progress...If that's fine...Click return to exit.";
            // Only warns; nothing closes until a second click arrives with the count above 0.
            amountOfTimeClicked_ReturnButton_ += 1;
        }
         //If after the warning player clicks return again yeah we do this method
        else if (inPasswordResetFormMenu && amountOfTimeClicked_ReturnButton_ > 0)
        {
            amountOfTimeClicked_ReturnButton_ = 0;
            inPasswordResetFormMenu = false;
            inAccoutEmailVerificationMenu = false;
            loginErrorAlert.text = " "; 

        if (EmailVerificationToken_Form_GameObject.activeInHierarchy)
        {
              EmailVerificationToken_Form_GameObject.SetActive(false);
        }

        // The reset entry button is hidden on exit as well, and this branch does not re-activate
        // it.
        if (PasswordResetButton_.activeInHierarchy)
        {
             PasswordResetButton_.gameObject.SetActive(false);
        }
        if (PasswordReset_Form_GameObject.activeInHierarchy)
        {
                PasswordReset_Form_GameObject.gameObject.SetActive(false);
        }

        if (PasswordReset_VerificationToken_Form_GameObject.activeInHierarchy)
        {
                PasswordReset_VerificationToken_Form_GameObject.gameObject.SetActive(false);
        }

         //If nothing is in the Menu then activate it. Or IF the wrong menu is active close it, and restore these things
        if (!Register_Form_GameObject.activeInHierarchy)
        {
                // Brings back the register form with the register and login buttons usable, but
                // leaves the input fields' interactable state untouched.
                Register_Form_GameObject.SetActive(true);

        RegisterButton_.GetComponent<Button>().interactable = true;
        RegisterButton_.gameObject.SetActive(true);
        LoginButton_.GetComponent<Button>().interactable = true;
        LoginButton_.gameObject.SetActive(true);

        }  
            //Once again it need to do two things it must revert the menu and set its interactablitiy, so we can go through the same process again.
        }
    }
    /// <summary>
    /// Removes only the connection-event hook, and only when Subscribed is true.
    /// </summary>
    void OnApplicationQuit()
    {
        if (Subscribed) { Dratelin_Net._Script.OnDratelinNet_Connected -= Subscribe; }
    }
  
  }
 /// <summary>
 /// Request sent by OnClick_Send_PasswordReset_Request; the server reply path is
 /// "Password_Reset_Request_Success" under the registration event.
 /// </summary>
 public class AccountRecoveryTemplate
  {
      public string userEmail;
      public string event_name = "Password_Reset_Request";
  }
 /// <summary>
 /// Carries email, token and new password for the second reset step; its replies arrive as
 /// "Password_Reset" events.
 /// </summary>
 public class PasswordResetVerificationTokenTemplate
  {
      public string userEmail;
      public string token;
      public string userPassword;
      public string event_name = "Password_Reset_Verification_Token";
  }
/// <summary>
/// Reused instance held in loginRequestTemplate; replies arrive as "Login" events.
/// </summary>
[Serializable]
public class LoginRequestTemplate
{
     public string userName;
     public string userEmail;
     public string userPassword;
     public string event_name = "Login";
}

/// <summary>
/// Reused instance held in registeredUserAccountRequestTemplate; the only template here that also
/// sets a data_type.
/// </summary>
[Serializable]
public class RegisteredUserAccountRequestTemplate
{
     public string userName;
     public string userEmail;
     public string userPassword;

     public string event_name = "Register";
     public string data_type = "Registration_Data";
}
   //Example Of What Needs To Sent To Server for Account Verification
    public class Account_Registration_Verification_Token
    {
        /// <summary>
        /// Sent by OnClick_Send_Account_Registration_Verification_Token, which sets event_name
        /// again to the same value.
        /// </summary>
        public string token;
        public string event_name = "Account_Registration_Verification_Token";
    }

/// <summary>
/// Follows the same pattern as LoginClient's singleton: the first enabled instance is kept across
/// scene loads and later copies destroy their GameObject. The check reruns on every OnEnable.
/// </summary>
public class DontDestoryOnLoad : MonoBehaviour
{
   public static DontDestoryOnLoad DOL;
    public void OnEnable()
    {
        DontDestoryOnLoad_();
    }
    void DontDestoryOnLoad_()
   {
        if (DOL == null) { DOL = this; }
        else if (DOL != this)
        {
            Debug.Log("Dont own this PlayFabAuthenticator Script, and is not being destroyed");
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
   }
    
}

/// <summary>
/// Holds an id and an event name.
/// </summary>
[SerializeField]
public class UserCallbackTemplate
{
    public string _id;
    public string event_name;

}

//Replication and Network Data We Send To Others
[Serializable]
public class Axis_Input
{
   /// <summary>
   /// Pairs a rotation and a position as Vector3 values.
   /// </summary>
   public Vector3 rotation;
   public Vector3 position;
}

/// <summary>
/// Plain float pairs.
/// </summary>
[Serializable]
public class Vector2Template
{
    public float x, y;
}
/// <summary>
/// Plain float triples.
/// </summary>
[Serializable]
public class Vector3Template
{
    public float x, y, z;
}
/// <summary>
/// Holds a single float magnitude.
/// </summary>
[Serializable]
public class Position_Magnitude
{
    public float position_magnitude;
}
