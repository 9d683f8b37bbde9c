using UnityEngine;

public class Ability_Reckless_Attack : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
