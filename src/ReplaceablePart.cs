/*
 * Spawns the tuning part prefab on the chassis the first time it is selected, then shows or hides
 * that same instance on later selections. Each show repaints the instance and its direct children
 * with the ColorSetting color and cubemap, using either the car material or this part's own
 * material. A new instance's meshes are handed to AddDamagePart on the DamageParts component of
 * the car object three levels up.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplaceablePart : MonoBehaviour {
	public Transform tuningPart;
	public Transform mountPoint;
	public Transform chassis;
	
	public ColorSetting colorSetting;
	
	public Material material;
	public bool useCarMaterial;
	
	/// <summary>
	/// Null until the first show; afterwards it holds the single spawned instance that is reused.
	/// </summary>
	private Transform installedPart;
	
	private Transform car;
	
	void OnEnable () {
		car = transform.parent.parent.parent;
	}
	
	private void OnBtnPart (bool selected) {
		if (selected) {
			ShowTuningPart();
		}
		else {
			HideTuningPart();
		}
	}
	
	private void HideTuningPart () {
		if (installedPart != null) {
			installedPart.gameObject.SetActive(false);
		}
	}
	
	private void ShowTuningPart () {
		if (tuningPart) {
			
			if (installedPart != null) {
				installedPart.gameObject.SetActive(true);
			}
			else {
				installedPart = (Transform) Instantiate(tuningPart, mountPoint.position, mountPoint.rotation);
				installedPart.localScale = chassis.localScale;
				installedPart.SetParent(chassis);
				
				// Layer 9 goes on the root and its direct children only; deeper descendants keep
				// the prefab's layer.
				installedPart.gameObject.layer = 9;
				
				if (installedPart.childCount > 0) {
					foreach (Transform item in installedPart) {
						item.gameObject.layer = 9;
					}
				}

				SetDeformation(installedPart);
			}
			
			
			PaintPart();
		}
	}
	
	private void PaintPart () {
		if (installedPart != null) {
			Renderer renderer = null;
			
			try {
				renderer = installedPart.renderer;
			}
			catch {}
			
			if (renderer) {
				// A renderer without a main texture takes the car material when useCarMaterial is
				// set; otherwise the part's own material, if assigned, replaces it. The tint is
				// applied either way.
				if (renderer.material.mainTexture == null && useCarMaterial) {
					renderer.material = colorSetting.carMaterial;
				}
				
				if (material && !useCarMaterial) {
					renderer.material = material;
				}
				
				renderer.material.SetColor("_Color", colorSetting.carColor);
				if (colorSetting.cubemap) renderer.material.SetTexture("_Cube", colorSetting.cubemap);
			}
			
			foreach (Transform item in installedPart) {
				Renderer itemRenderer = null;
				
				try {
					itemRenderer = item.renderer;
				}
				catch {}
				
				if (itemRenderer) {
					if (itemRenderer.material.mainTexture == null && useCarMaterial) {
						itemRenderer.material = colorSetting.carMaterial;
					}
					
					if (material && !useCarMaterial) {
						itemRenderer.material = material;
					}
					
					itemRenderer.material.SetColor("_Color", colorSetting.carColor);
					if (colorSetting.cubemap) itemRenderer.material.SetTexture("_Cube", colorSetting.cubemap);
				}
			}
		}
	}
	
	private void SetDeformation (Transform part) {
		
		DamageParts dParts = null;
		
		try {
			dParts = car.GetComponent<DamageParts>();
		}
		catch {}
		
		if (dParts != null) {
			if (part.GetComponent<MeshFilter>()) {
				dParts.AddDamagePart(part.GetComponent<MeshFilter>());
			}
		
			if (part.childCount > 0) {
				foreach (Transform item in part) {
					if (item.GetComponent<MeshFilter>()) {
						dParts.AddDamagePart(item.GetComponent<MeshFilter>());
					}
				}
			}
		}
	}
}
