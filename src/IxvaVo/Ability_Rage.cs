/*
 * Runs a rage ability as a tick-counted timeline rather than by reading animation state. Cast
 * starts a cast for a Barbarian caster by zeroing the counter, resuming a paused animator and
 * setting isCasting. Each later Update call advances the counter by 10 and calls the preview
 * method for the window the counter is in, and those methods only log. Once the counter passes the
 * default length, Evaluate_Ability_Action_Execution_Preview_Result resets the animator layer, the
 * counter and isCasting, which ends the cast. Set_Default_Values must run first, since it supplies
 * the animator, the class name and the 1000 length the timeline is measured against.
 */
using UnityEngine;

namespace IxvaVo
{
    [System.Serializable]
    public struct Ability_Rage : iAbility_Action{

        public bool is_Action_Creator_Timeline_Checked;

        public bool is_Ability_Action_Triggered;

        public bool is_Ability_Action_Winding_Up;

        public bool is_Ability_Action_Executing;

        public bool is_Following_Through_Ability_Action_Execution;

        public bool is_Ability_Action_Execution_Winding_Down;

        public bool is_Evaluating_Ability_Result;

        public iAbility_Action_Name Name;
        public GameClassName caster_classname;
        public Animator caster_animator;
        [Tooltip("the state of the animation as it is being played/casted")]
        public int animation_castDuration;
        [Tooltip("The normal length of the animation-Normally 1f.")]
        public int animation_Default_Length;
        /// <summary>
        /// True from a successful Cast until the result is evaluated. Cast refuses to restart while
        /// it is set, and Barbarian_Class polls it to learn when the cast has ended.
        /// </summary>
        public bool isCasting;
        public float coolDownDuration;
        public bool isBlocked;
        public string DeviceUser_PublicID;

        public void Set_Default_Values(Animator Caster_Animator, GameClassName Caster_ClassName){
            Name = iAbility_Action_Name.Jump;
            Name = iAbility_Action_Name.Rage;
            caster_animator = Caster_Animator;
            caster_classname = Caster_ClassName;
            animation_Default_Length = 1000;
        }
        public iAbility_Action_Name Get_Name()
        {
            return Name;
        }

        // play/initiate casting animation
        public void Cast(){
            // A running cast blocks new casts, and the press only logs the time.
            if (isCasting) {
                Debug.Log("on cool down=>" + Time.time);
            } else {
                // Only a Barbarian caster starts the cast. For any other class the call leaves
                // every field as it was.
                if (caster_classname == GameClassName.Barbarian) {
                    if (animation_Default_Length > animation_castDuration) {
                        // An animator paused at speed 0 is resumed at normal speed before the cast
                        // starts. A nonzero speed is left alone.
                        if (caster_animator.speed == 0) {

                            // Resume Let Play Animation
                            caster_animator.speed = 1;    
                        } 

                        animation_castDuration = 0;
                        // we set this to true so that cast can be temp blocked
                        isCasting = true;
                    }                           
                }
            }
        }

        // checks the status of the current animation on how the cast is progressing and applies preview to the external effects, whether or not this process can be visualized/called vison manager script 
        public void Update()
        {
            if (isCasting == true) {
                
                if (animation_castDuration < animation_Default_Length) {
                    // Observe CheckPoints
                       
                    Check_Action_Creator_Timeline_();

                    // Windows by counter value: 200 to 290 trigger, 300 to 590 wind up, 600 to 790
                    // execute, 800 to 890 follow through, 910 to 990 wind down. For example, the
                    // 31st Update of a cast sees 300 and logs wind up.
                    if (animation_castDuration >= 200 && animation_castDuration < 300) {
                        Trigger_Ability_Action_Preview();
                    }

                    if (animation_castDuration >= 300 && animation_castDuration < 600) {
                        Wind_Up_Ability_Action_Preview();
                    }

                    if (animation_castDuration >= 600 && animation_castDuration < 800) {
                        Execute_Ability_Action_Preview();
                    }

                    if (animation_castDuration >= 800 && animation_castDuration < 900) {
                        Follow_Through_Ability_Action_Execution_Preview();
                    }
                    
                    if (animation_castDuration > 900 && animation_castDuration < 1000) {
                        Wind_Down_Ability_Action_Execution_Preview();
                    }
                    
                    
                }

                // Trace: after 100 calls the counter is 1000, which neither block handles. It then
                // becomes 1010, and the 102nd call evaluates the result.
                if (animation_castDuration > animation_Default_Length) {
                    Evaluate_Ability_Action_Execution_Preview_Result();
                }
                // The increment runs after the checks, including on the call that evaluates, so a
                // finished cast leaves the counter at 10. Cast resets it to 0 before the next
                // cast.
                animation_castDuration += 10;
            }
        }






        // create the bases for creating a new ability for the future
        // should preview what aspects of the ability will be executed and how long and how that will affect the gameplay from that position
        public void Check_Action_Creator_Timeline_()
        {  
            // Logs only during the first 20 Update calls of a cast, while the counter is 0 to 190.
            if (animation_castDuration < 200) {
                Debug.Log($"T{string.Format("Rage Casting  {0} started castDuration {1}", animation_castDuration, animation_Default_Length)}");
            }
            
        }

        public void Trigger_Ability_Action_Preview()
        {
            Debug.Log($"T{string.Format("Rage Casting Trigger anim {0} started castDuration {1}", animation_castDuration, animation_Default_Length)}");
        }

        public void Wind_Up_Ability_Action_Preview()
        {
            Debug.Log($"T{string.Format("Rage Casting is in Wind_Up anim {0}  castDuration {1}", animation_castDuration, animation_Default_Length)}");

        }

        public void Execute_Ability_Action_Preview()
        {
            Debug.Log($"T{string.Format("Rage Casting is in Execution anim {0}  castDuration {1}", animation_castDuration, animation_Default_Length)}");
        }

        public void Follow_Through_Ability_Action_Execution_Preview()
        {
            Debug.Log($"T{string.Format("Rage Casting is in Follow Through anim {0}  castDuration {1}", animation_castDuration, animation_Default_Length)}");
        }

        public void Wind_Down_Ability_Action_Execution_Preview()
        {
            Debug.Log($"T{string.Format("Rage Casting is in Wind_Down anim {0}  castDuration {1}", animation_castDuration, animation_Default_Length)}");
        }

        public void Evaluate_Ability_Action_Execution_Preview_Result()
        {
            // Animator.Play restarts the state named "New State" on layer index 9 at normalized
            // time 0, so the caster's animator needs that layer and state.
            caster_animator.Play("New State", 9, 0);

            // Clearing isCasting here is the signal Barbarian_Class.Run_Current_Action_Update uses
            // to drop its current action.
            animation_castDuration = 0;
            isCasting = false;
            Debug.Log($"T{string.Format("Rage Completed {0} castDuration {1} Result is being calculated", animation_castDuration, animation_Default_Length)}");
        }
    }

}
