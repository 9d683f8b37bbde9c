/// <summary>
/// Flat record of one AI-controlled creature: behaviour flags and a target, identity strings, hit
/// points and armor class, then each ability and sense score held twice, once as a number and once
/// as a string.
/// </summary>
public struct Ai_DataBase {
    public bool Patrol;
    public bool Attack;
    public bool Die;
    /// <summary>
    /// The target is stored as a string id, not as an object reference.
    /// </summary>
    public string TargetID;
    
    public string name;
    public string id;
    public string type;
    public string category;
    public string alignment;
    public string hitpointsattribute; // with the dice roll
    public float tier;

    /// <summary>
    /// Current hit points are separate from maximumhitpoint, and nothing in this struct keeps them
    /// within that maximum.
    /// </summary>
    public float HitPoints;
    
    public float maximumhitpoint;
    public float armorClass;

    public int strength;
    public string strengthString;//attribute applies
    public int dexterity;
    public string dexterityString;
    public int constitution ;

    public string constitutionString;
    public int wisdom;
    public string wisdomString;
    public int charisma;
    public string charismaString;
    public int perception;
    public string perceptionString;
    public int stealth;
    public string stealthString;
    public int darkvision;
    public string darkvisionString;
    public int passiveperception;
    public string passiveperceptionString;

    public string language;
    public int challengexp;
    public string challengexpString; //must die to produce this quanity of exp.....AI
    public bool Ai_Enter_PlayerView;
}
