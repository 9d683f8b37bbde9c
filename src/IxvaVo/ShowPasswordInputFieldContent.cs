/*
 * Switches the password field to the Standard content type so typed characters show, and forces a
 * label update so the change appears at once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxvaVo
{
    public class ShowPasswordInputFieldContent : MonoBehaviour
    {
        /// <summary>
        /// Show Password
        /// </summary>
        
		/// <summary>
		/// passwordInputField
		/// </summary>
		public InputField passwordInputField;


		public void OnClick_showPassword()
		{
			// Nothing here switches the field back to hidden.
			passwordInputField.contentType = InputField.ContentType.Standard;
			passwordInputField.ForceLabelUpdate();
		}
	}
}
