/*
 * Plays a loading splash through a coroutine. The image is shown fully opaque, a progress bar
 * fills in two half steps one second apart and is then hidden, and the splash fades out while a
 * message goes to the chat box. Load keeps the coroutine handle so OnDisable can stop it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace IxvaVo
{
    public class Scene_Transition_Manager : MonoBehaviour
    {
        /// <summary>
        /// LoginPanelUI
        /// </summary>
        public Image splashImage;
        public string loadLevel;
        public Slider loadingProgressBar;

        public Coroutine loadlevel_Coroutine;
        public bool isLoading;

        public void Load()
        {
            // Calling Load again starts a second coroutine and overwrites the handle, so OnDisable
            // stops only the latest one.
            loadlevel_Coroutine = StartCoroutine(LoadGameWorldScene());
        }

        IEnumerator LoadGameWorldScene()
        {
            /// Alpha = 1
            splashImage.canvasRenderer.SetAlpha(1.0f);

            yield return new WaitForSeconds(1.0f);

            loadingProgressBar.gameObject.SetActive(true);

            loadingProgressBar.value = 0f;

            // The bar moves from 0 to 0.5, then to 1.0 after a one-second wait.
            loadingProgressBar.value += 0.5f;

            yield return new WaitForSeconds(1.0f);
            
            loadingProgressBar.value += 0.5f;

            loadingProgressBar.gameObject.SetActive(false);

            FadeOut();

            // This reads GameWorld's chat box without a null check.
            GameWorld._Script.chat_Box_Menu.incomingLogs.Enqueue("Loading Complete");

            // The wait matches the 2.5-second fade, so the image is switched off only after it is
            // fully transparent.
            yield return new WaitForSeconds(2.5f);

            splashImage.gameObject.SetActive(false);

            yield return null;
        }

        private void FadeIn()
        {
            splashImage.CrossFadeAlpha(1.0f, 1.5f, false);
        }

        private void FadeOut()
        {
            splashImage.CrossFadeAlpha(0.0f, 2.5f, false);
        }

        private void OnDisable()
        {
            // The handle is null if Load was never called.
            if (loadlevel_Coroutine != null)
            {
                StopCoroutine(loadlevel_Coroutine);
            }
        }
    }
}
