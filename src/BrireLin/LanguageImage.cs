/*
 * Switches the attached Image between the assigned imageCN sprite and the sprite it started with,
 * depending on whether LanguageService reports the language name Chinese, then resizes the Image
 * to that sprite's native size.
 */
using UnityEngine;
using UnityEngine.UI;
using BrireLin;

namespace BrireLin
{
    /// <summary>
    /// SpriteImage
    /// </summary>

    [RequireComponent(typeof(Image))]
    [AddComponentMenu("Language/LanguageImage")]
    public class LanguageImage : MonoBehaviour
    {
        [HideInInspector]
        public string Language;
        public Sprite imageCN;

        private Sprite imageEN;

        /// <summary>
        /// Stays false until Start has captured the original sprite, so an OnEnable that runs
        /// before Start cannot assign a still-null imageEN.
        /// </summary>
        bool mStarted = false;
        void OnEnable()
        {
            if (mStarted)
            {
                OnLocalize();
            }
        }

        void Start()
        {
            mStarted = true;
            imageEN = GetComponent<Image>().sprite;
            OnLocalize();
        }

        public void OnLocalize()
        {
            var image = this.GetComponent<Image>();
            if (LanguageService.Instance.Language.Name == "Chinese")
            {
                image.sprite = imageCN;
            }
            else
            {
                image.sprite = imageEN;
            }

            image.SetNativeSize();
        }
    }
}
