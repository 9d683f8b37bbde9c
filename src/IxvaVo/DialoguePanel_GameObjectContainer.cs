/*
 * Holds a static reference to the one active instance and switches the first dialogue panel on and
 * off for other code.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxvaVo
{
    public class DialoguePanel_GameObjectContainer : MonoBehaviour
    {
        public static DialoguePanel_GameObjectContainer _Script;
        public GameObject DialoguePanel_1;
        public Text DialoguePanel_1_SpaceBarText;


        /// <summary>
        /// The first instance to be enabled becomes _Script. Any later instance removes only this
        /// component, not its GameObject, so _Script always points at the first one.
        /// </summary>
        private void OnEnable()
        {
            if (_Script == null) { _Script = this; }
            else if (_Script != this)
            {
                Destroy(this);
            }
        }

        void Start()
        {

        }

        public void Disable_DialoguePanel_1() { DialoguePanel_1.SetActive(false); }
        public void Enable_DialoguePanel_1() { DialoguePanel_1.SetActive(true); }



    }
}
