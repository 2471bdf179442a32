using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tutorial's GUI: shows the text of the player's current tutorial step, goes to the next step when the player
/// taps to continue (or ends the tutorial when skipped), and shows the additional in-game tips.
/// </summary>
public class TutorialSubMenu : SubMenuBase
{
	public GameObject tutorialStepInfoObject;
	public UILabel tutorialStepLabel;
	public UILabel tapToContinueLabel;
	
	public GameObject additionalInfoPopup;
	public UILabel additionalInfoLabel;
	
	public GameObject noBoardMessagesObject;
	
	// Set by the training menu: the button the player must press in the training step
	public GameObject trainRiflemanButtonObject;
	
	public bool infoPopupVisible;
	public bool multiSelectionDone;
	
	// The typewriter writes a tip in letter by letter
	public float typewriterLettersPerSecond = 40.0f;
	private string typewriterText = string.Empty;
	private float typewriterStartTime;
	private bool isTypewriterOn;
	
	private string[] randomNameFirstParts = { "Iron", "Steel", "Red", "Black", "Thunder", "Desert", "Storm", "Silver" };
	private string[] randomNameSecondParts = { "Wolves", "Eagles", "Legion", "Raiders", "Brigade", "Hammers", "Guard", "Tigers" };
	
	private float tutorialSubMenuLastClickTime;
	
	// The steps at which the player finishes the building that the step's part teaches (the steps that let a build be
	// finished now): the tutorial goes on once the building is there
	private static readonly Dictionary<TutorialStep, Base.BuildingType> buildingSteps = new Dictionary<TutorialStep, Base.BuildingType>
	{
		{ TutorialStep.MgTower7, Base.BuildingType.Turret }, { TutorialStep.GoldMine8, Base.BuildingType.OilWell },
		{ TutorialStep.SteelMill8, Base.BuildingType.SupplyFactory }, { TutorialStep.Barracks7, Base.BuildingType.Barracks },
		{ TutorialStep.Vault7, Base.BuildingType.Vault }, { TutorialStep.SteelYard6, Base.BuildingType.SupplyDepot }
	};
	
	public override void Init()
	{
		base.Init();
		ForceHideAdditionalInfoPopup();
		ShowCurrentStep();
	}
	
	void Update()
	{
		if (isTypewriterOn)
		{
			int letters = (int)((Time.realtimeSinceStartup - typewriterStartTime) * typewriterLettersPerSecond);
			if (letters >= typewriterText.Length)
			{
				additionalInfoLabel.text = typewriterText;
				isTypewriterOn = false;
			}
			else
			{
				additionalInfoLabel.text = typewriterText.Substring(0, Math.Max(0, letters));
			}
		}
	}
	
	#region Steps
	// Shows the text of the current step while the tutorial runs, hides it after
	public void ShowCurrentStep()
	{
		Tutorial tutorial = GVar.Instance.user.tutorial;
		if (tutorial.tutorialStatus != TutorialStatus.Started)
		{
			tutorialStepInfoObject.SetActive(false);
			return;
		}
		
		tutorialStepInfoObject.SetActive(true);
		tutorialStepLabel.text = LocalizationHelper.GetTutorialStepText(tutorial.currentStep);
		tapToContinueLabel.text = TextManager.GetText("TUTORIAL_TAP_TO_CONTINUE");
		parentScript.DoTutorialHUDHidings(tutorial.currentStep);
	}
	
	public void TutorialContinueClicked()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref tutorialSubMenuLastClickTime))
		{
			return;
		}
		Base.BuildingType building;
		if (buildingSteps.TryGetValue(GVar.Instance.user.tutorial.currentStep, out building) && GVar.Instance.playerBase.CountBuildingsOfType(building) == 0)
		{
			return;
		}
		GVar.Instance.user.tutorial.GoToNextPhase();
		ShowCurrentStep();
	}
	
	public void TutorialSkipClicked()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref tutorialSubMenuLastClickTime))
		{
			return;
		}
		GVar.Instance.user.tutorial.EndTutorial();
		ShowCurrentStep();
	}
	
	// The back button of Android taps the step away as a tap does
	public void HandleAndroidBackButton()
	{
		TutorialContinueClicked();
	}
	#endregion Steps
	
	#region Additional tips
	public void ShowAdditionalIngameTip(AdditionalInGameTip tip, bool withTypewriter, float delay)
	{
		ShowAdditionalInfoPopup(TextManager.GetText("ADDITIONAL_TIP_" + tip.ToString()), withTypewriter, delay);
	}
	
	public void ShowJoinAnAllianceTipInAllianceWarSubmenu()
	{
		ShowAdditionalInfoPopup(TextManager.GetText("ADDITIONAL_TIP_JoinAnAlliance"), true, 0.5f);
	}
	
	private void ShowAdditionalInfoPopup(string text, bool withTypewriter, float delay)
	{
		infoPopupVisible = true;
		typewriterText = text;
		additionalInfoLabel.text = withTypewriter ? string.Empty : text;
		isTypewriterOn = withTypewriter;
		typewriterStartTime = Time.realtimeSinceStartup + delay;
		additionalInfoPopup.SetActive(true);
	}
	
	public void ForceHideAdditionalInfoPopup()
	{
		infoPopupVisible = false;
		isTypewriterOn = false;
		additionalInfoPopup.SetActive(false);
	}
	
	public void HideAdditionalInfoPopupIfTypewriterIsOn()
	{
		if (isTypewriterOn)
		{
			ForceHideAdditionalInfoPopup();
		}
	}
	#endregion Additional tips
	
	public void ShowNoBoardMessagesInBoard(bool show)
	{
		noBoardMessagesObject.SetActive(show);
	}
	
	// A name to offer when the player creates an alliance
	public string getRandomName()
	{
		return randomNameFirstParts[UnityEngine.Random.Range(0, randomNameFirstParts.Length)] + " " + randomNameSecondParts[UnityEngine.Random.Range(0, randomNameSecondParts.Length)];
	}
}
