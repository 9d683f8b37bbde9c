/*
 * Chat and log box that reuses a fixed pool of TMP text entries instead of creating new ones. Each
 * frame, Update posts the input field's text when Return is pressed and the field is not empty,
 * and it takes at most one queued log string. Chat writes into _Messages and logs into _Logs, each
 * at its own wrapping index. They then reparent that entry under the matching viewport content, so
 * it shows there.
 */
using System.Collections;
using System.Collections.Generic;
using MelvoLor.Utility;
using IxvaVo;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class Chat_Box_Menu_Ui_Panel : MonoBehaviour
{
    
    /// <summary>
    /// Number of slots used before an index wraps back to 0. It is set to 11 in Start.
    /// </summary>
    private int maxMessageHistory;

    /// <summary>
    /// Slots 0 to maxMessageHistory - 1 are written, so this array needs at least 11 entries, or
    /// indexing throws.
    /// </summary>
    public Message[] _Messages;
    /// <summary>
    /// Next chat slot, from 0 to maxMessageHistory. Reaching the maximum triggers a wrap on the
    /// next post.
    /// </summary>
    private int total_reused_MessagesPosted;
    public Transform _Message_ViewPort;
    public Transform _Message_ViewPort_Content;
    public TMP_InputField tMP_InputField;

    /// <summary>
    /// May be null, and Update then skips it. One entry is taken per frame, so a burst of 30 logs
    /// takes 30 frames to appear.
    /// </summary>
    public Queue<string> incomingLogs;
    public Message[] _Logs;
    /// <summary>
    /// Next log slot, used as an index into _Logs.
    /// </summary>
    private int total_reused_LogsPosted;
    public Transform _Logs_ViewPort;
    public Transform _Logs_ViewPort_Content;

    // Start is called before the first frame update
    void Start()
    {

        maxMessageHistory = 11;
        total_reused_MessagesPosted = 0;
        total_reused_LogsPosted = 0;
    }

    // Update is called once per frame
    void Update()
    {
 
        //Return Key
        if (Input.GetKeyDown(KeyCode.Return) && tMP_InputField.text != string.Empty)
        {
            SendMessageToChat(tMP_InputField.text);
        }

        //Gettting Logs
        if (incomingLogs != null && incomingLogs.Count > 0)
        {
            Log_Debugger(incomingLogs.Dequeue());
        }
        
       

    }


    /// <summary>
    /// The first branch covers both the first post and the wrap. If the counter is 10, slot 10 is
    /// written and the counter becomes 11. The next call resets it to 0, so the 12th message
    /// overwrites slot 0, the oldest. Moving the text out to the viewport and back into the content
    /// changes its parent, which makes it the content's last child, so the newest entry always ends
    /// up last.
    /// </summary>
    private void SendMessageToChat(string input_text)
    {
  
        //Create Message History
        if (total_reused_MessagesPosted == 0 || total_reused_MessagesPosted == maxMessageHistory)
        {
            total_reused_MessagesPosted = 0;
            _Messages[total_reused_MessagesPosted].textMeshPro_Text.text = input_text;
            if (_Messages[total_reused_MessagesPosted].textMeshPro_Text.transform.parent != _Message_ViewPort)
            {
                _Messages[total_reused_MessagesPosted].textMeshPro_Text.transform.SetParent(_Message_ViewPort);
            }
            _Messages[total_reused_MessagesPosted].textMeshPro_Text.transform.SetParent(_Message_ViewPort_Content);

            total_reused_MessagesPosted++;
        }
        else if (total_reused_MessagesPosted > 0 && total_reused_MessagesPosted < maxMessageHistory)
        {
            _Messages[total_reused_MessagesPosted].textMeshPro_Text.text = input_text;
            if (_Messages[total_reused_MessagesPosted].textMeshPro_Text.transform.parent != _Message_ViewPort)
            {
                _Messages[total_reused_MessagesPosted].textMeshPro_Text.transform.SetParent(_Message_ViewPort);
            }
            _Messages[total_reused_MessagesPosted].textMeshPro_Text.transform.SetParent(_Message_ViewPort_Content);

            total_reused_MessagesPosted++;
        }
    }


    /// <summary>
    /// Same slot rotation as SendMessageToChat, but with its own counter, the _Logs pool and the log
    /// viewport and content as parents.
    /// </summary>
    private void Log_Debugger(string input_text)
    {

        //Create Message History
        if (total_reused_LogsPosted == 0 || total_reused_LogsPosted == maxMessageHistory)
        {
            total_reused_LogsPosted = 0;
            _Logs[total_reused_LogsPosted].textMeshPro_Text.text = input_text;
            if (_Logs[total_reused_LogsPosted].textMeshPro_Text.transform.parent != _Logs_ViewPort)
            {
                _Logs[total_reused_LogsPosted].textMeshPro_Text.transform.SetParent(_Logs_ViewPort);
            }
            _Logs[total_reused_LogsPosted].textMeshPro_Text.transform.SetParent(_Logs_ViewPort_Content);

            total_reused_LogsPosted++;
        }
        else if (total_reused_LogsPosted > 0 && total_reused_LogsPosted < maxMessageHistory)
        {
            _Logs[total_reused_LogsPosted].textMeshPro_Text.text = input_text;
            if (_Logs[total_reused_LogsPosted].textMeshPro_Text.transform.parent != _Logs_ViewPort)
            {
                _Logs[total_reused_LogsPosted].textMeshPro_Text.transform.SetParent(_Logs_ViewPort);
            }
            _Logs[total_reused_LogsPosted].textMeshPro_Text.transform.SetParent(_Logs_ViewPort_Content);

            total_reused_LogsPosted++;
        }
    }

}
