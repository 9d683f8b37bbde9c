/*
 * Saves a user name and email in PlayerPrefs and loads them back into two pairs of login input
 * fields: this object's own fields and LoginClient's.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxvaVo
{
    public class Login_Cache : MonoBehaviour
    {
        /// <summary>
        /// Login Cache
        /// </summary>
        /// 
        public InputField playerNameInputField;
        public InputField playerEmailInputField;

        public void _Fetch_All_Cached_Login_Data()
        {
            // Logs only when both keys exist, but the fields below are filled either way.
            if(PlayerPrefs.HasKey("UserName") && PlayerPrefs.HasKey("Email"))
            {
                Debug.Log("Player Pref Saved ==> UserName: [" + PlayerPrefs.GetString("UserName") + "] UserEmail: [" + PlayerPrefs.GetString("Email") + "] ");
            }

            // The chained assignment sets LoginClient's field first and then copies the same value
            // into this object's field.
            playerEmailInputField.text = LoginClient._Script.loginUserEmail_InputField.text = PlayerPrefs.GetString("Email");
            playerNameInputField.text = LoginClient._Script.loginUserName_InputField.text = PlayerPrefs.GetString("UserName");
        }

        public void SaveUserName_SaveUserEmail(string userName, string userEmail)
        {
            PlayerPrefs.SetString("UserName", userName);
            PlayerPrefs.SetString("Email", userEmail);
        }

        public void DeleteAll_User_Pref_Data()
        {
            // Clears every PlayerPrefs key, not only the name and email.
            PlayerPrefs.DeleteAll();
        }
    }
}
