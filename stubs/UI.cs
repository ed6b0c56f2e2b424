/*
 * Stand-in for Unity's UI, EventSystems, Events and SceneManagement parts and for TextMeshPro:
 * graphics that hold what they show, buttons whose events keep the scene-wired listeners apart
 * from the ones added at run time, scroll views, pointer events, and scene loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>The scene's listeners (AddPersistentListener) run first and stay through RemoveAllListeners;
    /// AddListener adds a run-time one.</summary>
    public class UnityEvent
    {
        readonly List<UnityAction> persistent = new List<UnityAction>();
        readonly List<UnityAction> runtime = new List<UnityAction>();

        public void AddPersistentListener(UnityAction call) { persistent.Add(call); }
        public void AddListener(UnityAction call) { runtime.Add(call); }
        public void RemoveAllListeners() { runtime.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in persistent.Concat(runtime).ToList()) Engine.Guard(() => call());
        }

        internal UnityEvent SceneCopy()
        {
            UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
            copy.persistent.AddRange(persistent);
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class PointerEventData
    {
        public RaycastResult pointerCurrentRaycast;
        public Vector2 position;
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        public void Clear() { }
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        /// <summary>
        /// Both do nothing here; in Unity they mark the graphic for a rebuild.
        /// </summary>
        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>
        /// Invokes on every click, where Unity's Button acts only on the left button and only while
        /// it is active and interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { onClick.Invoke(); }
    }

    public class ScrollRect : MonoBehaviour
    {
        /// <summary>
        /// A plain field: setting it moves no content, unlike Unity's property.
        /// </summary>
        public Vector2 normalizedPosition = Vector2.one;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Scene active;

        /// <summary>Raised once the old scene's objects are gone; the host builds the new scene here.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
        public static Scene GetActiveScene() { return active; }

        internal static void Loaded(string sceneName, bool raise = true)
        {
            active = new Scene { name = sceneName };
            if (raise && sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.MaskableGraphic
    {
        public string text = "";
    }
}
