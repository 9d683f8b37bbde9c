using System;
using IxvaVo;

public struct Cosmetic_Equipment_Constructor_Class {

    public string NAME;

    // __0001
    public string ID;

    //faceMask face deso hockey_mask bdsm_mask
    //necklace luckyCharm earings
    public string TYPE;

    // striped polkadot red purpleElegant 
    public string COLOR;

    // socialMedia purchase achievement eBay awarded
    public String TIME_ACQUIRED;

    // Past Text Timestamp 
    public String AGE;

    
}
