/*
 * Serializable Text references for the content title, chapter and page.
 */
using System;
using UnityEngine.UI;

[Serializable]
public struct NavBar {
    public Text Content_Title_Goes_Here;

    // Chapter_Name
    public Text Chapter;
    public Text Page;
}
