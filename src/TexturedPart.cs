/*
 * On selection, puts tuningTexture in the model's main texture slot and, when an illumination
 * texture is set, assigns it to "_Illum"; deselection changes nothing.
 */
using UnityEngine;

using UnityEngine.UI;

public class TexturedPart : MonoBehaviour {
	
	public Texture tuningTexture;
	public Texture tuningIlluminTexture;
	public Texture texturingModelTextureUnused;
	public Transform texturingModel;
	
	void Start () {
	
	}
	
	private void OnBtnPart (bool selected) {
		if (selected) {
			texturingModel.renderer.material.mainTexture = tuningTexture;
			if (tuningIlluminTexture) texturingModel.renderer.material.SetTexture("_Illum", tuningIlluminTexture);
		}
	}
}
