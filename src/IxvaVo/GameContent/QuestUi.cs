/*
 * Serializable UI references for one quest page: title Text fields for story, summary and lore,
 * and input-field arrays for story and summary sentences.
 */
using System;
using UnityEngine.UI;

namespace IxvaVo.GameContent {
    [Serializable]
    public struct QuestUi {
        public Text Quest_Story_Content_Section_Title_Text;
        public InputField[] Quest_Story_Sentences_InputField;
        public Text Quest_Summary_Content_Section_Title_Text;
        public InputField[] Quest_Summary_Sentences_InputField;
        public Text Quest_Lore_Content_Section_Title_Text;
    }

}
