/*
 * Holds a named piece of text and has no behaviour of its own.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Tip {
	public string name;
	public string text;
}
