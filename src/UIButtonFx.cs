/*
 * Tints a UI button's Icon, or its iText when Icon is unassigned, to BGMenu's color while the
 * pointer is both pressed and over it. The four pointer handlers only set the pressed and over
 * flags, and Update applies or removes the tint from them every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIButtonFx : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler {
	
	private bool pressed,over;
	public Image Icon;
	public Text iText;
	public Material BGMenu;
	private Color ogColor;

	public void OnPointerUp (PointerEventData eventData) {
		pressed = false;
	}

	public void OnPointerDown (PointerEventData eventData) {
		pressed = true;
	}

	public void OnPointerEnter (PointerEventData eventData) {
		over = true;
	}

	public void OnPointerExit (PointerEventData eventData) {
		over = false;
	}

	/// <summary>
	/// The color captured here is what Update restores, so iText must be assigned whenever Icon is
	/// not.
	/// </summary>
	void Start(){
		if(Icon != null){
			ogColor = Icon.color;
		}else{
			ogColor = iText.color;
		}
	}

	void Update(){
		if(Icon != null){
			if(pressed && over){
				Icon.color = BGMenu.color;
			}

			// These restore checks run after the tint, so the tint survives only when pressed and
			// over are both true.
			if(!over){
				Icon.color = ogColor;
			}

			if(!pressed){
				Icon.color = ogColor ;
			}
		}else{
			if(pressed && over){
				iText.color = BGMenu.color;
			}

			if(!over){
				iText.color = ogColor;
			}

			if(!pressed){
				iText.color = ogColor;
			}

		}
	}
}
