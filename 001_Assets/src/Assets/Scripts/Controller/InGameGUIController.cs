using UnityEngine;

public partial class InGameGUIController : MonoBehaviour
{
	public enum InGameGUIState
	{
		Nothing,
		Basic,
		Shop,
		TrainInfantry,
		Battle,
		BuildingInfo,
		VisitOtherBase,
		BuildingUpgrade,
		FindMatch,
		SelectDefenceUnit,
		Develop,
		Alliance,
		AllianceWar,
		Achievements,
		BattleLog,
		TopList,
		WarStartedEnded,
		Friends,
		Settings,
		TutorialFakeBattle,
		Replay,
		Credits,
		RankTimer,
		AllianceInfo,
		Reinforce,
		LevelUp,
		DiscountInfo,
		DebugButtons,
		WatchVideo,
		FacebookLike,
		Announcement,
		DailyTasks,
		Research,
		Editor,
		MothCardSell,
		NoActionTips,
		BagMenu,
		SpItemUse,
		EventMenu,
		VipTimeout,
	};
	
	public enum ContextMenuButtonAction
	{
		Nothing,
		Info,
		Destruct,
		Upgrade,
		Harvest,
		Train,
		FinishUpgradeNow,
		FinishBuildNow,
		FinishDestructNow,
		Boost,
		SelectDefence,
		Develop,
		Alliance,
		AllianceWar,
		Rearm,
		RearmAll,
		CancelBuild,
		CancelUpgrade,
		CancelDestruct,
		SellDecoration,
		Reinforce,
		SelectShootMode,
		Reload,
		ReloadAll,
		Research,
	};
	
	public void OpenRechageShop()
	{
		if(GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
			return;
		// Shares mainHudLastClickTime with VipButtonClicked, so a rapid click on either button
		// also blocks the other until the click interval passes.
		if (GUIHelper.IsGoodClickTimeFor (ref mainHudLastClickTime)) 
		{//防止多次快速点击
			//if touch clicker selected any building, should reposition it before opening new GUI
			if (ControllerHelper.touchClicker != null)
				ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();	
			PressCancelIfOkAndCancelIsOpen ();
			// The Shop state is entered first and the Treasure category is selected afterwards, so
			// the shop opens on that category.
			ChangeStateTo (InGameGUIState.Shop);
			shopSubMenu.SwapToCategory(ShopSubMenu.ShopCategories.Treasure);
		}
	}

	/// <summary>
	/// Uses the same guards as OpenRechageShop: nothing happens while the tutorial is started, and
	/// clicks too close together are ignored.
	/// </summary>
	public void VipButtonClicked()
	{
		if(GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
			return;
		if(GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime))
		{
			if(ControllerHelper.touchClicker != null)
				ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();
			PressCancelIfOkAndCancelIsOpen();
			ChangeStateTo(InGameGUIState.MothCardSell);
		}
	}

	/// <summary>
	/// Switches to VipTimeout only when VipTimeoutMenu is assigned; otherwise the current state is
	/// kept.
	/// </summary>
	void showRemoveVipYard(){
		if(VipTimeoutMenu != null){
			ChangeStateTo(InGameGUIController.InGameGUIState.VipTimeout);
		}
	}
	public void doStartEveryday(){
		// Both conditions must hold: for example, a value of 3 from getDayCountMonthCardLast opens
		// MothCardSell, while 4 does not.
		if(GVar.Instance.user.avalableVip () && GVar.Instance.user.getDayCountMonthCardLast() < 4) {
			ChangeStateTo (InGameGUIController.InGameGUIState.MothCardSell);
		}
	}
}
