/*
 * Drives the daily missions screen: three task cards, an overall progress bar, a blueprint prize
 * and a mission timer, or a cooldown countdown while new missions are pending. The first
 * PopulateSubMenu runs InitIfNeeded, which localizes labels, clones the one card in the prefab
 * into three spread side by side, and subscribes to unit-training and card-develop events.
 * PopulateSubMenu reads the user's mission state and tasks from GVar.Instance and redraws
 * everything. It is rerun by those game events, after a task claim, and from Update once the
 * server-received callback has set menuNeedsUpdate. Closing clears isThisMenuVisible, which gates
 * the Update and event-handler redraws, and removes the server callback.
 */
using System;
using Assets._Scripts.Misc.Extensions;
using UnityEngine;


public class DailyTasksSubMenu : SubMenuBase
{
    /// <summary>
    /// Particle prefabs spawned at a task's claim button: the tokens one is the default, and the
    /// medals one replaces it when the reward type is Medals.
    /// </summary>
    public GameObject claimParticleTokensEffectGameObject;
    public GameObject claimParticleMedalsEffectGameObject;
    /// <summary>
    /// Prefabs for the ClaimDaily effect, picked by the blueprint prize type; the blue one is the
    /// default and the others replace it for Red, Green and Gold.
    /// </summary>
    public GameObject claimParticleBlueprint;
    public GameObject claimParticleRedprint;
    public GameObject claimParticleGreenprint;
    public GameObject claimParticleGoldprint;

    /// <summary>
    /// Last accepted click time, shared by the close, task-claim and daily-claim buttons, so
    /// GUIHelper.IsGoodClickTimeFor throttles a click on any of them against the others.
    /// </summary>
    private float dailyTasksSubMenuLastClickTime;

    /// <summary>
    /// Built once in InitIfNeeded; card i shows currentDailyMissionTasks[i] and is named "TaskCard
    /// i+1", which ClaimTaskButtonClicked parses back into i.
    /// </summary>
    private GameObject[] taskCards;
    private bool firstTimeInitDone;
    /// <summary>
    /// Set by PopulateSubMenu and cleared by ActualCloseAction; Update, the event handlers and the
    /// debug buttons only act while it is true.
    /// </summary>
    private bool isThisMenuVisible;
    /// <summary>
    /// Set by MenuNeedsRefresh from the server callback, so the redraw is deferred to the next
    /// Update instead of running inside the callback.
    /// </summary>
    private bool menuNeedsUpdate;
    private UILabel timeOutText;
    /// <summary>
    /// Must equal the three cards built in InitIfNeeded; PopulateSubMenu draws tasks only when
    /// exactly this many are present.
    /// </summary>
    private readonly int maxNumberOfTasks = 3;
    /// <summary>
    /// Gap added between card backgrounds: 6 when the UI root has iPhone height, otherwise 10.
    /// </summary>
    private int spaceBetweenCards
    {
        get
        {
            return AspectRatioHelper.IsUIRootIphoneHeight() ? 6 : 10;
        }
        
    }

    void Start()
    {
    }

    void Update()
    {
        // A pending server refresh is ignored while the menu is hidden and stays set until the
        // next PopulateSubMenu clears it.
        if (this.isThisMenuVisible && this.menuNeedsUpdate)
        {
            PopulateSubMenu();
        }
    }

    /// <summary>
    /// One-time setup; every later call returns at once because firstTimeInitDone stays true.
    /// </summary>
    void InitIfNeeded()
    {
        if (this.firstTimeInitDone)
        {
            return;
        }

        // Runs before the cards are cloned, so the localized claim and progress labels of TaskCard
        // 1 are copied into cards 2 and 3.
        LocalizeElementsNeeded();

        // get cards
        GameObject TaskCard1 = this.targetParent.transform.Find("TaskCard 1").gameObject;
        // Both clones start at TaskCard 1's position; card 1 then moves left and card 3 right,
        // which leaves card 2 in the middle.
        GameObject TaskCard2 = NGUITools.AddChild(TaskCard1.transform.parent.gameObject, TaskCard1);
        TaskCard2.name = "TaskCard 2";
        TaskCard2.transform.localPosition = TaskCard1.transform.localPosition;
        GameObject TaskCard3 = NGUITools.AddChild(TaskCard1.transform.parent.gameObject, TaskCard1);
        TaskCard3.name = "TaskCard 3";
        TaskCard3.transform.localPosition = TaskCard1.transform.localPosition;

        // spread cards
        float offsetBetween2CardCenters = TaskCard1.transform.Find("BG").localScale.x * TaskCard1.transform.Find("BG").GetComponent<UISprite>().width + spaceBetweenCards;
        // The offset is the BG sprite's width times its x scale plus the gap; e.g. width 200,
        // scale 1, gap 10 gives 210, so card centres end at -210, 0 and +210 from the original
        // spot.
        TaskCard1.transform.localPosition -= new Vector3(offsetBetween2CardCenters, 0.0f, 0.0f);
        TaskCard3.transform.localPosition += new Vector3(offsetBetween2CardCenters, 0.0f, 0.0f);

        this.taskCards = new GameObject[this.maxNumberOfTasks];
        this.taskCards[0] = TaskCard1;
        this.taskCards[1] = TaskCard2;
        this.taskCards[2] = TaskCard3;

        // get cool down labels
        this.timeOutText = this.targetParent.transform.Find("timeOut").GetComponent<UILabel>();

        // general init
        GVar.Instance.playerBase.gameEventSystem.AddListenerForUnitTrainingCompleted(UnitTrainingCompleted);
        // Both handlers redraw only while the menu is visible and missions are in the
        // MissionsStarted state.
        GVar.Instance.playerBase.gameEventSystem.AddListenerForCardDevelopCompletedHandler(CardDevelopCompleted);

        this.firstTimeInitDone = true;
    }

    protected override void PopulateSubMenu()
    {
        // The cards and timeOutText used below exist only after this call.
        InitIfNeeded();

        // Cleared before the redraw, so a server refresh that arrives during it schedules a new
        // one.
        this.menuNeedsUpdate = false;
        this.isThisMenuVisible = true;

        // Added on every populate; ActualCloseAction removes it when the menu closes.
        ServerGUIBridge.AddListenerToDailyMissionsReceived(MenuNeedsRefresh);

        // Cleared on each redraw; only the time-ended branch of UpdateGeneralDailyProgress fills
        // it again.
        this.timeOutText.text = string.Empty;

        // Lets the state move on by time before the branches below read it.
        GVar.Instance.user.CheckIfDailyMissionsTimeHasEndedAndSetNewMode(GVar.Instance.timestamp);

        // First viewing of freshly generated missions marks them started and refreshes the mission
        // badge.
        if (GVar.Instance.user.currentDailyMissionState == DailyMissionsState.MissionsGenerated)
        {
            GVar.Instance.user.SetNewDailyMissionsStarted();
            ControllerHelper.inGameGUIController.CheckAndUpdateDailyMissionsBadge();
        }

        // Cooldown: all three cards turn inactive and the cooldown label counts down to
        // dailyMissionsCurrentStateEndTime.
        if (GVar.Instance.user.currentDailyMissionState == DailyMissionsState.CooldownOn)
        {
            TurnDailyTaskCardToGreyScale(this.taskCards[0]);
            TurnDailyTaskCardToGreyScale(this.taskCards[1]);
            TurnDailyTaskCardToGreyScale(this.taskCards[2]);

            HideNonCooldownElements();
            GameObject CooldownLeftValue = this.targetParent.transform.Find("CooldownLeftValue").gameObject;

            // Reuses an existing LabelTimeUpdater across redraws and adds one only the first time.
            if (CooldownLeftValue.GetComponent<LabelTimeUpdater>() != null)
            {
                CooldownLeftValue.GetComponent<LabelTimeUpdater>().SetNewEndTime(GVar.Instance.user.dailyMissionsCurrentStateEndTime);
            }
            else
            {
                CooldownLeftValue.AddComponent<LabelTimeUpdater>();
                CooldownLeftValue.GetComponent<LabelTimeUpdater>().Init(GVar.Instance.user.dailyMissionsCurrentStateEndTime);
            }
        }
        else if (GVar.Instance.user.currentDailyMissionTasks != null && GVar.Instance.user.currentDailyMissionTasks.Count == this.maxNumberOfTasks)
        {
            // Reached only with exactly three tasks; with null tasks or another count and no
            // cooldown, nothing below runs and the previous display stays.
            HideCooldownElements();

            int claimedTasks = 0;
            for (int i = 0; i < maxNumberOfTasks; i++)
            {
                // Each card gets its task's type, the HQ level stored with the task, the current
                // counter and its completed and claimed flags.
                UpdateDailyTaskCard(this.taskCards[i], GVar.Instance.user.currentDailyMissionTasks[i].taskType, GVar.Instance.user.currentDailyMissionTasks[i].hqLevelWhenTaskWasGiven, GVar.Instance.user.currentDailyMissionTasks[i].GetCurrentCounter(),
                    GVar.Instance.user.currentDailyMissionTasks[i].IsTaskCompleted(), GVar.Instance.user.currentDailyMissionTasks[i].IsTaskClaimed());
                if (GVar.Instance.user.currentDailyMissionTasks[i].IsTaskClaimed())
                {
                    claimedTasks++;
                }
            }

            UpdateGeneralDailyProgress(claimedTasks);
            // The prize is always shown as one blueprint of the user's stored type.
            UpdateDailyReward(GVar.Instance.user.allDailyMissionsCompletedBlueprintReward, 1);
        }
    }

    /// <summary>
    /// Inactive look: inactive background, empty text, and every section and the success sprite
    /// hidden.
    /// </summary>
    private void TurnDailyTaskCardToGreyScale(GameObject card)
    {
        card.transform.Find("BG").GetComponent<UISprite>().spriteName = "DailyMissionItem_inactive_BG";
        card.transform.Find("MissionText").GetComponent<UILabel>().text = string.Empty;
        card.transform.Find("Sprite - Success").gameObject.SetActive(false);
        card.transform.Find("ClaimSection").gameObject.SetActive(false);
        card.transform.Find("ProgressSection").gameObject.SetActive(false);
        card.transform.Find("RewardSection").gameObject.SetActive(false);
        card.transform.Find("OkSection").gameObject.SetActive(false);
    }

    /// <summary>
    /// Three looks: claimed shows a full bar, the OK section and the success sprite; completed but
    /// unclaimed shows the claim button; otherwise the bar shows limit minus counter over limit;
    /// the reward section is shown whenever the task is not claimed.
    /// </summary>
    private void UpdateDailyTaskCard(GameObject card, DailyMissionType dmt, int taskHqLevel, int currentCounter, bool isCompleted, bool isClaimed)
    {
        card.transform.Find("BG").GetComponent<UISprite>().spriteName = "DailyMissionItemBG";

        UILabel missionText = card.transform.Find("MissionText").GetComponent<UILabel>();
        GUIHelper.ChangeToAsianFontIfNeeded(missionText, this.parentScript.asianFontLoader.LoadCorrectAsianFont());

        // The limit depends on the mission type and the HQ level stored with the task, not the
        // current HQ level.
        int limitOfMission = GVar.Instance.dailyMissionAgent.GetLimitOfMission(dmt, taskHqLevel);

        // The localized description is a format string that receives the limit formatted by
        // StringHelper.GetSpaceToResourceAmount.
        missionText.text = string.Format(LocalizationHelper.GetDailyMissionDescription(dmt), StringHelper.GetSpaceToResourceAmount(limitOfMission));

        if (isClaimed)
        {
            card.transform.Find("ClaimSection").gameObject.SetActive(false);
            card.transform.Find("ProgressSection").gameObject.SetActive(true);
            card.transform.Find("RewardSection").gameObject.SetActive(false);
            card.transform.Find("OkSection").gameObject.SetActive(true);
            card.transform.Find("Sprite - Success").gameObject.SetActive(true);
            // A claimed task always reads "limit/limit" with a full bar, whatever its counter.
            card.transform.Find("ProgressSection/ProgressValue").GetComponent<UILabel>().text = limitOfMission + "/" + limitOfMission;

            GUIHelper.SetValueForThreePartBar(GUIHelper.GetUISpritesOfThreePartBar(card.transform.Find("ProgressSection/Progress Bar - Task")), 1.0f);
        }
        else
        {
            if (isCompleted)
            {
                card.transform.Find("ClaimSection").gameObject.SetActive(true);
                card.transform.Find("ProgressSection").gameObject.SetActive(false);
            }
            else
            {
                card.transform.Find("ClaimSection").gameObject.SetActive(false);
                card.transform.Find("ProgressSection").gameObject.SetActive(true);

                // E.g. limit 10 and counter 4 show "6/10" and a bar at 0.6.
                int shownValueToUser = (limitOfMission - currentCounter);
                float percentageValueOfBar = (float)shownValueToUser / limitOfMission;

                card.transform.Find("ProgressSection/ProgressValue").GetComponent<UILabel>().text = shownValueToUser + "/" + limitOfMission;

                GUIHelper.SetValueForThreePartBar(GUIHelper.GetUISpritesOfThreePartBar(card.transform.Find("ProgressSection/Progress Bar - Task")), percentageValueOfBar);
            }

            card.transform.Find("RewardSection").gameObject.SetActive(true);
            card.transform.Find("OkSection").gameObject.SetActive(false);
            card.transform.Find("Sprite - Success").gameObject.SetActive(false);

            // The reward is looked up from the same type and stored HQ level as the limit.
            GameResource rewardOfMission = GVar.Instance.dailyMissionAgent.GetRewardOfMission(dmt, taskHqLevel);
            card.transform.Find("RewardSection/Amount").GetComponent<UILabel>().text = rewardOfMission.ToString();
        }
    }

    /// <summary>
    /// With all three claimed, the ClaimDaily button replaces the overall progress; otherwise it
    /// shows claimed/3, e.g. 2 claimed gives "2/3" and a bar at about 0.667.
    /// </summary>
    private void UpdateGeneralDailyProgress(int claimedTasks)
    {
        if (claimedTasks == this.maxNumberOfTasks)
        {
            // claim daily mode
            this.targetParent.transform.Find("ClaimDaily").gameObject.SetActive(true);
            this.targetParent.transform.Find("DailyMissionsValue").gameObject.SetActive(false);
            this.targetParent.transform.Find("Progress Bar - Overall").gameObject.SetActive(false);
            this.targetParent.transform.Find("DailyMissionsCompleted").gameObject.SetActive(false);
        }
        else
        {
            this.targetParent.transform.Find("ClaimDaily").gameObject.SetActive(false);
            this.targetParent.transform.Find("DailyMissionsValue").gameObject.SetActive(true);
            this.targetParent.transform.Find("DailyMissionsValue").GetComponent<UILabel>().text = claimedTasks + "/" + this.maxNumberOfTasks;
            this.targetParent.transform.Find("DailyMissionsCompleted").gameObject.SetActive(true);
            this.targetParent.transform.Find("Progress Bar - Overall").gameObject.SetActive(true);

            float percentageValueOfBar = (float)claimedTasks / this.maxNumberOfTasks;
            GUIHelper.SetValueForThreePartBar(GUIHelper.GetUISpritesOfThreePartBar(this.targetParent.transform.Find("Progress Bar - Overall")), percentageValueOfBar);
        }

        // While missions run, the timer counts down to the state's end time; once time has ended
        // but rewards are claimable, it is frozen at zero and the time-over text is shown.
        if (GVar.Instance.user.currentDailyMissionState == DailyMissionsState.MissionsStarted)
        {
            GameObject TimerLeftValue = this.targetParent.transform.Find("TimerLeftValue").gameObject;

            if (TimerLeftValue.GetComponent<LabelTimeUpdater>() != null)
            {
                TimerLeftValue.GetComponent<LabelTimeUpdater>().SetNewEndTime(GVar.Instance.user.dailyMissionsCurrentStateEndTime);
            }
            else
            {
                TimerLeftValue.AddComponent<LabelTimeUpdater>();
                TimerLeftValue.GetComponent<LabelTimeUpdater>().Init(GVar.Instance.user.dailyMissionsCurrentStateEndTime);
            }
        }
        else if (GVar.Instance.user.currentDailyMissionState == DailyMissionsState.MissionsTimeEndedButClaimable)
        {
            GameObject TimerLeftValue = this.targetParent.transform.Find("TimerLeftValue").gameObject;

            if (TimerLeftValue.GetComponent<LabelTimeUpdater>() != null)
            {
                // Removing the updater keeps it from overwriting the zero text set below.
                UnityEngine.Object.Destroy(TimerLeftValue.GetComponent<LabelTimeUpdater>());
            }

            TimerLeftValue.GetComponent<UILabel>().text = TimerHandler.GetStringFromTimeSpan(TimeSpan.Zero,1);
            GUIHelper.ChangeToAsianFontIfNeeded(this.timeOutText, this.parentScript.asianFontLoader.LoadCorrectAsianFont());
            this.timeOutText.text = TextManager.GetText("DAILY_MISSIONS_TIME_OVER");
        }
    }

    /// <summary>
    /// Writes "amount x" and the blueprint icon for the given type into the prize area.
    /// </summary>
    private void UpdateDailyReward(BlueprintType bt, int amount)
    {
        this.targetParent.transform.Find("RewardMultiplier").GetComponent<UILabel>().text = amount + " x";
        this.targetParent.transform.Find("RewardBlueprint").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetBlueprintIconNameWithBlueprintType(bt);
    }

    /// <summary>
    /// Hides the mission elements and shows the cooldown ones; ClaimDaily is among the hidden ones.
    /// </summary>
    private void HideNonCooldownElements()
    {
        SetStateOfDailyMissionElements(false);
        SetStateOfCooldownElements(true);
    }

    /// <summary>
    /// Shows all mission elements, ClaimDaily included; UpdateGeneralDailyProgress then decides
    /// between ClaimDaily and the overall progress.
    /// </summary>
    private void HideCooldownElements()
    {
        SetStateOfCooldownElements(false);
        SetStateOfDailyMissionElements(true);
    }

    private void SetStateOfDailyMissionElements(bool newState)
    {
        this.targetParent.transform.Find("TimerLeftText").gameObject.SetActive(newState);
        this.targetParent.transform.Find("TimerLeftValue").gameObject.SetActive(newState);
        this.targetParent.transform.Find("RewardText").gameObject.SetActive(newState);
        this.targetParent.transform.Find("RewardMultiplier").gameObject.SetActive(newState);
        this.targetParent.transform.Find("RewardBlueprint").gameObject.SetActive(newState);
        this.targetParent.transform.Find("DailyMissionsCompleted").gameObject.SetActive(newState);
        this.targetParent.transform.Find("DailyMissionsValue").gameObject.SetActive(newState);
        this.targetParent.transform.Find("Progress Bar - Overall").gameObject.SetActive(newState);
        this.targetParent.transform.Find("ClaimDaily").gameObject.SetActive(newState);
    }

    private void SetStateOfCooldownElements(bool newState)
    {
        this.targetParent.transform.Find("CooldownLeftText").gameObject.SetActive(newState);
        this.targetParent.transform.Find("CooldownLeftValue").gameObject.SetActive(newState);
    }

    /// <summary>
    /// Called once, from InitIfNeeded, before the cards are cloned; only TaskCard 1's labels are
    /// localized here, and the clones inherit them.
    /// </summary>
    private void LocalizeElementsNeeded()
    {
        UILabel title = this.targetParent.transform.Find("Topic").GetComponent<UILabel>();
        GUIHelper.ChangeToAsianFontIfNeeded(title, this.parentScript.asianFontLoader.LoadCorrectAsianFont());
        title.text = TextManager.GetText("DAILY_MISSIONS").ToUpper();

        UILabel cooldownLeftText = this.targetParent.transform.Find("CooldownLeftText").GetComponent<UILabel>();
        GUIHelper.ChangeToAsianFontIfNeeded(cooldownLeftText, this.parentScript.asianFontLoader.LoadCorrectAsianFont());
        cooldownLeftText.text = TextManager.GetText("NEW_MISSIONS_IN_COLON");

        UILabel timerLeftText = this.targetParent.transform.Find("TimerLeftText").GetComponent<UILabel>();
        GUIHelper.ChangeToAsianFontIfNeeded(timerLeftText, this.parentScript.asianFontLoader.LoadCorrectAsianFont());
        timerLeftText.text = TextManager.GetText("CONTEXT_TIME_LEFT_COLON");

        UILabel rewardText = this.targetParent.transform.Find("RewardText").GetComponent<UILabel>();
        GUIHelper.ChangeToAsianFontIfNeeded(rewardText, this.parentScript.asianFontLoader.LoadCorrectAsianFont());
        rewardText.text = TextManager.GetText("PRIZE_COLON");

        UILabel claimText = this.targetParent.transform.Find("ClaimDaily/Label").GetComponent<UILabel>();
        GUIHelper.ChangeToAsianFontIfNeeded(claimText, this.parentScript.asianFontLoader.LoadCorrectAsianFont());
        claimText.text = TextManager.GetText("BUTTON_CLAIM");

        UILabel claimTextCard1 = this.targetParent.transform.Find("TaskCard 1/ClaimSection/ClaimButton/Label").GetComponent<UILabel>();
        GUIHelper.ChangeToAsianFontIfNeeded(claimTextCard1, this.parentScript.asianFontLoader.LoadCorrectAsianFont());
        claimTextCard1.text = TextManager.GetText("BUTTON_CLAIM");

        UILabel progressTextCard1 = this.targetParent.transform.Find("TaskCard 1/ProgressSection/ProgressText").GetComponent<UILabel>();
        GUIHelper.ChangeToAsianFontIfNeeded(progressTextCard1, this.parentScript.asianFontLoader.LoadCorrectAsianFont());
        progressTextCard1.text = TextManager.GetText("PROGRESS_COLON");

        UILabel progressText = this.targetParent.transform.Find("DailyMissionsCompleted").GetComponent<UILabel>();
        GUIHelper.ChangeToAsianFontIfNeeded(progressText, this.parentScript.asianFontLoader.LoadCorrectAsianFont());
        progressText.text = TextManager.GetText("PROGRESS_COLON");
    }

    /// <summary>
    /// Redraws so the card counters reflect the training; the building id is not read.
    /// </summary>
    private void UnitTrainingCompleted(int buildingId)
    {
        if (this.isThisMenuVisible && GVar.Instance.user.currentDailyMissionState == DailyMissionsState.MissionsStarted)
        {
            PopulateSubMenu();
        }
    }

    private void CardDevelopCompleted(int buildingId)
    {
        if (this.isThisMenuVisible && GVar.Instance.user.currentDailyMissionState == DailyMissionsState.MissionsStarted)
        {
            PopulateSubMenu();
        }
    }

    /// <summary>
    /// Deferred to Update so the redraw waits for the next frame and for the menu being visible.
    /// </summary>
    private void MenuNeedsRefresh()
    {
        this.menuNeedsUpdate = true;
    }

    public void CloseDailyTasksButtonClicked()
    {
        // Clicks that come too soon after the last accepted one are dropped.
        if (GUIHelper.IsGoodClickTimeFor(ref dailyTasksSubMenuLastClickTime) == false) { return; }

        ActualCloseAction();
    }

    /// <summary>
    /// Clearing the visibility flag stops the Update and event-handler redraws while the menu is
    /// closed.
    /// </summary>
    void ActualCloseAction()
    {
        this.isThisMenuVisible = false;
        ServerGUIBridge.RemoveListenerFromDailyMissionsReceived(MenuNeedsRefresh);
        parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
    }

    public void ClaimTaskButtonClicked(GameObject caller)
    {
        if (GUIHelper.IsGoodClickTimeFor(ref dailyTasksSubMenuLastClickTime) == false) { return; }

        // The button sits two levels below its card (TaskCard N/ClaimSection/ClaimButton), so its
        // grandparent's name "TaskCard 2" splits into "2" and maps to task index 1.
        string callerParentsName = caller.transform.parent.parent.name;
        if (callerParentsName.StartsWith("TaskCard"))
        {
            string[] stringArray = callerParentsName.Split(' ');
            int parsedId = int.Parse(stringArray[1]) - 1;

            // Nothing further happens unless the task accepts the claim; the menu is redrawn
            // before the effect so the card switches to its claimed look.
            if (GVar.Instance.user.currentDailyMissionTasks[parsedId].ClaimIfPossible(parsedId))
            {
                PopulateSubMenu();

                // The reward is looked up again only to choose the medals or tokens effect and
                // sound.
                GameResource reward = GVar.Instance.dailyMissionAgent.GetRewardOfMission(GVar.Instance.user.currentDailyMissionTasks[parsedId].taskType, GVar.Instance.user.currentDailyMissionTasks[parsedId].hqLevelWhenTaskWasGiven);

                GameObject claimEffectParticleToSpawn = claimParticleTokensEffectGameObject;
                if (reward.type == GameResource.ResourceType.Medals)
                {
                    claimEffectParticleToSpawn = claimParticleMedalsEffectGameObject;
                }

                // With no prefab assigned, neither the effect nor the sound plays.
                if (claimEffectParticleToSpawn != null)
                {
                    GameObject claimParticleEffect = (GameObject)UnityEngine.Object.Instantiate(
                        claimEffectParticleToSpawn,
                        caller.transform.position,
                        claimEffectParticleToSpawn.transform.rotation);
                    claimParticleEffect.SetActive(true);

                    if (ControllerHelper.soundManager != null)
                    {
                        if (reward.type == GameResource.ResourceType.Medals)
                        {
                            ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.MedalFound);
                        }
                        else
                        {
                            ControllerHelper.soundManager.PlaySFX(Base.BuildingType.AllianceBuilding, SoundManager.SoundType.CollectResources);
                        }
                    }
                }

                // Refreshes the mission badge after the claim.
                ControllerHelper.inGameGUIController.CheckAndUpdateDailyMissionsBadge();
            }
        }
    }

    /// <summary>
    /// On a successful claim of the all-missions prize, spawns the effect matching the blueprint
    /// type at the ClaimDaily button and switches the screen straight to cooldown without a full
    /// redraw.
    /// </summary>
    public void ClaimDaily()
    {
        if (GUIHelper.IsGoodClickTimeFor(ref dailyTasksSubMenuLastClickTime) == false) { return; }

        if (GVar.Instance.user.TryToClaimAllDailyMissionsReward(GVar.Instance.timestamp))
        {
            Transform fromPos = this.targetParent.transform.Find("ClaimDaily");
            BlueprintType bpGivenAtEnd = GVar.Instance.user.allDailyMissionsCompletedBlueprintReward;

            GameObject newPrintEffectParticleToSpawn = claimParticleBlueprint;
            // Separate checks, so a type other than Red, Green or Gold keeps the blue prefab.
            if (bpGivenAtEnd == BlueprintType.Red)
            {
                newPrintEffectParticleToSpawn = claimParticleRedprint;
            }
            if (bpGivenAtEnd == BlueprintType.Green)
            {
                newPrintEffectParticleToSpawn = claimParticleGreenprint;
            }
            if (bpGivenAtEnd == BlueprintType.Gold)
            {
                newPrintEffectParticleToSpawn = claimParticleGoldprint;
            }

            // The effect and sound are skipped if the prefab is unassigned or the ClaimDaily
            // transform is missing.
            if (newPrintEffectParticleToSpawn != null && fromPos != null)
            {
                GameObject claimParticleEffect = (GameObject)UnityEngine.Object.Instantiate(
                    newPrintEffectParticleToSpawn,
                    fromPos.position,
                    newPrintEffectParticleToSpawn.transform.rotation);
                claimParticleEffect.SetActive(true);

                if (ControllerHelper.soundManager != null)
                {
                    ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.BlueprintFound);
                }
            }

            this.targetParent.transform.Find("ClaimDaily").gameObject.SetActive(false);
        
            HideNonCooldownElements();
            // The cooldown counts down to dailyMissionsCurrentStateEndTime as it stands after the
            // successful claim.
            GameObject CooldownLeftValue = this.targetParent.transform.Find("CooldownLeftValue").gameObject;

            if (CooldownLeftValue.GetComponent<LabelTimeUpdater>() != null)
            {
                CooldownLeftValue.GetComponent<LabelTimeUpdater>().SetNewEndTime(GVar.Instance.user.dailyMissionsCurrentStateEndTime);
            }
            else
            {
                CooldownLeftValue.AddComponent<LabelTimeUpdater>();
                CooldownLeftValue.GetComponent<LabelTimeUpdater>().Init(GVar.Instance.user.dailyMissionsCurrentStateEndTime);
            }

            ControllerHelper.inGameGUIController.CheckAndUpdateDailyMissionsBadge();
        }
    }

    //devHelper
    void OnGUI()
    {
        // Debug buttons are drawn only outside release mode, while the menu is visible and the HQ
        // is level 2 or higher.
        if (BuildHelper.isReleaseMode == false)
        {
            if (this.isThisMenuVisible && (GVar.Instance.playerBase.GetHQ().level >= 2))
            {
                if (GUI.Button(new Rect(50, 50, 200, 50), "StartNewTasks"))
                {
                    // Regenerates tasks for the current HQ level, picks a random blueprint prize
                    // from 0 to 3 (the int Range excludes its maximum), then fires the received
                    // callback so the menu refreshes through MenuNeedsRefresh and Update.
                    GVar.Instance.user.currentDailyMissionState = DailyMissionsState.MissionsGenerated;
                    GVar.Instance.user.currentDailyMissionTasks = GVar.Instance.dailyMissionAgent.GenerateDailyTasks(GVar.Instance.playerBase.GetHQ().level);
                    BlueprintType rndBP = (BlueprintType)UnityEngine.Random.Range(0, 4);
                    GVar.Instance.user.allDailyMissionsCompletedBlueprintReward = rndBP;
                    ServerGUIBridge.CallDailyMissionsReceived();
                }

                if (GUI.Button(new Rect(350, 50, 200, 50), "FinishAllTasks"))
                {
                    // Reduces each of the three tasks by a large amount; the screen only changes
                    // on the next redraw.
                    GVar.Instance.user.currentDailyMissionTasks[0].ReduceXFromTask(1000000);
                    GVar.Instance.user.currentDailyMissionTasks[1].ReduceXFromTask(1000000);
                    GVar.Instance.user.currentDailyMissionTasks[2].ReduceXFromTask(1000000);
                }

                if (GUI.Button(new Rect(590, 50, 200, 50), "TimeEndedButClaimable"))
                {
                    GVar.Instance.user.currentDailyMissionState = DailyMissionsState.MissionsTimeEndedButClaimable;
                    ServerGUIBridge.CallDailyMissionsReceived();
                }

                if (GUI.Button(new Rect(800, 50, 250, 50), "End Time"))
                {
                    // Sets the end time one second in the past so the next PopulateSubMenu's time
                    // check sees it has ended.
                    GVar.Instance.user.dailyMissionsCurrentStateEndTime = GVar.Instance.timestamp.AddSeconds(-1);
                }
            }
        }
    }
}
