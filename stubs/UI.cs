// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events) and for
// TextMeshPro (TMPro): coloured images, text, buttons and pointer events, with nothing drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>
    /// Calls what was added to it.
    /// </summary>
    public class UnityEvent
    {
        Action calls;

        public void AddListener(Action call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The pointer's event; it carries nothing that the scripts read.
    /// </summary>
    public class PointerEventData
    {
    }

    /// <summary>
    /// Handles a click on its object.
    /// </summary>
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>
    /// Handles the pointer coming over its object.
    /// </summary>
    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    /// <summary>
    /// Handles the pointer leaving its object.
    /// </summary>
    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Something on the screen with a colour.
    /// </summary>
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// A sprite on the screen.
    /// </summary>
    public class Image : Graphic
    {
    }

    /// <summary>
    /// A texture on the screen.
    /// </summary>
    public class RawImage : Graphic
    {
    }

    /// <summary>
    /// Calls what is wired to onClick when the pointer clicks it.
    /// </summary>
    public class Button : Behaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke();
        }
    }
}

namespace TMPro
{
    /// <summary>
    /// Text on the screen.
    /// </summary>
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text;
    }
}
