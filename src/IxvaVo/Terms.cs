using UnityEngine;
using UnityEngine.UI;

namespace IxvaVo
{
    public class Terms : MonoBehaviour
    {
        //Ui
        public Text UserTerms;

        private string WizardUrl = "https://media.wizards.com/2016/downloads/DND/SRD-OGL_V5.1.pdf";
        private string GameVersion;

        // Start is called before the first frame update
        void Start()
        {
            // The text is built once in Start, so later changes to GameVersion or the license link
            // field do not update it.
            UserTerms.text = ("Launcher Version: " + GameVersion + "  " + "| NeverRage, © caltaRia Live Tv, All rights to reserved |" +
              " All Dungeon & Dragon 4th Edition contents used are ™ © by Wizards of the Coast's Open Game License, " +
              "in the USA and other countries. Used with permission.| Legal Terms: " + WizardUrl + 
              " | Dungeons & Dragons 4th Edition Game System License. ");

        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
