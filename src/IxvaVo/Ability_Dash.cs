/*
 * Implements the ability-action interface as a serializable struct for a dash. Set_Default_Values
 * records the caster's animator and class name and sets the ability name that Get_Name returns,
 * which is how callers tell actions apart. Cast, Update and the timeline and preview methods have
 * empty bodies, so calling them changes nothing. Dash force and duration are private serialized
 * fields edited in the inspector.
 */
using UnityEngine;

namespace IxvaVo
{
    [System.Serializable]
    public struct Ability_Dash : iAbility_Action {
        public iAbility_Action_Name Name;
        public GameClassName caster_classname;
        public Animator caster_animator;

        [SerializeField] private float dashForce;
        [SerializeField] private float dashDuration;
        private Animator animator;
        public void Set_Default_Values(Animator Caster_Animator, GameClassName Caster_ClassName)
        {
            Name = iAbility_Action_Name.Jump;
            Name = iAbility_Action_Name.Dash;
            caster_animator = Caster_Animator;
            caster_classname = Caster_ClassName;
        }
        public iAbility_Action_Name Get_Name()
        {
            return Name;
        }

        public void Cast()
        {
           
        }

        public void Update()
        {
           
        }

        public void Check_Action_Creator_Timeline_()
        {
        }

        public void Trigger_Ability_Action_Preview()
        {
        }

        public void Wind_Up_Ability_Action_Preview()
        {
        }

        public void Execute_Ability_Action_Preview()
        {
        }

        public void Follow_Through_Ability_Action_Execution_Preview()
        {
        }

        public void Wind_Down_Ability_Action_Execution_Preview()
        {
        }

        public void Evaluate_Ability_Action_Execution_Preview_Result()
        {
        }
    }
}
