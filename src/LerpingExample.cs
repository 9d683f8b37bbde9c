/*
 * Moves this object toward a target Transform along an animation curve, driven by two async loops
 * started from Start rather than by Update. One loop counts _TimeBeforeUpdate down and, at zero,
 * copies pendingTransform into targetedTranfrom. The other loop calls Lerp about every
 * millisecond. Both loops share targetedTranfrom and run only while RunAsynUpdates is true, so
 * that flag must be set in the inspector before Start.
 */
using System.Security.Cryptography;
using System.Threading.Tasks;
using UnityEngine;
using static UnityEngine.ParticleSystem;

public class LerpingExample : MonoBehaviour
{
    public AnimationCurve curve;

    [SerializeField] bool RunAsynUpdates;
    [SerializeField] float desireDuration = .0011f;

    public Transform targetedTranfrom;
    public Transform pendingTransform;
    [SerializeField] Vector3 startPosition;

    [SerializeField] float timeThatHavePassed;
    float percentageComplete;

    [SerializeField] AnimationCurve animationcurve;
    public int _TimeBeforeUpdate = 126;

    public float acceleration;


    void Start()
    {
        // Keys at 0, 0.5 and 1 form a straight line, so within 0..1 the curve returns its input;
        // any curve set in the inspector is replaced.
        curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(.5f, .5f), new Keyframe(1, 1))
        {
            preWrapMode = WrapMode.Once,
            postWrapMode = WrapMode.Once
        };

        startPosition = transform.position;

        // Neither task is awaited; because Start runs on Unity's main thread, their awaits resume
        // there, which keeps Lerp's transform access on that thread.
        DelayUpdate();
        Run_Aync_Update();
    }

    void OnDestroy()
    {
        RunAsynUpdates = false;
    }

    async Task DelayUpdate()
    {
        try
        {
            while (RunAsynUpdates)
            {
                if (_TimeBeforeUpdate > 0)
                {
                    _TimeBeforeUpdate -= 1;
                }
                else
                {
                    targetedTranfrom = pendingTransform;
                    _TimeBeforeUpdate = 126;
                }
                await Task.Delay(1);
            }
        } catch(System.Exception e)
        {
            Debug.Log(e.Message);
        }
    
    }

    async Task Run_Aync_Update()
    {
        try
        {
            while (RunAsynUpdates)
            {

                Lerp();
                await Task.Delay(1);
            }
        }catch(System.Exception e)
        {
            Debug.Log(e.Message);
            RunAsynUpdates = false;
        }
    

    }
    void Lerp()
    {
        if (targetedTranfrom == null)
        {
            return;
        }

        if (transform.position != targetedTranfrom.position)
        {
      
            timeThatHavePassed += Time.deltaTime;
            // Example: with desireDuration 0.0011, an elapsed time of 0.00055 gives 0.5 and places
            // the object halfway from startPosition.
            percentageComplete = timeThatHavePassed / desireDuration;

            float curveValue = curve.Evaluate(percentageComplete);
            transform.position = Vector3.Lerp(startPosition, targetedTranfrom.position, curveValue);
            print("Done Lerping" + transform.position);
        }
        else
        {
            // On arrival the timer resets and startPosition becomes the current spot, so the next
            // target is approached from here.
            timeThatHavePassed = 0;
            percentageComplete = 0;
            startPosition = transform.position;
            targetedTranfrom = null;

        }
     
    }
}
