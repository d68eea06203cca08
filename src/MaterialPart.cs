/*
 * On selection, swaps the model's material for this part's; the ColorSetting cubemap, if any, is
 * then set as "_Cube".
 */
using UnityEngine;

public class MaterialPart : MonoBehaviour {
	public Material material;
	public Transform materialModel;
	public ColorSetting colorSetting;
	
	private void OnBtnPart (bool selected) {
		if (selected) {
			materialModel.renderer.material = material;
		}
		if (colorSetting && colorSetting.cubemap) materialModel.renderer.material.SetTexture("_Cube", colorSetting.cubemap);
	}
}
