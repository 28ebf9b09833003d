/*
 * Opens and closes menu screens as the game state changes, loading prefabs from Resources/Menus_
 * and removing screens by tag. SwitchMenu receives the new state and reads the previous one from
 * GameManager, so that state must already be recorded. Full-screen states (main menu, missions,
 * store, bank, gameplay) first deregister the previous state with MenuManager and pass it to
 * DestoryPreviousMenu, which destroys that screen's root; the other states add their screen on top
 * of what is shown. Level complete, level fail and pause also set the time scale to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class SubMenuManager : SingeltonBase<SubMenuManager>
{
    // Use this for initialization
    void Start()
    {
   
    }

    // Update is called once per frame
    void Update()
    {
  	
    }

    /// <summary>
    /// A state missing from the switch, such as REFILLENERGY or INVENTORYSCREEN, opens nothing.
    /// </summary>
    public void SwitchMenu(GameManager.GameState currentGameState)
   {
        Debug.Log("previous state " + SingeltonBase<GameManager>.Instance.GetPreviousGameState());
        Debug.Log("current state " + currentGameState);

        switch (currentGameState)
        {
            // Main menu and missions screen only tear down the previous screen; nothing is
            // instantiated here.
            case GameManager.GameState.MAINMENU:
                SingeltonBase<MenuManager>.Instance.Deregister(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
                DestoryPreviousMenu(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
                break;

			case GameManager.GameState.MISSIONSSCREEN:
				SingeltonBase<MenuManager>.Instance.Deregister(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				DestoryPreviousMenu(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				break;

			case GameManager.GameState.LEVELCOMPLETE:
				// Resources.Load returns null for a missing prefab, so Instantiate would throw;
				// the time scale is frozen after the screen is created.
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND);
				Instantiate(Resources.Load("Menus_/MissionComplete"));

				Time.timeScale = 0;	
				break;

			case GameManager.GameState.LEVELFAIL:
				// An existing failure screen is removed first, so a repeated LEVELFAIL shows one
				// screen, not two.
				GameObject objMissionFail = GameObject.FindGameObjectWithTag("MissionFailed");
				if(objMissionFail != null )
				{
					Destroy(objMissionFail);
				}
				Instantiate(Resources.Load("Menus_/MissionFailed"));

				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND);
				Time.timeScale = 0;
				break;

			// Overlay screens are added without deregistering or destroying the previous one.
			case GameManager.GameState.RATEUS:
                Instantiate(Resources.Load("Menus_/RateUsScreen"));
			break;

			case GameManager.GameState.LEVELSETTINGS:
				Instantiate(Resources.Load("Menus_/SettingsScreen"));
				break;

			case GameManager.GameState.LEVELUP:
				Instantiate(Resources.Load("Menus_/LevelUpScreen"));
				break;
				
			case GameManager.GameState.BUYEQUIPMENT:
				Instantiate(Resources.Load("Menus_/BuyEquipmentScreen"));
				break;

			case GameManager.GameState.UNLOCKMISSION:
				Instantiate(Resources.Load("Menus_/UnlockMissionScreen"));
				break;

			// Entering LEVELEXIT does nothing here, though DestoryPreviousMenu still removes a
			// LevelExit screen when leaving it.
			case GameManager.GameState.LEVELEXIT:
				break;

			case GameManager.GameState.THANKYOU:
				Instantiate(Resources.Load("Menus_/ThankYouScreen"));
				break;
				
			case GameManager.GameState.STORE:
				// Teardown comes before loading, so the store screen replaces the previous one
				// rather than stacking on it.
				SingeltonBase<MenuManager>.Instance.Deregister(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				DestoryPreviousMenu(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				Instantiate(Resources.Load("Menus_/StoreMenu"));
				break;

			case GameManager.GameState.BANKSCREEN:
				SingeltonBase<MenuManager>.Instance.Deregister(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				DestoryPreviousMenu(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				Instantiate(Resources.Load("Menus_/BankScreen"));
				break;

			// Returning to gameplay only removes the previous menu; nothing in this class sets the
			// time scale back to 1.
			case GameManager.GameState.GAMEPLAY:
				SingeltonBase<MenuManager>.Instance.Deregister(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				DestoryPreviousMenu(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				break;

			case GameManager.GameState.PAUSED:
				Time.timeScale = 0;
				Instantiate(Resources.Load("Menus_/PauseScreen"));
				break;
				
			case GameManager.GameState.OUTOFCASH:
				Instantiate(Resources.Load("Menus_/OutOfCashScreen"));
				break;
			
			case GameManager.GameState.BUYWEAPON:
				Instantiate(Resources.Load("Menus_/BuyWeaponScreen"));
				break;
		}
   }

   /// <summary>
   /// Must be started with StartCoroutine; WaitForSeconds counts scaled time, so with the time
   /// scale at 0 the 3.5 seconds never elapse and nothing loads.
   /// </summary>
   IEnumerator delayedInstantiate(string resourceToLoad)
   {
       yield return new WaitForSeconds(3.5f);
       Instantiate(Resources.Load(resourceToLoad));
   }

   /// <summary>
   /// Maps a state to the tag of its screen root; FindGameObjectWithTag returns one active object,
   /// so at most one screen per tag is destroyed, and a missing object or a state with no case,
   /// such as LEVELFAIL or GAMEPLAY, is skipped.
   /// </summary>
   public void DestoryPreviousMenu(GameManager.GameState previousGameState)
   {
        Debug.Log("previous state "+previousGameState);
        switch (previousGameState)
        {
            case GameManager.GameState.LEVELCOMPLETE:
                GameObject objMiisionCmplt = GameObject.FindGameObjectWithTag("MissionComplete");
                if( objMiisionCmplt != null )
                {
                    Destroy(objMiisionCmplt);
                }
                break;
                
            case GameManager.GameState.MAINMENU:
                GameObject objMenu = GameObject.FindGameObjectWithTag("MainMenu");
                if(objMenu != null )
                {
                    Destroy(objMenu);
                }
                break;

			case GameManager.GameState.MISSIONSSCREEN:
                GameObject objMis = GameObject.FindGameObjectWithTag("MissionsScreen");
                if(objMis != null )
                {
                    Destroy(objMis);
                }
				break;

			case GameManager.GameState.RATEUS:
				GameObject ObjRt = GameObject.FindGameObjectWithTag("RateUs");
				if( ObjRt != null )
				{
					Destroy( ObjRt );
				}
                break;

			case GameManager.GameState.LEVELSETTINGS:
				GameObject objSettings = GameObject.FindGameObjectWithTag("settings");
				if( objSettings != null )
				{
					Destroy(objSettings);
				}
                break;

            case GameManager.GameState.REFILLENERGY:
				GameObject ref_Ent = GameObject.FindGameObjectWithTag( "RefillEnergy" );
				if( ref_Ent != null )
				{
					Destroy( ref_Ent );
				}
                break;

            case GameManager.GameState.LEVELEXIT:
				GameObject objLev = GameObject.FindGameObjectWithTag("LevelExit");
				if( objLev != null )
				{
					Destroy(objLev);
				}
				break;
				
            case GameManager.GameState.THANKYOU:
				GameObject objThn = GameObject.FindGameObjectWithTag("ThankyouScreen");
				if( objThn != null )
				{
					Destroy(objThn);
				}
                break;
				
            case GameManager.GameState.STORE:
				GameObject objStr = GameObject.FindGameObjectWithTag("Store");
				if( objStr != null )
				{
					Destroy(objStr);
				}
				break;

            case GameManager.GameState.BANKSCREEN:

				GameObject objBnk = GameObject.FindGameObjectWithTag("StoreMenu");
				if( objBnk != null )
				{
					Destroy(objBnk);
				}
				break;

			case GameManager.GameState.INVENTORYSCREEN:
				GameObject InventoreObject = GameObject.FindGameObjectWithTag("InventoryScreen");
				if( InventoreObject != null )
				{
					Destroy(InventoreObject);
				}
				break;
			
            case GameManager.GameState.PAUSED:
				GameObject objPau = GameObject.FindGameObjectWithTag("Paused");
				if( objPau != null  )
				{
					Destroy(objPau);
				}
				break;
				
			// Leaving the unlock-mission screen removes nothing.
			case GameManager.GameState.UNLOCKMISSION:
				break;

        }
    }
    
	/// <summary>
	/// Does nothing when no object carries the tag; otherwise it turns the UITexture back on and
	/// resets only z to 0, so the object must carry a UITexture.
	/// </summary>
	public void EnableBackground(){
		GameObject obj = GameObject.FindGameObjectWithTag("SubMenuBackground");
		if (obj != null) {
			obj.GetComponent<UITexture>().enabled = true;
            obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, 0);
		}
	}

}
