/*
 * Lays out ContentItems top to bottom, either full width or in a left and right column pair.
 * AddContent places each item at the running height of the current mode and centres images within
 * the column. SetColumnType switches mode. When leaving a column pair, it adds the taller column
 * to totalHeight. For example, a left column 120 high and a right column 80 high add 120.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Content {
	public string name;
	
	public Array items = new Array();
	public int totalHeight = 0;
	
	public Vector2 columnPosition = new Vector2(0, 0);
	public int columnWidth = 0;
	public int columnHeight = 0;
	public ColumnType columnType = ColumnType.Full;
	public int leftColumnHeight = 0;
	
	public void  AddContent ( object content,  int contentHeight,  ContentType type){
		ContentItem newContent = new ContentItem ();
		newContent.SetContent (content, columnWidth, contentHeight, type);
		if (type == ContentType.Image){
			Texture contentTexture = (Texture)content;
			// The integer division centres the image. For example, a column 300 wide and a texture
			// 200 wide give an x offset of 50.
			newContent.position.x = columnPosition.x + (columnWidth-contentTexture.width)/2;
		}else{
			newContent.position.x = columnPosition.x;
		}
		if (columnType == ColumnType.Full){
			newContent.position.y = totalHeight;
			totalHeight += contentHeight;
		}else{
			newContent.position.y = columnPosition.y + columnHeight;
			columnHeight += contentHeight;
		}
		items.Add (newContent);
	}
	
	public void  AddDivider ( int size){
		if (columnType == ColumnType.Full){
			totalHeight += size;
		}else{
			columnHeight += size;
		}
	}
	
	public void  SetColumnType ( ColumnType type,  int width){
		// columnWidth still holds the previous (left) width here, because it is reassigned below,
		// so the right column starts where the left one ends.
		columnPosition.x = (type == ColumnType.Right) ? columnWidth : 0;
		if ((type == ColumnType.Left && columnType == ColumnType.Right)|| type == ColumnType.Full)
			AddColumnHeight ();
		if (type == ColumnType.Left){
			columnPosition.y = totalHeight;
		}else if (type == ColumnType.Right){
			columnPosition.y = totalHeight;
			leftColumnHeight = columnHeight;
		}
		columnType = type;
		columnWidth = width;
		columnHeight = 0;
	}
	
	public void  AddColumnHeight (){
		if (leftColumnHeight > columnHeight){
			totalHeight += leftColumnHeight;
		}else{
			totalHeight += columnHeight;
		}
		leftColumnHeight = 0;
	}
}
