/*
 * Tracks a player's progress through an ordered sequence of tutorial steps, with public fields
 * holding the status, current step and one-time bonus flags. StartTutorial sets the first step,
 * and GoToNextPhase advances one step at a time, reporting each step to analytics and, when
 * loading from the network, to the server. Certain steps grant resources once, guarded by flags.
 * Reaching Ended, or calling EndTutorial, marks the tutorial finished and restores HUD layout
 * through MoveHUDElementsBackAfterTutorial. JumpBackToStep rewinds without granting bonuses or
 * touching the HUD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


[Serializable]
public class Tutorial
{
	public TutorialStatus tutorialStatus;
	public TutorialStep currentStep;
	public int tapAndHoldTutorial;
	public bool isMultiselectShown;
	public bool isTapAndHoldShowed;
	public bool goldMineBonusGiven;
	public bool troopsBonusGiven;
	public bool vaultBonusGiven;
	public bool steelYardBonusGiven;
	
	/// <summary>
	/// Reset by StartTutorial and by each advance, so it marks when the current step began.
	/// </summary>
	private DateTime currentStepStartTime = DateTime.UtcNow;
	
	public Tutorial()
	{
	}
	
	public void StartTutorial()
	{
		tutorialStatus = TutorialStatus.Started;
		currentStep = TutorialStep.Step1;	
		currentStepStartTime = DateTime.UtcNow;
	}
	
	public void GoToNextPhase()
	{
		// A step whose numeric value is 92 or more is never advanced, and the method returns
		// before anything is sent, logged or granted.
		if ((int)currentStep >= 92) return;
		currentStepStartTime = DateTime.UtcNow;
		// The server is told before the local step changes, and the command carries 0 rather than
		// a step number.
		if (GVar.Instance.loadFromNet)
			NetClient.SendCommand("GoToNextTutorialStep", 0);

		// Advancing adds one to the enum's numeric value, so the declaration order of TutorialStep
		// defines the tutorial order.
		currentStep = currentStep + 1;
		
		Statistics.sendSuc(Statistics.MainID_Guard, currentStep.ToString(), string.Empty);
		Dictionary<string, object> paramMap = new Dictionary<string, object>();
		paramMap.Add(Statistics.MainID_Guard, currentStep.ToString());
		TalkingDataGA.OnEvent(Statistics.MainID_Guard, paramMap);
		
		// Reaching Ended moves battle rank children up by 57 or 115 units, while
		// MoveHUDElementsBackAfterTutorial moves medal children down by the same amount. The early
		// return skips every bonus check below.
		if (currentStep == TutorialStep.Ended) 
		{
			tutorialStatus = TutorialStatus.Finished;
			MoveHUDElementsBackAfterTutorial();
			
			for (int i = 0; i < ControllerHelper.inGameGUIController.battleRankParent.transform.childCount; i++)
			{
				if(AspectRatioHelper.IsUIRootIphoneHeight())
	            	ControllerHelper.inGameGUIController.battleRankParent.transform.GetChild(i).localPosition += new Vector3(0, 57, 0);
				else
  	          		ControllerHelper.inGameGUIController.battleRankParent.transform.GetChild(i).localPosition += new Vector3(0, 115, 0);
			}
			
			ControllerHelper.inGameGUIController.DoTutorialHUDHidings(TutorialStep.Ended);
			return;
		}
		
		// Each bonus flag makes its grant happen once, even if JumpBackToStep rewinds and the step
		// is reached again.
		if (currentStep == TutorialStep.Resources1 && goldMineBonusGiven == false)
		{
			// unserious hack which give you gold from the past
			GVar.Instance.playerBase.GetBuildingWithId(103).lastTimeHarvested = GVar.Instance.timestamp - (new System.TimeSpan(1, 30, 0));
			goldMineBonusGiven = true;
		}
		
		if (currentStep == TutorialStep.BuildTroops4 && troopsBonusGiven == false)
		{
			// give you extra 320 supply points
			GVar.Instance.user.GiveResource(new GameResource(320, GameResource.ResourceType.Supplies));
			Statistics.sendSuc(Statistics.MainID_GetRes, Statistics.SubID_Guard_Troop, "|" + GameResource.ResourceType.Supplies.ToString() + "|320");
			troopsBonusGiven = true;
		}
		
		// The coin bonus is the smaller of max coin storage and remaining collectable coins. For
		// example, with storage 1000 and 400 still collectable, it grants 400.
		if (currentStep == TutorialStep.SteelYard1 && vaultBonusGiven == false)
		{
			// give you coins you would get for building a vault after the vault tutorial
			GameResource bonusVault = new GameResource(Math.Min(GVar.Instance.playerBase.maxCoinsStorage, GVar.Instance.user.HowMuchCanStillCollect(GameResource.ResourceType.Coins)), GameResource.ResourceType.Coins);
			
			GVar.Instance.user.GiveResource(bonusVault);
			Statistics.sendSuc(Statistics.MainID_GetRes, Statistics.SubID_Guard_CoinVault, "|" + bonusVault.type.ToString() + "|" + bonusVault.amount);
			vaultBonusGiven = true;
		}
		
		if (currentStep == TutorialStep.Name1 && steelYardBonusGiven == false)
		{
			// and the same for building a steel yard after the steel yard tutorial
			GameResource bonusSteelYard = new GameResource(Math.Min(GVar.Instance.playerBase.maxSupplyStorage, GVar.Instance.user.HowMuchCanStillCollect(GameResource.ResourceType.Supplies)), GameResource.ResourceType.Supplies);
			GVar.Instance.user.GiveResource(bonusSteelYard);
			Statistics.sendSuc(Statistics.MainID_GetRes, Statistics.SubID_Guard_SteelYard, "|" + bonusSteelYard.type.ToString() + "|" + bonusSteelYard.amount);
			steelYardBonusGiven = true;
		}
	}

	/// <summary>
	/// Sets the step directly, without resetting the step start time or any bonus flag. Unlike
	/// GoToNextPhase, it sends the step's number to the server after the local change.
	/// </summary>
	public void JumpBackToStep(TutorialStep step)
	{
		currentStep = step;
	
		Statistics.sendSuc(Statistics.MainID_GuardBack, currentStep.ToString(), string.Empty);
		Dictionary<string, object> paramMap = new Dictionary<string, object>();
		paramMap.Add(Statistics.MainID_GuardBack, currentStep.ToString());
		TalkingDataGA.OnEvent(Statistics.MainID_GuardBack, paramMap);
		
		if (GVar.Instance.loadFromNet)
			NetClient.SendCommand("JumpBackToTutorialStep", (int)step);
	}

	/// <summary>
	/// Unlike reaching Ended through GoToNextPhase, this path does not shift the battle rank
	/// children. It also restarts the no-action timer.
	/// </summary>
	public void EndTutorial()
	{
		currentStep = TutorialStep.Ended;
		tutorialStatus = TutorialStatus.Finished;
		MoveHUDElementsBackAfterTutorial();

		if (GVar.Instance.loadFromNet)
			NetClient.SendCommand("DebugEndTutorial", 0);
		
		ControllerHelper.inGameGUIController.startNoActionTimer();
	}

	public void MoveHUDElementsBackAfterTutorial()
	{
		// On an iPhone-height UI root the shift is 57 units, otherwise 115, mirroring the battle
		// rank move in GoToNextPhase.
		for (int i = 0; i < ControllerHelper.inGameGUIController.medalsParent.transform.childCount; i++)
		{
			if(AspectRatioHelper.IsUIRootIphoneHeight())
	            ControllerHelper.inGameGUIController.medalsParent.transform.GetChild(i).localPosition -= new Vector3(0, 57, 0);
			else
  	          ControllerHelper.inGameGUIController.medalsParent.transform.GetChild(i).localPosition -= new Vector3(0, 115, 0);
		}
		ControllerHelper.inGameGUIController.DoTutorialHUDHidings(TutorialStep.Ended);
		ControllerHelper.inGameGUIController.SetHudForAlliance(false);
	}
}
