/*
 * Swaps a GUITexture between its up and down images. SetButtonUp and SetButtonDown also record
 * pressed, while SetButtonState changes only the image and leaves pressed untouched.
 */
using UnityEngine;

[System.Serializable]
public class GUIButton {
	public GUITexture button;
	public Texture upImage;
	public Texture downImage;

	public bool pressed = false;
	
	public void  SetButtonUp (){
		button.texture = upImage;
		pressed = false;
	}
	
	public void  SetButtonDown (){
		button.texture = downImage;
		pressed = true;
	}
	
	public void  SetButtonState ( ButtonState value){
		switch( value){
			case ButtonState.Up:
			button.texture = upImage;
			break;
			
			case ButtonState.Down:
			button.texture = downImage;
			break;}
	}
	
	public void  SetActive ( bool value){
		// Switches the button's whole GameObject on or off.
		button.gameObject.active = value;
	}
}
