/*
 * On Start, builds a folder path and a zip file path under the process's current working
 * directory, and logs the message of any exception raised while doing so.
 */
using System.IO;
using UnityEngine;

public class testZip : MonoBehaviour
{
    string Foldername;
    string rootPath;
    string outPutFolder;

    void Start()
    {
        try
        {
            rootPath = Directory.GetCurrentDirectory();
            Foldername = Path.Combine(rootPath, "Asset");
            outPutFolder = Path.Combine(rootPath, "Assets.zip");

        }catch(System.Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }
}
