// A stand-in for the Unity engine's scenes and UI (see the README), written from the game's calls, not Unity's code.
using UnityEngine.EventSystems;

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name, int buildIndex);

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new();
        static Scene active;
        static int? next;

        // stand-in call: the host's build settings
        public static void AddScene(string name, Action build) => scenes.Add((name, build));
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => Ask(scenes.FindIndex(s => s.name == sceneName), sceneName);
        public static void LoadScene(int sceneBuildIndex) => Ask(sceneBuildIndex, sceneBuildIndex);

        static void Ask(int index, object asked)
        {
            if (index < 0 || index >= scenes.Count) Debug.Log($"Scene '{asked}' is not in the build settings");
            else next = index;
        }

        // at the start of the frame after the load is asked for
        internal static void Next()
        {
            if (next is not int i) return;
            next = null;
            Engine.Clear();
            active = new Scene(scenes[i].name, i);
            scenes[i].build();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }

    public class Image : MonoBehaviour { public Sprite sprite; public float fillAmount; public Color color; }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Only interactable is checked here; Unity's Button also ignores a click while it is
            // disabled.
            if (interactable) onClick.Invoke();
        }

        public class ButtonClickedEvent
        {
            event Action calls;
            public void AddListener(Action call) => calls += call;
            public void Invoke() => calls?.Invoke();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
