using System;
using IxvaVo;

[Serializable]

public struct Character_Identity_Template_Class {

    public String NAME;

    // (personal endearment or rank title like sir, mister, lady, queen, wise one):
    public String TITLE;

    // proficiency order the rank points (pvp combat):
    public float RANK;

    //we are using DND Game class and progression rules
    public GameClassName CLASS;
    public String RACE; // human, elf, dwarf, orc, gnome ,etc

    public String AGE;

    // female, male, other, prefer not to say, male preferables, female preferable, both preferble
    public String GENDER; 

    // english, french, spain,
    public String LANGUAGE;

    // evil, good neutral (this goes to automation to update)
    public String ALIGNMENT;

    
}
