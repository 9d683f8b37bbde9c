/*
 * Declares a bool(int) delegate type and a static anonymous method of it that tells whether a
 * value stays above 0 after losing 5; Start logs True for 50.
 */
using UnityEngine;


namespace Prototype.Anonymous_Delegate_Function
{
    public class AnonymousDelegate : MonoBehaviour
    {
        public delegate bool isAlive_After_Taking_5_Points_Damage_Anonymous(int hitPoint);


        public static isAlive_After_Taking_5_Points_Damage_Anonymous CheckHp = delegate (int hp)
        {
            return (hp - 5) > 0;
        };

        void Start()
        {

            print($"{CheckHp(50)}");
        }
    }

}
