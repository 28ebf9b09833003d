/*
 * ShowAd starts the ad for the given zone with HandleShowResult as its callback. When the ad ends,
 * Finished, Skipped and Failed map one to one onto MenuManager's UnityAdStatus values. The
 * MenuManager singleton is reached only in the callback, so it must exist when the ad ends.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the rewarded video and hands its result to MenuManager.
/// </summary>
public class UnityAdsHelper : MonoBehaviour {

	public static void ShowAd(string zone) {
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show(zone, options);
	}

	static void HandleShowResult(ShowResult result) {
		switch(result) {
			case ShowResult.Finished :
				SingeltonBase<MenuManager>.Instance.UpdateUnityAdStatus(MenuManager.UnityAdStatus.FINISHED);
				break;
			case ShowResult.Skipped :
				SingeltonBase<MenuManager>.Instance.UpdateUnityAdStatus(MenuManager.UnityAdStatus.SKIPPED);
				break;
			case ShowResult.Failed :
				SingeltonBase<MenuManager>.Instance.UpdateUnityAdStatus(MenuManager.UnityAdStatus.FAILED);
				break;
		}
	}
}
