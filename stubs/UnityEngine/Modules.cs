// Plain stand-in for the Unity engine, which is not on these machines: the scene loading, UI and
// event members that src/ calls.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string loadedScene;
        public static void LoadScene(string name) => loadedScene = name;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Button : Component { public bool interactable = true; }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}
