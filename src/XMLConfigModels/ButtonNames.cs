namespace Brilaro.XMLConfigModels
{
	/// <summary>
	/// The names a ButtonEventListner passes to its screen's manager.
	/// </summary>
	public class ButtonNames {

		public enum ButtonName
		{
			OK,
			CANCEL,
			NEXT,
			RETRY,
			BUYPACKAGE,
			TAP,
			HOME,
			ADDCASH,
			MOVEBACKWARD,
			MOVEFORWARD,
			PLAY,
			STORE,
			BUYGUN,
			FREECASH,
			RESUME,
			ABORT,
			RATEUS
		};
	}
}
