/*
 * Coroutine waiting one second then one frame; a null user only adds an extra frame first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public struct Ability_Jump 
{
     public IEnumerator Cast(IxvaVo.GlobalUser thisGlobalUser, string key)
    {
        if (thisGlobalUser == null) { yield return null; }
        yield return new WaitForSeconds(1);
        yield return null;
  
    }
}
