/*
 * Serializable holder for one TMP text element, used as a chat slot.
 */
using TMPro;
using UnityEngine;

[System.Serializable]
public class Message
{
    public TMP_Text textMeshPro_Text;
}
