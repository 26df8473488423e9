// Stand-in for UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems and UnityEngine.SceneManagement:
// the components keep their state; the player's commands call the event interfaces and click Buttons and Toggles.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material;
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public int fontSize = 14;
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// Empty here, whereas Unity resizes the RectTransform to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Canvas : Behaviour { }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public bool IsInteractable() => interactable && isActiveAndEnabled;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        [field: NonSerialized] public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public bool isOn;
        /// <summary>
        /// Clicking only flips isOn and raises no event, whereas Unity's Toggle raises
        /// onValueChanged and respects its toggle group.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable()) isOn = !isOn;
        }
    }

    /// <summary>Dragging sets the value from the pointer's x across the screen's width.</summary>
    public class Slider : Selectable, IDragHandler
    {
        public float minValue = 0, maxValue = 1;
        float m_Value;
        public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, minValue, maxValue); }
        /// <summary>
        /// Unity's Slider maps the pointer across its own rect and raises onValueChanged; this stub
        /// maps x across the whole screen and raises nothing, so x = Screen.width / 2 with range
        /// 0..1 gives 0.5.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (IsInteractable()) value = minValue + (maxValue - minValue) * eventData.position.x / Screen.width;
        }
    }

    public class Scrollbar : Selectable
    {
        float m_Value;
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Both methods ignore cam, and the second also ignores rect, and both always return true,
    /// whereas Unity projects through the camera and returns false when the point misses the rect's
    /// plane.
    /// </summary>
    public static class RectTransformUtility
    {
        /// <summary>UI space is screen space with the canvas centred on the screen centre.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 local = rect.InverseTransformPoint(new Vector3(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f, 0));
            localPoint = new Vector2(local.x, local.y);
            return true;
        }
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f, 0);
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public enum LoadSceneMode { Single, Additive }

    /// <summary>Scenes come from the player's scene table (StandIn.Scenes); a load happens at the end of the frame.</summary>
    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static void LoadScene(int sceneBuildIndex) => StandIn.RequestScene(sceneBuildIndex);
        internal static void Clear() { sceneLoaded = null; sceneUnloaded = null; }
        internal static void Unloaded(int n) => sceneUnloaded?.Invoke(new Scene { buildIndex = n });
        internal static void Loaded(int n) => sceneLoaded?.Invoke(new Scene { buildIndex = n }, LoadSceneMode.Single);
    }
}
