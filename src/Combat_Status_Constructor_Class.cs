using System;

[Serializable]
public struct Combat_Status_Constructor_Class {
    
    // user set automation to flag pvp of his blue team or has attacked any red but not enough to be in a party team (group of size 5)
    public bool is_flagged_for_pvp;
    
    // user set automation
    public bool is_InCombat;  

    // automation
    public bool is_blocking; 
    // auto
    public bool is_atttacking;  
    // auto 
    public bool is_usecounter;  

    //would render the user immune to dmage
    public bool is_stuned;  
    // divination light divine prologues
    public bool is_dazed; 
    
}
