using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace IxvaVo {
    [Serializable]
    public struct Hud_Section_A_Character_Status_Hud {
        // contains character name image background
        public RectTransform Potrait_Parent_Background;
        public Image Protrait_Inner_Frame_Middle_Background;
        public Image Protrait_Inner_Frame_Inner_Background;
        
    // character status section has portrait, constitution and mana bars , character name, level , 
    // class dependent method that associates strength,dexteriy,ect the proper value in negative    positive
    // points which in turn delegates proper methods in the body script
    // for dealing with damage and spell casting

        /////////////////////////////////////////////////////////////
        // end of Potrait Section
        // start of Character_Name_TextSection

        // has a class background and a class background middle and inner frame background
        public Image Character_Name_Text_Parent_Background;
        public TMP_Text Character_Name_Text;

        /////////////////////////////////////////////////////////////
        // end of Character name text section
        // start of Character_Cnstitution section

        // has a class symbol and a class background middle and inner frame background
        public Image Character_Class_Text_Parent_Background;
        public Image Character_Class_Text_Middle_Background;
        public Image Character_Class_Text_Inner_Background;
        public Text Character_Class_Text;


        /////////////////////////////////////////////////////////////
        // end of Character class Text text section
        // start of characters constitution section

        //** Charcater Constitution**
        public Image Character_Constitution_Text_Parent_Background;
        public RectTransform Character_Constitution_FillArea;
        public RectTransform Character_Constitution_Fill;
        public TMP_Text Character_Constitution_FillArea_Text;


        /////////////////////////////////////////////////////////////
        // end of characters constitution section
        // start of characters Mana section


        public Image Character_Mana_Text_Parent_Background;
        public RectTransform Character_Mana_FillArea;
        public RectTransform Character_Mana_Fill;
        public TMP_Text Character_Mana_FillArea_Text;
        /////////////////////////////////////////////////////////////
        // // end of characters Mana section

        public Image Character_Level_Text_Parent_Background;

        // this is the card image of the character i.e the red and gold trim card
        public Image Character_Level_Text_Middle_Background;
        
        // this is the rank of the character painted on the image behind which is white
        public Image Character_Level_Text_Inner_Background;
        public Text Character_Level_Text;

        /////////////////////////////////////////////////////////////
        // end of characters Level section

        public Image Character_LeaderBoard_Title_Text_Parent_Background;

        // this is the card image of the character i.e the red and gold trim card
        public Image Character_LeaderBoard_Title_Text_Middle_Background;
        
        // leadboard description background  i.e its white
        public Image Character_LeaderBoard_Title_Text_Inner_Background;
        public Text Character_LeaderBoard_Title_Text;

        /////////////////////////////////////////////////////////////
        // end of leadboard title

        public Image Character_LeaderBoard_Dungeons_and_Dragons_Rank_Title_Text_Parent_Background;

        // this is the card image of the character i.e the red and gold trim card
        public Image Character_LeaderBoard_Dungeons_and_Dragons_Rank_Title_Text_Middle_Background;
        
        // the rank leaderboard label title is rendered on this background
        public Image Character_LeaderBoard_Dungeons_and_Dragons_Rank_Title_Text_Inner_Background;
        // the rank leaderboard label title is rendered
        public Text Character_LeaderBoard_Dungeons_and_Dragons_Rank_Title_Text;

        /////////////////////////////////////////////////////////////
        // end of leadboard title

        public Image Character_Leaderboard_PvP_Combat_Rank_Title_Text_Parent_Background;

        // this is the card image of the character i.e the red and gold trim card
        public Image Character_Leaderboard_PvP_Combat_Rank_Title_Text_Middle_Background;
        
        // the rank leaderboard label title is rendered on this background
        public Image Character_Leaderboard_PvP_Combat_Rank_Title_Text_Inner_Background;
        // the rank leaderboard label title is rendered
        public Text Character_Leaderboard_PvP_Combat_Rank_Title_Text;

        /////////////////////////////////////////////////////////////
        // end of leadboard title

        public Image Character_LeaderBoard_Trade_Rank_Title_Text_Parent_Background;

        // this is the card image of the character i.e the red and gold trim card
        public Image Character_LeaderBoard_Trade_Rank_Title_Text_Middle_Background;
        
        // leadboard description background  i.e its white
        public Image Character_LeaderBoard_Trade_Rank_Title_Inner_Parent_Background;
        public Text Character_LeaderBoard_Trade_Rank_Title_Text;

        /////////////////////////////////////////////////////////////
        // end of leadboard title

        public Image Minimap;
    } 
}
