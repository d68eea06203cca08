/*
 * Paints each listed part with the shared car material tinted by carColor, and sets the cubemap as
 * "_Cube" when one is assigned. Shows one swatch button per palette entry. SetColor(num) stores
 * palette entry num and repaints. ReplaceablePart and MaterialPart read carMaterial, carColor and
 * cubemap from here.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSetting : MonoBehaviour {

	public Material carMaterial;
	public Color carColor;
	public Cubemap cubemap;
	
	public Transform[] colorableParts;
	
	public Color[] carColors;
	public Transform[] colorBtns;
	[Range(0.00f, 1.00f)]
	public float btnOpacity;
	
	void Start () {
		PaintCar();
		SetColorButtons();
	}
	
	private void PaintCar () {
		foreach (Transform part in colorableParts) {
			if (part.renderer) {
				part.renderer.material = carMaterial;
				part.renderer.material.SetColor("_Color", carColor);
				if (cubemap) part.renderer.material.SetTexture("_Cube", cubemap);
			}
		}
	}
	
	private void SetColorButtons () {
		for (int i = 0; i < colorBtns.Length; i++) {
			if (colorBtns[i] != null) {
				if (i < carColors.Length) {
					colorBtns[i].gameObject.SetActive(true);
					// The swatch keeps the palette's RGB but uses btnOpacity as alpha; buttons
					// past the palette length are hidden.
					colorBtns[i].GetComponent<Image>().color = new Color(carColors[i].r, carColors[i].g, carColors[i].b, btnOpacity);
				}
				else {
					colorBtns[i].gameObject.SetActive(false);
				}
				
			}
		}
	}
	
	public void SetColor(int num) {
		carColor = carColors[num];
		PaintCar();
	}
}
