/*
 * Class controllers report casting, run the current action, and read abilities from keyboard
 * input.
 */
namespace IxvaVo {
    public interface iDungeonsAndDragonClass {
        bool IsCasting();
        void Run_Current_Action_Update();
        void Get_Current_Abilities_From_KeyBoard_InPut();
    }
}
