/*
 * Passes lambdas of AnonymousDelegate's bool(int) delegate type to CheckisAlive, which calls each
 * one with 9 and prints the event name joined to the result.
 */
using Prototype.Anonymous_Delegate_Function;
using UnityEngine;

namespace Prototype.Lambda
{
    public class Lambda : MonoBehaviour
    {
        void Start()
        {
            Statement_Lambda();
        }

        public void Statement_Lambda()
        {
            // 9 - 9 is 0, which is not above 0, so Start prints LogResultsFalse.
            CheckisAlive("LogResults",(int p) => {
                return (p - 9) > 0;
            });
        }

        public void Expression_Lambda()
        {
            // Runs only when called from elsewhere; it would print statementTrue, since 9 - 4 = 5.
            CheckisAlive("statement", (int p) => {
                return (p - 4) > 0;
            });
        }
       
        public void CheckisAlive(string  event_name,AnonymousDelegate.isAlive_After_Taking_5_Points_Damage_Anonymous p)
        {
            print($"{event_name}" + p(9));
        }
      
    }

 
}
