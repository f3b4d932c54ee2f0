/*
 * Passes a pointer click on its object to onClick along with that object, so one handler can serve
 * many objects and tell them apart. With no handler set, a click does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MyButton : MonoBehaviour, IPointerClickHandler
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    /// the one on that object, added when missing
    public static MyButton Get(GameObject go)
    {
        // Reuses an existing component, so repeated Get calls never stack buttons on one object.
        MyButton button = go.GetComponent<MyButton>();
        if (button == null)
        {
            button = go.AddComponent<MyButton>();
        }
        return button;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
