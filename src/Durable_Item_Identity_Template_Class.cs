using IxvaVo;

public struct Durable_Item_Identity_Template_Class {

    // DratelinWallet
    // antiqueFish
    // valiantGuardRing
    // intelluctualOasis_In_MarbleBust
    public string NAME;

    // __0001
    public string ID;

    // personal persona_pocket large extragalactic
    // huge dwellinghouse space
    public string SIZE;


    // valiant gold gothic diamond platinum....
    public string COLOR;

    public Vector3Template position;
    public Vector3Template rotation;
}
