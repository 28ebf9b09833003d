using UnityEngine;

namespace Brilaro.XMLConfigModels
{
	/// <summary>
	/// Base of every screen's manager; the screen's buttons pass their taps to onClickFunction.
	/// </summary>
	public abstract class IMenuManager : MonoBehaviour {

		public abstract void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn);
	}
}
