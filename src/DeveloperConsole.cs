/*
 * Runs a console that persists across scenes. Start queues one command, and on each frame Return
 * is held, that command runs on the input field's text, which is then cleared. The command finds
 * the device user's GlobalUser, rounds its position to three decimals, and logs either its
 * magnitude or a dot product, depending on the typed text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;
using IxvaVo;
using UnityEngine.UI;


public class DeveloperConsole : MonoBehaviour
{
    public static DeveloperConsole _Script;
    private void Developer_Console_SingleTon()
    {
        // The first instance claims the static slot; any later one destroys its game object and
        // returns before DontDestroyOnLoad.
        if (_Script == null) { _Script = this; } 
        else if (_Script != this) { UnityEngine.Debug.Log("Destroying LoginClient, theres one in the scene"); Destroy(this.gameObject); return; }
        
        DontDestroyOnLoad(this.gameObject);
    }
    private void Awake()
    {
        Developer_Console_SingleTon();
    }
    public bool DisableSelf;
    private void OnEnable()
    {
        if (DisableSelf == true) { gameObject.SetActive(false); }
    }


    public static DeveloperConsoleCommand getMagnitude;
    public Queue<DeveloperConsoleCommand> commandList;
    public event Action<string> Execute_Action;
    public TMP_InputField inputField;
       
    void Start()
    {
        getMagnitude = new DeveloperConsoleCommand();
        commandList = new Queue<DeveloperConsoleCommand>();
        this.commandList.Enqueue(getMagnitude);
    }
   
    void Update()
    {
        // GetKey is true on every frame the key is held, and Peek leaves the command queued, so it
        // can run repeatedly.
        if(Input.GetKey(KeyCode.Return) && commandList.Count>0)
        {
            commandList.Peek().Execute(inputField.text);
            inputField.text = "";
        }
    }

}
public struct DeveloperConsoleCommand 
{
   public void Execute(string ID)
    { 
        // The lookup runs before the switch, so every submitted text, even an unmatched one, needs
        // the device user's dictionary entry.
        GlobalUser thisGlobalUser = GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[GameWorld._Script.DeviceUser_PublicID].thisGlobalUser;
        Vector3 axis_Z = new Vector3(22.077f, 106.95f, 164.377f);
        // Each axis is rounded to three decimals; for example, 1.23456 × 1000 = 1234.56, which
        // rounds to 1235, giving 1.235.
        Vector3 UnitPos = new Vector3(Mathf.Round(thisGlobalUser.transform.position.x * 1000) / 1000, Mathf.Round(thisGlobalUser.transform.position.y * 1000) / 1000, Mathf.Round(thisGlobalUser.transform.position.z * 1000) / 1000);
        Vector3 UnitPosNoX = new Vector3(00.000f, Mathf.Round(thisGlobalUser.transform.position.y * 1000) / 1000, Mathf.Round(thisGlobalUser.transform.position.z * 1000) / 1000);
        Vector3 UnitPosNoZ = new Vector3(Mathf.Round(thisGlobalUser.transform.position.x * 1000) / 1000, Mathf.Round(thisGlobalUser.transform.position.y * 1000) / 1000, 00.000f);
        Vector3 UnitPosNoY = new Vector3(Mathf.Round(thisGlobalUser.transform.position.x * 1000) / 1000, 00.000f, Mathf.Round(thisGlobalUser.transform.position.z * 1000) / 1000);
        Vector3 UnitVector = axis_Z - UnitPos;

        switch (ID)
        {
            case "getMag":
                { UnityEngine.Debug.Log(UnitPos.magnitude); break; }
            case "getDot":
                { UnityEngine.Debug.Log(Vector3.Dot(UnitPosNoX, UnitVector)); break;}
            default:
                break;
        }
    }

}
