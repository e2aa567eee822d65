/*
 * On click, passes this item's game object to the shop menu's selection.
 */
using UnityEngine;

public class CommodityItemClick : MonoBehaviour {

	void OnClick () {

		MenuComponent<MenuShop>.Instance.SelectItem(gameObject);
	}
}
