/*
 * Serializable line of displayed text with its color, font, typing delay and typed-out flag.
 */
using System;
using UnityEngine;

namespace IxvaVo.GameContent {
    [Serializable]
    public struct TextLine {
        public bool isTypedOut;
        public int typingDelayBeforeNextCharacter; 
        public string text;
        public Color color;
        public Font font;
    }
}
