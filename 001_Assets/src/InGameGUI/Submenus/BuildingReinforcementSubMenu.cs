/*
 * Fills the armour reinforcement sub menu for one building and carries out the reinforce action
 * when its button is pressed. DoReinforceButtonAction has to run first because it stores the
 * building in lastBuilding, which the click handler reads. A success closes the menu and updates
 * the building's ground. A coin or supply shortage opens the finish-with-medals popup priced by
 * the deficit. An engineer shortage offers to finish the cheapest construction, or else the
 * cheapest obstacle removal, with any resource deficit added to the medal price. Both buttons
 * share one click-time throttle.
 */
using UnityEngine;

public class BuildingReinforcementSubMenu : SubMenuBase
{
	public UILabel					reinforceTopic;
	public UILabel					reinforceBody;
	public UILabel					progressBarLabel;
	public Transform				progressBar;
	public GameObject				buildingIconParent;
	public UILabel					reinforceCost;
    public GameObject               attentionParent;
	
	/// <summary>
	/// Set by DoReinforceButtonAction and read by every later button handler; it stays null until
	/// the menu has been filled once.
	/// </summary>
	private BuildingBase			lastBuilding;
	/// <summary>
	/// Passed by ref to GUIHelper.IsGoodClickTimeFor from both button handlers, so a click on
	/// either button throttles the other.
	/// </summary>
	private float					buildingReinforceLastClickTime;
	
	private void Start()
	{
	}
	
	
	private void Update()
	{
	}
	
	public void DoReinforceButtonAction( BuildingBase ourTargetBuilding )
	{
		lastBuilding = ourTargetBuilding;
		
		// construct current level icon (sprite)
		byte nextArmourLevel = (byte)(ourTargetBuilding.armourLevel + 1);
		
		GUIHelper.ChangeToAsianFontIfNeeded( reinforceTopic, parentScript.asianFontLoader.LoadCorrectAsianFont() );
		// The topic shows the level the building would reach, which is armourLevel + 1 cast to
		// byte; a building at armour level 3 shows 4.
		reinforceTopic.text = string.Format( TextManager.GetText("REINFORCEMENT_TOPIC"), nextArmourLevel ).ToUpper();
			
		// Removes the icon from the previous opening so icons do not pile up; the new icon is
		// renamed "icon" below so that the next call can find it.
		if( buildingIconParent.transform.Find("icon") != null )
		{	
			Destroy( buildingIconParent.transform.Find("icon").gameObject );
		}
			
		GameObject icon = Functions.InstantiateBuildingToUI( Vector3.zero, ourTargetBuilding.buildingType, ourTargetBuilding.level, false );
		
		if( icon != null )
		{
			icon.name = "icon";
			// The prefab's local scale is saved and reapplied because setting transform.parent
			// keeps the world scale, which changes the local scale.
			Vector3 scale = icon.transform.localScale;
			icon.transform.parent = buildingIconParent.transform;
			icon.transform.localPosition = Vector3.zero;
			icon.transform.localScale = scale;
			// Scaling multiplies: the final scale is the prefab scale times
			// scaleFactorBuildingInfoUISprite, times the phone factors applied below.
			icon.transform.localScale *= GVar.Instance.scaleFactorBuildingInfoUISprite;
			
			if( icon.transform.Find("Part_Glow_Info") != null )
			{
				icon.transform.Find("Part_Glow_Info").gameObject.SetActive( true );	
			}
			
			// With an iPhone-height UI root the icon is raised to y = 25. An HQ is moved a further
			// (10, 15), ending at (10, 40, 0), and scaled by 1.3 instead of the generic iPhone
			// factor. Every icon is then scaled by phonePadHeightRatio.
			if( AspectRatioHelper.IsUIRootIphoneHeight() == true )
			{
				icon.transform.localPosition = new Vector3(0, 25, 0);
				if( ourTargetBuilding.buildingType == Base.BuildingType.HQ )
				{
					icon.transform.localPosition += new Vector3(10f, 15f, 0f);
					icon.transform.localScale *= 1.3f;
				}
				else
				{
					icon.transform.localScale *= GVar.Instance.scaleFactorBuildingInfoAndUpgradeIphone;
				}
				
				icon.transform.localScale *= AspectRatioHelper.phonePadHeightRatio;
			}
		}
		
		// progress bar fill amount calculations
		int currentBarVal = GVar.Instance.GetBuildingArmourPoints( ourTargetBuilding.armourLevel );
		// The label shows the current points plus the coloured gain; with 500 current and 800 next
		// points it reads "500 + 300".
		int nextBarVal = GVar.Instance.GetBuildingArmourPoints( nextArmourLevel );
		// The armour points of level 20 serve as the full-scale value of the six-part bar.
		int maxBarVal = GVar.Instance.GetBuildingArmourPoints( 20 );
		
		GUIHelper.ChangeToAsianFontIfNeeded( progressBarLabel, parentScript.asianFontLoader.LoadCorrectAsianFont() );
		progressBarLabel.text = TextManager.GetText("REINFORCEMENT_COLON") + " " + StringHelper.GetSpaceToResourceAmount(currentBarVal) +  ColorHelper.ColorToNguiHex(ColorHelper.reinforcementBlue) + " + "  +  StringHelper.GetSpaceToResourceAmount( (nextBarVal-currentBarVal) );		
		GUIHelper.UpdateSixPartUgradeBar(progressBar, (float)currentBarVal, (float)nextBarVal, (float)maxBarVal);
		
		// armourpoints of next level and icon of resource sprite
		GameResource nextArmourPrice = ourTargetBuilding.GetNextArmourUpdateCost();
		
        // When the HQ level needed for the next armour level is missing, the attention text names
        // that level, the body is cleared and the cost button is greyed out. The "_grey" check in
        // the atlas name stops an already greyed atlas from being converted a second time. The
        // button is disabled together with that atlas swap.
        if( GVar.Instance.GetCurrentBase().IsBuildingArmourUpgradePrerequisiteMet( GVar.Instance.GetBuildingArmourHqLevelRequirement(nextArmourLevel)) == false )
        {
            attentionParent.SetActive( true );
            attentionParent.transform.Find("AttentionText").GetComponent<UILabel>().text = TextManager.GetText("HQ_UPGRADE_REQUIRED") + GVar.Instance.GetBuildingArmourHqLevelRequirement(nextArmourLevel) + "!";
            reinforceBody.text = string.Empty;
			if( reinforceCost.transform.parent.Find("Background").GetComponent<UISprite>().atlas.name.Contains("_grey") == false )
			{
				reinforceCost.transform.parent.Find("Background").GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal( reinforceCost.transform.parent.Find("Background").GetComponent<UISprite>().atlas );
				reinforceCost.transform.parent.GetComponent<UIButton>().isEnabled = false;
			}
			
			// The cost is still shown in this case, but without a colour code.
			reinforceCost.text =  StringHelper.GetSpaceToResourceAmount( nextArmourPrice.amount ) + nextArmourPrice.GetTypeNguiIcon();
        }
        else
        {
			attentionParent.SetActive( false );
			reinforceBody.text = TextManager.GetText("REINFORCEMENT_BODY");
			
			// Undoes any earlier greying by copying the normal atlas from the "Sprite - 1 BG"
			// sprite under targetParent, and enables the button again.
			reinforceCost.transform.parent.Find("Background").GetComponent<UISprite>().atlas = targetParent.transform.Find("Sprite - 1 BG").GetComponent<UISprite>().atlas;
			reinforceCost.transform.parent.GetComponent<UIButton>().isEnabled = true;
			
			string colorCode = string.Empty;
			// The cost gets a red NGUI colour prefix only when the user cannot afford it;
			// otherwise no prefix is added.
			if( GVar.Instance.user.CanAfford(nextArmourPrice) == false )
			{
				colorCode = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
			}
			
			reinforceCost.text = colorCode + StringHelper.GetSpaceToResourceAmount( nextArmourPrice.amount ) + nextArmourPrice.GetTypeNguiIcon();
        }
	}
	
	public void ReinforceBuildingButtonClicked()
	{
		// Returns at once if this click comes too soon after the last click on either button of
		// this menu.
		if( GUIHelper.IsGoodClickTimeFor( ref buildingReinforceLastClickTime ) == false )	return;
		
		// Acts on the building that DoReinforceButtonAction stored, so that method must have run
		// before this one.
		ActionResult result = lastBuilding.DoOneLevelArmourUpgrade();
		
		if( result == ActionResult.Success )
		{
			parentScript.ShowParticleEffectAfterContextMenuShow();
			ActualReinforceCloseAction();
			
			// The ground is refreshed by building id so that it matches the new armour level.
			ControllerHelper.buildingController.SetBuildingGroundRelatedToArmorLevel( lastBuilding.id );
		}
		else if( result == ActionResult.NotEnoughCoins )
		{
			parentScript.ShowFinishWithMedalsPopup(true);
			parentScript.ChangeStateTo( InGameGUIController.InGameGUIState.Basic );
			parentScript.ShowContextMenu(true);
			
			// The deficit is the price minus the coins held; a price of 1200 with 900 coins gives
			// 300, which is then converted to medals. The action is registered with the flag
			// false.
			int amountNeed = lastBuilding.GetNextArmourUpdatePrice()-GVar.Instance.user.coins;
			int medalsToComplete = Functions.CalculateResourcesToMedals(amountNeed);
			parentScript.finishWithMedalsPopup.SetNotEnoughCoins(amountNeed, medalsToComplete);
			
			parentScript.finishWithMedalsPopup.SetArmourLevelIncreaseAction(lastBuilding, new GameResource( amountNeed, GameResource.ResourceType.Coins ), false);
		}
		else if( result == ActionResult.NotEnoughSupplies )
		{
			parentScript.ShowFinishWithMedalsPopup(true);
			parentScript.ChangeStateTo( InGameGUIController.InGameGUIState.Basic );
			parentScript.ShowContextMenu(true);
			
			// Same as the coin case, with the deficit taken against supplies.
			int amountNeed = lastBuilding.GetNextArmourUpdatePrice()-GVar.Instance.user.supplies;
			int medalsToComplete = Functions.CalculateResourcesToMedals(amountNeed);
			parentScript.finishWithMedalsPopup.SetNotEnoughSupplies(amountNeed, medalsToComplete);
			
			parentScript.finishWithMedalsPopup.SetArmourLevelIncreaseAction(lastBuilding, new GameResource( amountNeed, GameResource.ResourceType.Supplies ), false);
		}
		else if( result == ActionResult.NotEnoughEngineers )
		{
			// To build the building the engineer is needed first
			BuildingBase cheapestEngineerBuildingToFinish = GVar.Instance.playerBase.GetCheapestToFinishBuildingUnderConstruction();
			
			// A building under construction is preferred. Only when there is none does the code
			// fall back to a destroyable, and if that is also null no popup opens.
			if( cheapestEngineerBuildingToFinish != null )
			{
				parentScript.ShowFinishWithMedalsPopup(true);
				parentScript.ChangeStateTo( InGameGUIController.InGameGUIState.Basic );
				parentScript.ShowContextMenu(true);
				
				int medalsForOtherConstruction = 0;
				
				// The medal price comes from the time left on the build, or on the upgrade; it
				// stays 0 if neither is under work.
				if( cheapestEngineerBuildingToFinish.IsBuildingUnderWork() == true )
				{
					medalsForOtherConstruction = GVar.Instance.ConvertTimeToMedals( cheapestEngineerBuildingToFinish.GetBuildTimeRemaining() );
				}
				else if( cheapestEngineerBuildingToFinish.IsUpgradeUnderWork() == true )
				{
					medalsForOtherConstruction = GVar.Instance.ConvertTimeToMedals( cheapestEngineerBuildingToFinish.GetUpgradeTimeRemaining() );
				}
				
				parentScript.finishWithMedalsPopup.SetNewTopicText(TextManager.GetText("ALL_ENGINEERS_ARE_BUSY"));
				parentScript.finishWithMedalsPopup.SetNewBodyText( TextManager.GetText("ALL_ENGINEERS_ARE_BUSY_BUILDING_DESCRIPTION") );
				parentScript.finishWithMedalsPopup.SetNewButtonText( StringHelper.GetSpaceToResourceAmount(medalsForOtherConstruction) +  StringHelper.medalsTag );
				parentScript.finishWithMedalsPopup.SetCompletePreviousAction( cheapestEngineerBuildingToFinish );
				
				// The branch is picked by the type of GetUpgradeCost(), while the deficit uses
				// GetNextArmourUpdatePrice(). If the type is neither coins nor supplies, no armour
				// action is registered.
				if( lastBuilding.GetUpgradeCost().type == GameResource.ResourceType.Coins )
				{
					int amountNeed = lastBuilding.GetNextArmourUpdatePrice()-GVar.Instance.user.coins;
					
					// Negative deficits are clamped to 0 so an affordable cost adds no medals and
					// passes 0 to the action.
					if( amountNeed < 0 )	amountNeed = 0;
					
					if( amountNeed > 0 )
					{
						// The resource deficit is added to the construction price: 40 medals for
						// construction plus the medals for a 300-coin deficit. The body and button
						// text are then replaced to show the combined cost.
						medalsForOtherConstruction += Functions.CalculateResourcesToMedals( amountNeed );
						parentScript.finishWithMedalsPopup.SetNewBodyText( string.Format( TextManager.GetText("NOT_ENOUGH_COINS_DESCRIPTION_2"), StringHelper.GetSpaceToResourceAmount( amountNeed ) ) );
						parentScript.finishWithMedalsPopup.SetNewButtonText( StringHelper.GetSpaceToResourceAmount(medalsForOtherConstruction) +  StringHelper.medalsTag ) ;
					}
					// The action is registered with the flag true, unlike the direct shortage
					// branches above.
					parentScript.finishWithMedalsPopup.SetArmourLevelIncreaseAction(lastBuilding, new GameResource( amountNeed, GameResource.ResourceType.Coins ), true);
				}
				else if( lastBuilding.GetUpgradeCost().type == GameResource.ResourceType.Supplies )
				{
					int amountNeed = lastBuilding.GetNextArmourUpdatePrice()-GVar.Instance.user.supplies;
					
					if( amountNeed < 0 )	amountNeed = 0;
					
					if( amountNeed > 0 )
					{
						medalsForOtherConstruction += Functions.CalculateResourcesToMedals( amountNeed );
						parentScript.finishWithMedalsPopup.SetNewBodyText( string.Format( TextManager.GetText("NOT_ENOUGH_STEEL_DESCRIPTION_2"), StringHelper.GetSpaceToResourceAmount( amountNeed ) ) );
						parentScript.finishWithMedalsPopup.SetNewButtonText( StringHelper.GetSpaceToResourceAmount(medalsForOtherConstruction) +  StringHelper.medalsTag ) ;
					}
					parentScript.finishWithMedalsPopup.SetArmourLevelIncreaseAction(lastBuilding, new GameResource( amountNeed, GameResource.ResourceType.Supplies ), true);
				}
				
			}
			else
			{	
				// This fallback runs only when no building under construction is available to
				// finish.
				DestroyableBase cheapestDestroyableToFinish = GVar.Instance.playerBase.GetCheapestToFinishDestroyable();
				
				if( cheapestDestroyableToFinish != null )
				{
					parentScript.ShowFinishWithMedalsPopup(true);
					parentScript.ChangeStateTo( InGameGUIController.InGameGUIState.Basic );
					parentScript.ShowContextMenu(true);
					
					// The medal price comes from the destruction time left on the obstacle; any
					// resource deficit is added below as in the building case.
					int medalsForDestruction = GVar.Instance.ConvertTimeToMedals( cheapestDestroyableToFinish.GetDestructTimeRemaining() );
					parentScript.finishWithMedalsPopup.SetNewTopicText(TextManager.GetText("ALL_ENGINEERS_ARE_BUSY"));
					parentScript.finishWithMedalsPopup.SetNewBodyText( TextManager.GetText("ALL_ENGINEERS_ARE_BUSY_OBSTACLE_DESCRIPTION") );
					parentScript.finishWithMedalsPopup.SetNewButtonText( StringHelper.GetSpaceToResourceAmount(medalsForDestruction) +  StringHelper.medalsTag ) ;
					parentScript.finishWithMedalsPopup.SetCompletePreviousDestroyable( cheapestDestroyableToFinish );
					
					// Same coin and supply pattern as the construction branch, using the "_3"
					// description texts.
					if( lastBuilding.GetUpgradeCost().type == GameResource.ResourceType.Coins )
					{
						int amountNeed = lastBuilding.GetNextArmourUpdatePrice()-GVar.Instance.user.coins;
						
						if( amountNeed < 0 )	amountNeed = 0;
						
						if( amountNeed > 0 )
						{
							medalsForDestruction += Functions.CalculateResourcesToMedals( amountNeed );
							parentScript.finishWithMedalsPopup.SetNewBodyText( string.Format( TextManager.GetText("NOT_ENOUGH_COINS_DESCRIPTION_3"), StringHelper.GetSpaceToResourceAmount( amountNeed ) ) );
							parentScript.finishWithMedalsPopup.SetNewButtonText( StringHelper.GetSpaceToResourceAmount(medalsForDestruction) +  StringHelper.medalsTag ) ;
						}
						parentScript.finishWithMedalsPopup.SetArmourLevelIncreaseAction(lastBuilding, new GameResource( amountNeed, GameResource.ResourceType.Coins ), true);
					}
					else if( lastBuilding.GetUpgradeCost().type == GameResource.ResourceType.Supplies )
					{
						int amountNeed = lastBuilding.GetNextArmourUpdatePrice()-GVar.Instance.user.supplies;
						
						if( amountNeed < 0 )	amountNeed = 0;
						
						if( amountNeed > 0 )
						{
							medalsForDestruction += Functions.CalculateResourcesToMedals( amountNeed );
							parentScript.finishWithMedalsPopup.SetNewBodyText( string.Format( TextManager.GetText("NOT_ENOUGH_STEEL_DESCRIPTION_3"), StringHelper.GetSpaceToResourceAmount( amountNeed ) ) );
							parentScript.finishWithMedalsPopup.SetNewButtonText( StringHelper.GetSpaceToResourceAmount(medalsForDestruction) +  StringHelper.medalsTag ) ;
						}
						parentScript.finishWithMedalsPopup.SetArmourLevelIncreaseAction(lastBuilding, new GameResource( amountNeed, GameResource.ResourceType.Supplies ), true);
					}
				}
			}
		}
	}
	
	public void CloseBuildingReinforceButtonClicked()
	{
		// Uses the same shared timestamp as the reinforce button.
		if( GUIHelper.IsGoodClickTimeFor( ref buildingReinforceLastClickTime ) == false )	return;
		
		ActualReinforceCloseAction();
	}
	
	/// <summary>
	/// Closing is shared by the close button and a successful reinforce. It returns the GUI to the
	/// Basic state and shows the context menu and the building text again.
	/// </summary>
	private void ActualReinforceCloseAction()
	{
		parentScript.ChangeStateTo( InGameGUIController.InGameGUIState.Basic );
		parentScript.ShowContextMenu(true);
        parentScript.ShowBuildingText(true);
	}
}
