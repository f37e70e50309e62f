// Stand-in for Lean Localization (Lean.Localization): phrases looked up by name, the name itself where no translation is known.
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Lean.Localization
{
    public static class LeanLocalization
    {
        public static Dictionary<string, string> translations = new Dictionary<string, string>();

        public static string GetTranslationText(string name)
        {
            return translations.TryGetValue(name, out string text) ? text : name;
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
