// Stand-in for the Unity engine's UI and scene modules, which are not rebuilt here, with only the
// members that the game's scripts call. The two empty namespaces answer usings that use nothing.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public Navigation navigation;
    }

    public struct Navigation
    {
        public enum Mode
        {
            Explicit
        }

        public Mode mode;
        public Button selectOnLeft;
        public Button selectOnRight;
        public Button selectOnUp;
        public Button selectOnDown;
    }

    public class CanvasScaler
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.Load(sceneBuildIndex);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.Events
{
}

namespace DG.Tweening
{
}
