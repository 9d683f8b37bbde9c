/*
 * Names the ability actions and defines the contract each action implements: report its name, take
 * the caster's Animator and class, cast, update, and step a preview through trigger, wind-up,
 * execute, follow-through, wind-down and result evaluation.
 */
using UnityEngine;

namespace IxvaVo {
    /// <summary>
    /// Jump is 0 and is therefore the default name.
    /// </summary>
    public enum iAbility_Action_Name {
        Jump,
        Crouch,
        AimUp,
        AimDown,
        Grab,
        Bite,
        Slide,
        Dash,
        Rage
    }
    
    public interface iAbility_Action {

        iAbility_Action_Name Get_Name();
        
        void Set_Default_Values(Animator Caster_Animator, GameClassName Caster_ClassName);
        void Cast();
        void Update();
        void Check_Action_Creator_Timeline_();
        void Trigger_Ability_Action_Preview(); // trigger pose plays
        void Wind_Up_Ability_Action_Preview();
        void Execute_Ability_Action_Preview();
        void Follow_Through_Ability_Action_Execution_Preview();
        void Wind_Down_Ability_Action_Execution_Preview();
        void Evaluate_Ability_Action_Execution_Preview_Result(); // !!! Send Result over to Ai or Server for double checking when needed
    }
}
