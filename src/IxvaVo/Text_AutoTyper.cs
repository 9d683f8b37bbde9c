/*
 * Types a string into a Text one character at a time as a coroutine, with a delay between
 * characters. Only one typing run happens at a time, and the instance is reached through a static
 * reference. While typing, the dialogue text is rewritten to turn short colour tags into rich-text
 * colour tags, and characters near a tag are typed faster. stop_Typing ends the run early.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace IxvaVo
{
    //This calls Methods that creats a Typing effect on dialogue boxes ... this doesn't process key press manually (i.e 'enter')
    public class Text_AutoTyper : MonoBehaviour
    {
        int index;
        public Text textBox;
        public string sentences;
        public float typingSpeed;
        public static Text_AutoTyper _Script;
        public bool isTyping = false;
        /// <summary>
        /// Counts fast characters after a tag character. 0 means normal speed. 1 and 2 mean the
        /// short delay is still in use.
        /// </summary>
        public int colorSpeed;
        //=======================================================================================
        private void OnEnable()
        {
            // The first enabled instance becomes _Script. Later instances remove only their own
            // component.
            if (_Script == null) { _Script = this; }
            else if (_Script != this)
            {
                Destroy(this);
            }
        }

        /// <summary>
        /// Ignores new requests while a run is under way. typingDelayBeforeNextCharacter is the
        /// wait in seconds after each ordinary character.
        /// </summary>
        public void TypeOutLetters(Text textbox, string sentencesValue, float typingDelayBeforeNextCharacter)
        {
            if (isTyping == true) { return; }
            isTyping = true;
            textBox = textbox;
            sentences = sentencesValue;
            typingSpeed = typingDelayBeforeNextCharacter;
            // Started by name so that stop_Typing can stop it with StopCoroutine("Type"). Stopping
            // by string only works for coroutines started with a string.
            StartCoroutine("Type");
        }


        IEnumerator Type()
        {
            foreach (char letter in sentences.ToCharArray())
            {
                // Works on UiManager's dialogueText, not textBox. The tag swap only takes effect
                // on text that is being typed when the two refer to the same Text.
                textBox.text += letter;
                UiManager._Script._Dialogue_Ui_Panel_Struct.dialogueText.text = UiManager._Script._Dialogue_Ui_Panel_Struct.dialogueText.text.Replace("<cr>", "<color=red>");
                UiManager._Script._Dialogue_Ui_Panel_Struct.dialogueText.text = UiManager._Script._Dialogue_Ui_Panel_Struct.dialogueText.text.Replace("</c>", "</color>");

                // Trace for "<cr>": '<' moves colorSpeed 0 to 1 and then to 2, with a short wait.
                // 'c' moves it 2 to 3, with a short wait. 'r' finds 3, resets it to 0 and waits
                // the normal delay. '>' starts the count again.
                if (letter.ToString() == "<" || letter.ToString() == "/"|| letter.ToString() == ">")
                {
                    if (colorSpeed == 0) { colorSpeed++; }
                }
                if (colorSpeed > 0 && colorSpeed < 3) { colorSpeed++; yield return new WaitForSeconds(0.01f); }
                else { colorSpeed = 0; yield return new WaitForSeconds(typingSpeed); }
                if (textBox.text == sentences) { yield return null; }
            }
            isTyping = false;
            yield return null;
        }

        /// <summary>
        /// Resets isTyping so that TypeOutLetters can start a new run.
        /// </summary>
        public void stop_Typing() { StopCoroutine("Type"); isTyping = false; }
        /// <summary>
        /// Adds 0.7 seconds to the delay after each character. A run already under way uses the new
        /// value from its next character on.
        /// </summary>
        public void increase_TypingSpeed() { typingSpeed = typingSpeed + 0.7f; }
    }
}
