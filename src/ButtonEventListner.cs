using UnityEngine;

using Brilaro.XMLConfigModels;

/// <summary>
/// Put on a button: NGUI's tap on it goes to the menu manager of the screen it sits in, with the
/// button's name.
/// </summary>
public class ButtonEventListner : MonoBehaviour {

	public ButtonNames.ButtonName buttonName;

	void OnClick() {
		GetComponentInParent<IMenuManager>().onClickFunction(buttonName, gameObject);
	}
}
