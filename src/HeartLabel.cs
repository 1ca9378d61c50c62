/*
 * Holds a named text together with a pin object and a camera position transform.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class HeartLabel {
	public string name;
	public string text;

	public GameObject pin;

	public Transform cameraPosition;
}
