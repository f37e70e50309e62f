// Stand-in for Lean Localization (Lean.Localization): no translations are loaded, so a phrase is its own name.
using TMPro;
using UnityEngine;

namespace Lean.Localization
{
    public static class LeanLocalization
    {
        public static string GetTranslationText(string name)
        {
            return name;
        }
    }

    public class LeanLocalizedTextMeshPro : MonoBehaviour
    {
        public string TranslationName;

        void OnEnable()
        {
            GetComponent<TMP_Text>().text = LeanLocalization.GetTranslationText(TranslationName);
        }
    }
}
