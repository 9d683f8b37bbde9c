/*
 * Runs two timed count-up tasks from an inspector context menu. Start replaces both serialized
 * objects with new ones. Right-clicking the bool field runs Exectue_Async_UpdateTop, which awaits
 * object one's five-second count before starting object two's, so the two never overlap, and it
 * logs each final count. An object runs only while its WhileLoop_EndTime is zero or less, and a
 * finished run leaves that time positive, so a second right-click skips it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using System;

namespace Prototype.Async_Await
{
    public class AsyncAwait : MonoBehaviour
    {
        public List<Task> async_taskList = new List<Task>();

        public Async_Prototype_Object Async_ObjectOne;
        public Async_Prototype_Object Async_ObjectTwo;


        [HeaderAttribute("Right click this!")]
        [SerializeField]
        [ContextMenuItem("Execute Async Update For An Object", "Exectue_Async_UpdateTop")]
        [Tooltip("Right click to execute!")]
        bool RightClickToExecute;

        void Start()
        {
            Async_ObjectOne = new Async_Prototype_Object();
            Async_ObjectTwo = new Async_Prototype_Object();
        }

        async Task Exectue_Async_UpdateTop()
        {
            // Any exception escaping this block is caught and discarded, ending the method without
            // a log.
            try
            {
                if(Async_ObjectOne != null) { if (Async_ObjectOne.WhileLoop_EndTime <= 0)
                {
                        Async_ObjectOne.id = 1;
                        Debug.Log($"{await Async_ObjectOne.setInterval_CountUp(5)}");
                        
                }


                }

                if (Async_ObjectTwo != null) { if (Async_ObjectTwo.WhileLoop_EndTime <= 0)
                {
                        Async_ObjectTwo.id = 2;
                        var asyncTask = Async_ObjectTwo.setInterval_CountUp(5);
                        async_taskList.Add(asyncTask);

                        // WhenAll waits for every task kept in async_taskList, so Result is read
                        // after completion and does not block.
                        await Task.WhenAll(async_taskList);
                        Debug.Log($"{asyncTask.Result}");
              

                }
                }

            }
            catch
            {

            }
         
            return;
        }


    }

    [Serializable]
    public class Async_Prototype_Object
    {
        public int id;
        public float WhileLoop_EndTime;
        [SerializeField] int intervalCountUpTime;

        [SerializeField] bool whileLoopEnabled;

        /// <summary>
        /// Each pass adds one to intervalCountUpTime and waits 100 ms for id 1 or 400 ms otherwise,
        /// until Time.time reaches the end time. Over 5 seconds that is roughly 50 counts for id 1
        /// and about 13 for id 2. The counter is never reset, so a later call continues from the
        /// previous total.
        /// </summary>
        public async Task<int> setInterval_CountUp(float duration)
        {
            try
            {

        
           WhileLoop_EndTime = Time.time + duration;
           while (Time.time < WhileLoop_EndTime)
                {
                    intervalCountUpTime +=  1;
                    
                    if (id == 1)
                    {
                        await Task.Delay(100);

                    }else
                    {
                        await Task.Delay(400);
                    }
                }
          

            return intervalCountUpTime;
            }
            catch(System.Exception e)
            {
                Debug.Log(e.Message);
            }
            // Reached after a logged exception; it returns the count reached so far.
            return intervalCountUpTime;
        }
    }
    
}
