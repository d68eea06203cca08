/*
 * Fades a UI Image from transparent to opaque white, then after showLogoDelay seconds fades it out
 * again and loads nextLevelName once it is nearly invisible.
 */
using UnityEngine;

using UnityEngine.UI;

public class ScreenFader : MonoBehaviour {
	
	public float fadeSpeed = 1.5f;
	public float showLogoDelay = 5;
	private Color32 colorHidden = new Color32(255,255,255,0);
	private Color32 colorShown = new Color32(255,255,255,255);
	
	public string nextLevelName;
	
	private bool up = true;
	private Image image;
	
	void Awake () {
		image = GetComponent<Image>();
		
		image.color = colorHidden;
		Invoke("ShowLogo", showLogoDelay);
	}
	
	void ShowLogo () {
		up = false;
	}
	
	void Update () {
		// Lerp with a per-frame factor eases toward the target: at fadeSpeed 1.5 and 60 fps, each
		// frame closes about 2.5% of the remaining gap.
		if (up) image.color = Color32.Lerp(image.color, colorShown, fadeSpeed * Time.deltaTime);
		else {
			image.color = Color32.Lerp(image.color, colorHidden, fadeSpeed * Time.deltaTime);
			if (image.color.a <= 0.01f && nextLevelName != null && !nextLevelName.Equals(string.Empty)) {
				Application.LoadLevel(nextLevelName);
			}
		}
	}
}
