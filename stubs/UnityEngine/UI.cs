// Stand-in for the Unity engine (not Unity): the UI, event-system and scene-management parts that
// the game's scripts call. UnityEngine.Purchasing is only named by Menu.cs, so it stays empty.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>A finger on the screen, in screen points.</summary>
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>Scenes are built in code: the host registers a builder for each scene name.</summary>
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string active = "";

        public static void Register(string sceneName, Action build) { builders[sceneName] = build; }
        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            Engine.pendingScene = sceneName;
        }
        public static Scene GetActiveScene() { return new Scene { name = active }; }
    }
}

namespace UnityEngine.Purchasing
{
}
