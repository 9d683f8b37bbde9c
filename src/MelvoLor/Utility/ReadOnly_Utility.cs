using UnityEngine;
namespace MelvoLor.Utility
{
public class ReadOnly_Utility : PropertyAttribute
{
    //Nothing goes here. This is just to make a custom attribute
}
}
