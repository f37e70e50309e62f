/*
 * Loads the scene named in sceneName when the attached Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace TapticPlugin
{
    [RequireComponent(typeof(Button))]
    public class SceneLoadButton : MonoBehaviour
    {
        public string sceneName;

        void OnEnable()
        {
            // Added on enable and removed on disable, so repeated enable and disable cycles leave
            // at most one LoadScene listener on the button.
            var button = GetComponent <Button>();
            button.onClick.AddListener(LoadScene);
        }

        void OnDisable()
        {
            var button = GetComponent<Button>();
            button.onClick.RemoveListener(LoadScene);
        }
        
        void LoadScene()
        {
            // The name must match a scene included in the build, or LoadScene cannot load it.
            SceneManager.LoadScene(sceneName);
        }
    }
}
