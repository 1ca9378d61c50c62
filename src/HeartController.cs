/*
 * Builds two sets of heart labels, exterior and interior, from fixed name lists and '@'-delimited
 * text assets, and links each label to a pin object and a camera-position transform found by path.
 * It then switches between the exterior and interior heart models. The switch updates the shared
 * heart, labels and pins fields, and SetAnimationEnabled and HideHeart act on whatever those
 * fields hold at the time. Animation is stopped during a switch and restored afterwards, and the
 * looping audio starts and stops with it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HeartController : MonoBehaviour {
	
	public BloodFlowController bloodFlowController;
	public AudioSource audioSource;
	
	public HeartLabel[] exteriorLabels;
	public HeartLabel[] interiorLabels;
	public HeartLabel[] labels;
	
	public GameObject exteriorLabelPins;
	public GameObject interiorLabelPins;
	public GameObject pins;
	
	public GameObject exteriorCameraPositions;
	public GameObject interiorCameraPositions;
	
	public GameObject exteriorHeart;
	public GameObject interiorHeart;
	
	public GameObject heart;
	public ViewType heartView;
	private bool animationEnabled = true;
	
	private float topOrBottomAngle;
	private float anteriorOrPosteriorAngle;
	private float leftOrRightAngle;
	
	public TextAsset exteriorLabelTextFile;
	public TextAsset interiorLabelTextFile;
	
	/// <summary>
	/// Order matters: the name at index i is paired with the i-th entry parsed from
	/// exteriorLabelTextFile, and each name must match a child object's name under both the pin
	/// root and the camera-position root.
	/// </summary>
	private string[] exteriorLabelNames = new string[] {
		"Aortic Arch",
		"Brachiocephalic Artery",
		"Coronary Artery",
		"Descending Thoracic Aorta",
		"Inferior Vena Cava",
		"Left Atrium",
		"Left Brachiocephalic Vein",
		"Left Common Carotid Artery",
		"Left Inferior Pulmonary Vein",
		"Left Pulmonary Artery",
		"Left Subclavian Artery",
		"Left Superior Pulmonary Vein",
		"Left Ventricle",
		"Right Atrium",
		"Right Brachiocephalic Vein",
		"Right Inferior Pulmonary Vein",
		"Right Pulmonary Artery",
		"Right Superior Pulmonary Vein",
		"Right Ventricle",
		"Superior Vena Cava"
	};

	private string[] interiorLabelNames = new string[] {
		"Aortic Valve",
		"Chordae Tendineae",
		"Left Ventricle (interior)",
		"Mitral Valve",
		"Papillary Muscles",
		"Pulmonary Valve",
		"Right Ventricle (interior)",
		"Sino-Atrial Node",
		"Septum",
		"Tricuspid Valve"
	};
	
	public GUIText heartDirection;

	
	public void Awake() {
		
		// Each text file must yield at least as many entries as its name list, because the loops
		// below index the parsed arrays by name position.
		var exteriorLabelText = ReadTextFile(exteriorLabelTextFile.text);
		var interiorLabelText = ReadTextFile(interiorLabelTextFile.text);
		
		exteriorLabels = new HeartLabel[exteriorLabelNames.Length];
		interiorLabels = new HeartLabel[interiorLabelNames.Length];
		
		for (var i = 0; i < exteriorLabels.Length; i++) {
			exteriorLabels[i] = new HeartLabel();
			exteriorLabels[i].name = exteriorLabelNames[i];
			exteriorLabels[i].text = exteriorLabelText[i];
			// GameObject.Find takes a "Parent/Child" path and only finds active objects, so these
			// lookups must run before the camera-position roots are deactivated below.
			exteriorLabels[i].pin = GameObject.Find(exteriorLabelPins.name + "/" + exteriorLabels[i].name);
			exteriorLabels[i].cameraPosition = GameObject.Find(exteriorCameraPositions.name + "/" + exteriorLabels[i].name).transform;
		}
		for (var i = 0; i < interiorLabels.Length; i++) {
			interiorLabels[i] = new HeartLabel();
			interiorLabels[i].name = interiorLabelNames[i];
			interiorLabels[i].text = interiorLabelText[i];
			interiorLabels[i].pin = GameObject.Find(interiorLabelPins.name + "/" + interiorLabels[i].name);
			interiorLabels[i].cameraPosition = GameObject.Find(interiorCameraPositions.name + "/" + interiorLabels[i].name).transform;
		}
		
		exteriorCameraPositions.SetActiveRecursively(false);
		interiorCameraPositions.SetActiveRecursively(false);
		
		// heart must already be set here, because SetHeartView calls SetAnimationEnabled, which
		// walks heart's children before the branch reassigns heart.
		heart = exteriorHeart;
		SetHeartView(ViewType.Exterior);
	}
	
	
	public void SetHeartView(ViewType view) {
		
		heartView = view;
		// The prior state is saved so the outgoing model's children are stopped, and the incoming
		// model restarts only if animation was running.
		var savedAnimationEnabled = animationEnabled;
		SetAnimationEnabled(false);
		if (heartView == ViewType.Exterior) {
			heartView = ViewType.Exterior;
			exteriorHeart.SetActiveRecursively(true);
			interiorHeart.SetActiveRecursively(false);
			exteriorLabelPins.SetActiveRecursively(true);
			interiorLabelPins.SetActiveRecursively(false);
			heart = exteriorHeart;
			labels = exteriorLabels;
			pins = exteriorLabelPins;
		}
		else {
			heartView = ViewType.Interior;
			exteriorHeart.SetActiveRecursively(false);
			interiorHeart.SetActiveRecursively(true);
			exteriorLabelPins.SetActiveRecursively(false);
			interiorLabelPins.SetActiveRecursively(true);
			heart = interiorHeart;
			labels = interiorLabels;
			pins = interiorLabelPins;
		}
		SetAnimationEnabled(savedAnimationEnabled);
	}
	
	
	public void HideHeart() {
		SetAnimationEnabled(false);
		SetBloodFlowEnabled(false);
		heart.SetActiveRecursively(false);
		// Each pin of the current label set is deactivated one by one.
		foreach (HeartLabel label in labels)
			label.pin.active = false;
	}
	
	
	
	public void SetAnimationEnabled(bool value) {
		animationEnabled = value;
		// Only direct children of heart are visited, and children without an Animation component
		// are skipped.
		foreach (Transform child in heart.transform) {
			if (child.animation != null) {
				if (animationEnabled) {
					child.animation.Play();
				}
				else {
					child.animation.Stop();
				}
			}
		}
		if (animationEnabled) {
			audioSource.loop = true;
			audioSource.Play();
		}
		else
			audioSource.Stop();
	}
	
	
	public void SetBloodFlowEnabled(bool value) {
		bloodFlowController.SetEnabled(value);
	}

	
	public string[] ReadTextFile(string text) {
		var labelTexts = new ArrayList();
		var pieces = text.Split('@');
		// Odd-index pieces are the text between each pair of '@' marks; for example "x@A@y@B@"
		// splits into x, A, y, B and an empty string, giving A and B.
		for (var j = 1; j < pieces.Length; j += 2) {
			pieces[j] = pieces[j].Trim();
			labelTexts.Add(pieces[j]);
		}
		return (string[])labelTexts.ToArray(typeof(string));
	}
}
