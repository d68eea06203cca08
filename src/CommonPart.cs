/*
 * Describes one tuning part's category, index, icon, price and unlock state; OnBtnPart stores the
 * selection flag passed in.
 */
using UnityEngine;

public class CommonPart : MonoBehaviour {

	public CarPartCategories carPartCategoryName;
	public int carPartIndex;
	public Sprite carPartIcon;
	public bool unlocked;
	public int price;
	
	public bool selected;
	
	private void OnBtnPart (bool _selected) {
		selected = _selected;
	}
}
