/*
 * Drives a health bar slider that starts full on a 0 to 100 scale and starts hidden. Taking damage
 * lowers the slider, and the fill turns red at 60 or below. The panel is shown and hidden on
 * request.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxvaVo
{
    [System.Serializable]
    public struct HealthCanvas
    {
        public GameObject HealthBar_UiPanel;
        public Slider Health_Slider;
        public float MaxHealth;

        /// <summary>
        /// Must run before TakeDamage, because it sets the 100 scale and full value that damage is
        /// subtracted from. It also hides the panel.
        /// </summary>
        public void Start()
        {
            Health_Slider.maxValue = 100;
            Health_Slider.value = 100;
            HideHealthUi();
        }

        /// <summary>
        /// The Slider clamps the new value to its range, so damage can't push it below the minimum.
        /// For example, 100 minus 45 gives 55, which is at or below 60, so the fill Image turns
        /// red. No shown code turns it back.
        /// </summary>
        public void TakeDamage(float amount)
        {
            Health_Slider.value -= amount;
            if (Health_Slider.value <= 60) { Health_Slider.fillRect.gameObject.GetComponent<Image>().color = Color.red; }
        }

        public void HideHealthUi() { HealthBar_UiPanel.SetActive(false); }
        public void ShowHealthUi() { HealthBar_UiPanel.SetActive(true); }
    }
}
