/*
 * Caches the spawn manager's object database from the GameWorld singleton when _Start is called;
 * the cached reference stays null until then.
 */
using IxvaVo;
using UnityEngine;

public class Npc_Spawner_Handler : MonoBehaviour
{
    GameWorldObjectsDataBase gameWorldObjectsDataBase;

    public void _Start()
    {
        gameWorldObjectsDataBase = GameWorld._Script.spawnManager.GameObjectsDataBaseTemplate;       
    }

    void Spawn(string event_name)
    {
        switch (event_name == "spawnAi")
        {
            case true:
                break;
        }
    }
}
