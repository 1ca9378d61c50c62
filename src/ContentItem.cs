/*
 * Holds one laid-out entry: its object, whose kind is given by ContentType, plus the column width,
 * height and top-left position that Content.AddContent assigns.
 */
using UnityEngine;

[System.Serializable]
public class ContentItem {
	public object @object;
	public int width;
	public int height;
	public Vector2 position = new Vector2(0, 0);
	public ContentType type;

	public void  SetContent ( object newObject,  int newWidth,  int newHeight,  ContentType newType){
		@object = newObject;
		type = newType;
		width = newWidth;
		height = newHeight;
	}
}
