/*
 * Chest interaction: F opens the chest's lid animation, E then hides the chest's missile item and
 * raises OnItemCollected once, and leaving the trigger closes the lid again.
 */
using EpicToonFX;
using System;
using UnityEngine;

namespace IxvaVo
{
    public class LootChestAnimationTrigger : MonoBehaviour
    {
        public static LootChestAnimationTrigger _Script;
        public GameObject chestObject;
        public Animator m_Animator;
        bool opened;
        bool inRange;
        public event Action OnItemCollected;
        bool Empty;


        /// <summary>
        /// Keeps a static reference to the first enabled chest; the Animator comes from
        /// chestObject, so chestObject must be assigned before enabling.
        /// </summary>
        private void OnEnable()
        {
            if (_Script == null)
            {
                _Script = this;
            }
            else if (_Script != this)
            {
                Destroy(this);
            }
            m_Animator = chestObject.GetComponent<Animator>();

        }

        private void OnTriggerEnter(Collider other)
        {
            inRange = true;
        }

        /// <summary>
        /// Closing here also clears opened, so E cannot collect the item again until the chest is
        /// reopened.
        /// </summary>
        private void OnTriggerExit(Collider other)
        {
            m_Animator.SetBool("Open", false);
            opened = false;
            inRange = false;
        }

        void Update()
        {

           if(inRange && Input.GetKeyDown(KeyCode.F))
            {
                m_Animator.SetBool("Open", true);
                opened = true;

            }



            // Empty is set before the item is hidden and never cleared, so each chest hands out
            // its item only once.
            if (opened && Input.GetKeyDown(KeyCode.E) && !Empty) {

                Empty = true;

                // Takes the first active EmberMissile found on this object or its children and
                // deactivates it, then notifies subscribers.
                GetComponentInChildren<EmberMissile>().gameObject.SetActive(false);
                OnItemCollected?.Invoke();
            }
           

        }
    }
}
