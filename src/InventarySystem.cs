/*
 * Publishes the started inventory as instance and flips its panel between shown and hidden on each
 * call.
 */
using UnityEngine;

public class InventarySystem : MonoBehaviour {

	public static InventarySystem instance;
	public GameObject panelInventary;

	void Start () {
		instance = this;
	}

	public void LoadOrClosePanelInventary () {
		panelInventary.SetActive(!panelInventary.activeSelf);
	}
}
