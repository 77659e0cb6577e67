using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Hovering with the mouse makes this object the EventSystem selection, so mouse and keyboard or
/// gamepad navigation share one highlighted element.
/// </summary>
public class Button_OnPointerEnter: MonoBehaviour, IPointerEnterHandler 
{
    public void OnPointerEnter(PointerEventData eventdata) 
    {
		EventSystem.current.SetSelectedGameObject (this.gameObject);
    }
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
