/*
 * Shows the battle rank ladder, where each row pairs a rank limit with a battle time, and animates
 * the move from the rank the user last saw to the current one. PopulateSubMenu fills the rows and
 * puts the highlight on the last-seen row. When the rank falls in a different row, it chains timed
 * coroutines: the bar segments fill or drain, the highlight jumps to the new row, then the rank
 * badge fades in, plays its scale animation and spawns a particle. Start has to run first, because
 * it flips the label arrays into bottom-to-top order and hides every bar segment.
 * CloseRankTimerButtonClicked stops the coroutines, removes leftover alpha tweens and restores the
 * resting look before switching back to the basic GUI state.
 */
using System;
using System.Collections;
using UnityEngine;

public class RankTimerSubMenu : SubMenuBase
{
    /// <summary>
    /// One rank limit label per ladder row. After Start reverses the array, index i lines up with
    /// entry i of GVar's rank-limit and time-step tables, which PopulateSubMenu reads with the same
    /// index.
    /// </summary>
    public UILabel[] RankLimitLabels;
    /// <summary>
    /// Parallel to RankLimitLabels and reversed in the same way. A row's own time label is made
    /// transparent while HighlightTimeLabel sits on top of it.
    /// </summary>
    public UILabel[] TimeLabels;
    public UILabel currentRankLabel;
    public UILabel currentTimeLabel;

    public UILabel nextLevelInLabel;
    /// <summary>
    /// A single label that is moved onto whichever row is highlighted and shows that row's time in
    /// place of the row's own, then transparent, time label.
    /// </summary>
    public UILabel HighlightTimeLabel;
    /// <summary>
    /// Background placed on the highlighted row at the position of that row's "BR BG" child.
    /// </summary>
    public GameObject rankBGHighlight;
    
    /// <summary>
    /// Bar segments indexed by the same row index as TimeLabels. A lit segment has alpha 1 and an
    /// unlit one has alpha 0.
    /// </summary>
    public UISprite[] ladderDark;   // these are reversed, is from highest to lowest
    public UISprite[] ladderHighlight;  // these are reversed, is from highest to lowest

    /// <summary>
    /// With these defaults the ladder animation starts 0.6 s after the menu is populated. The badge
    /// animation waits 0.6 + 0.6 + 0.15 = 1.35 s so that it follows the ladder.
    /// </summary>
    private float delayToStartFadeAnimations = 0.6f;
    private float barFadeTime = 0.6f;
    /// <summary>
    /// Time of the last accepted close click. It is passed by ref to GUIHelper's click-time check,
    /// and clicks that the check rejects are ignored.
    /// </summary>
    private float rankTimerSubMenuLastClickTime;

    /// <summary>
    /// Badge parent scale read in Start. It is restored on populate and on close in case the frame
    /// animation left the scale changed.
    /// </summary>
    private Vector3 originalIconParentLocalScale;
    /// <summary>
    /// Particle spawned at the badge, kept so that closing the menu can destroy it.
    /// </summary>
    private GameObject slamParticle;

    /// <summary>
    /// The arrays are reversed in place here only, since a second reverse would undo the row
    /// mapping.
    /// </summary>
    private void Start()
    {
        // reversing the arrays' order so we can do it from bottom to top dynamically
        Array.Reverse(RankLimitLabels);
        Array.Reverse(TimeLabels);
        originalIconParentLocalScale = currentRankLabel.transform.parent.localScale;
        // Every bar segment starts unlit. PopulateSubMenu then lights the rows up to the last-seen
        // index.
        foreach (UISprite currentSprite in ladderHighlight)
        {
            Color newColor = currentSprite.color;
            newColor.a = 0;
            currentSprite.color = newColor;
        }
    }

    protected override void PopulateSubMenu()
    {
        LocalizeNeededElements();
        // Both values are row indices from GetBattleTimeIndexOnRank, so the animation depends on
        // the row changing rather than on the raw rank changing. If two ranks map to the same row,
        // nothing animates.
        int lastSeenBattleRankIndex = GVar.Instance.GetBattleTimeIndexOnRank(GVar.Instance.user.lastSeenBattleRankViewRank);
        int currentBattleRankIndex = GVar.Instance.GetBattleTimeIndexOnRank(GVar.Instance.user.battleRank);
        
        // updating all times and highlight bar
        for (int i = 0; i < RankLimitLabels.Length; i++)
        {
            RankLimitLabels[i].text = "" + GVar.Instance.battleTimeDependingOnBattleRankLimits[i];
            RankLimitLabels[i].depth = 12;
            
            // The last-seen row starts out highlighted, and the animation later moves the
            // highlight to the current row.
            if (i == lastSeenBattleRankIndex)
            {
                // we are on the newly achieved BR
                GUIHelper.ChangeToAsianFontIfNeeded(HighlightTimeLabel,parentScript.asianFontLoader.LoadCorrectAsianFont());
                HighlightTimeLabel.text = TimerHandler.GetStringWithColonSeparationFromTimeSpan(new TimeSpan(0, 0,GVar.Instance.battleTimeDependingOnBattleRankSteps[i])) + TextManager.GetText("WHITESPACE_SECOND_ABBREVIATION");
                // The highlight label is placed exactly over this row's time label so that it
                // covers it.
                HighlightTimeLabel.transform.position = TimeLabels[i].transform.position;
                Color newColor = HighlightTimeLabel.color;
                newColor.a = 1;
                HighlightTimeLabel.color = newColor;

                rankBGHighlight.transform.position = RankLimitLabels[i].transform.Find("BR BG").transform.position;
                newColor = rankBGHighlight.GetComponent<UISprite>().color;
                newColor.a = 1;
                rankBGHighlight.GetComponent<UISprite>().color = newColor;
                // Segments 0 through the last-seen index are lit in full white. Segments above it
                // keep the alpha of 0 set by Start, or by the close handler.
                for (int j = 0; j <= lastSeenBattleRankIndex; j++)
                    ladderHighlight[j].color = Color.white;
                
                // we hide this highlight and fade it in when it's time
                TimeLabels[i].gameObject.SetActive(true);
                GUIHelper.ChangeToAsianFontIfNeeded(TimeLabels[i], parentScript.asianFontLoader.LoadCorrectAsianFont());
                TimeLabels[i].text = TimerHandler.GetStringWithColonSeparationFromTimeSpan(new TimeSpan(0, 0, GVar.Instance.battleTimeDependingOnBattleRankSteps[i])) + TextManager.GetText("WHITESPACE_SECOND_ABBREVIATION");
                // The row's own time label goes transparent under the highlight.
                // WaitToStartFadeOutBarHighlight fades it back in when the highlight leaves the
                // row.
                newColor = TimeLabels[i].color;
                newColor.a = 0;
                TimeLabels[i].color = newColor;

                // The ladder animation runs only when the row changed, and it starts after the 0.6
                // s delay.
                if (lastSeenBattleRankIndex != currentBattleRankIndex)
                    StartCoroutine(WaitToStartFadeOutBarHighlight(delayToStartFadeAnimations, lastSeenBattleRankIndex, currentBattleRankIndex));
            } 
            else
            {   // regular line
                TimeLabels[i].gameObject.SetActive(true);
                GUIHelper.ChangeToAsianFontIfNeeded(TimeLabels[i], parentScript.asianFontLoader.LoadCorrectAsianFont());
                TimeLabels[i].text = TimerHandler.GetStringWithColonSeparationFromTimeSpan(new TimeSpan(0, 0, GVar.Instance.battleTimeDependingOnBattleRankSteps[i])) + TextManager.GetText("WHITESPACE_SECOND_ABBREVIATION");
                // Regular rows are made fully opaque. This also undoes the alpha of 0 left on a
                // row that was highlighted during an earlier visit.
                Color newColor = TimeLabels[i].color;
                newColor.a = 1;
                TimeLabels[i].color = newColor;
            }
        }

        currentRankLabel.text = GVar.Instance.user.battleRank.ToString();
        int currentUsersBattleTimeInSeconds = GVar.Instance.GetBattleTimeOnRank(GVar.Instance.user.battleRank);
        // The current time is shown without the seconds suffix that the ladder rows use.
        currentTimeLabel.text = TimerHandler.GetStringWithColonSeparationFromTimeSpan(new TimeSpan(0, 0, currentUsersBattleTimeInSeconds));

        // this is the top dark part of the rank info
        // and contains abbreviation, battleRank, shrinkingAnimation
        currentRankLabel.transform.parent.localScale = originalIconParentLocalScale;
        Color originalColor;

        // The badge animation is tied to the same row-change test as the ladder animation.
        if (lastSeenBattleRankIndex != currentBattleRankIndex)
        {
            // we hide then fade in the rank area and slam UI Frame animation and particle
            float wholeDelayBeforeStart = delayToStartFadeAnimations + barFadeTime + barFadeTime * 0.25f;
            // Each direct child of the badge is hidden and queued to fade back in over 0.3 s. The
            // first of UISprite, UILabel or UITexture found decides which colour is changed, and a
            // child with none of them is left as it is.
            for (int i = 0; i < currentRankLabel.transform.parent.childCount; i++)
            {
                UISprite currentSprite = currentRankLabel.transform.parent.GetChild(i).GetComponent<UISprite>();
                if (currentSprite != null)
                {
                    originalColor = currentSprite.color;
                    originalColor.a = 0;
                    currentSprite.color = originalColor;
                    StartCoroutine(WaitToStartFade(wholeDelayBeforeStart, currentSprite.gameObject));
                }
                else
                {
                    UILabel currentLabel = currentRankLabel.transform.parent.GetChild(i).GetComponent<UILabel>();
                    if (currentLabel != null)
                    {
                        originalColor = currentLabel.color;
                        originalColor.a = 0;
                        currentLabel.color = originalColor;
                        StartCoroutine(WaitToStartFade(wholeDelayBeforeStart, currentLabel.gameObject));
                    }
                    else
                    {
                        UITexture currentTexture = currentRankLabel.transform.parent.GetChild(i).GetComponent<UITexture>();
                        if (currentTexture != null)
                        {
                            originalColor = currentTexture.color;
                            originalColor.a = 0;
                            currentTexture.color = originalColor;
                            StartCoroutine(WaitToStartFade(wholeDelayBeforeStart, currentTexture.gameObject));
                        }
                    }
                }
            }

            // Glow sprites sit deeper than direct children, so the loop above does not reach them
            // and they are handled here. If the path is missing, they are skipped.
            Transform GlowSpriteParent = currentRankLabel.transform.parent.Find("PedalGlow/Part_Glow_Info");
            if (GlowSpriteParent != null)
            {
                for (int i = 0; i < GlowSpriteParent.childCount; i++)
                {
                    UISprite sprite = GlowSpriteParent.GetChild(i).GetComponent<UISprite>();
                    if(sprite != null)
                    {
                        originalColor = sprite.color;
                        originalColor.a = 0;
                        sprite.color = originalColor;
                        StartCoroutine(WaitToStartFade(wholeDelayBeforeStart, sprite.gameObject));
                    }
                }
            }

            // The scale animation starts at 1.35 s and the particle 0.25 s later, at 1.6 s.
            StartCoroutine(WaitToDoScaleAndParticle(wholeDelayBeforeStart, currentRankLabel.transform.parent.gameObject));
        }

        // last line
        int nextTimeRankBatteRankValue = GVar.Instance.GetNextTimeRank(GVar.Instance.user.battleRank);
        // The label shows how many ranks remain until the next time step. For example, next 20 and
        // current 17 gives "3". A value of 0 or less hides the line.
        if (nextTimeRankBatteRankValue > 0)
        {
            nextLevelInLabel.gameObject.SetActive(true);
            nextLevelInLabel.text = (nextTimeRankBatteRankValue - GVar.Instance.user.battleRank).ToString();
        }
        else
            nextLevelInLabel.gameObject.SetActive(false);

        // Marking the current rank as seen makes both indices equal on the next open, so the
        // animation plays once per change. The server is notified only when data is loaded from
        // the network.
        GVar.Instance.user.lastSeenBattleRankViewRank = GVar.Instance.user.battleRank;
        if (GVar.Instance.loadFromNet)
            NetClient.SendCommand("BattleRankViewVisited", 0);
        ControllerHelper.inGameGUIController.CheckAndUpdateRankBadge();
    }

    /// <summary>
    /// currentIndex is the last-seen row and newIndex is the current row, and the caller guarantees
    /// they differ. A total of 2 × 0.6 + 0.05 = 1.25 s is split evenly over the rows being crossed.
    /// </summary>
    IEnumerator WaitToStartFadeOutBarHighlight(float seconds, int currentIndex, int newIndex)
    {
        yield return new WaitForSeconds(seconds);

        // this row will be hidden right away as we are going to fade arr the available bar highlight
        TweenAlpha.Begin(HighlightTimeLabel.gameObject, 1, 0);

        // the highlights will become lit from lower to higher
        if (newIndex > currentIndex)
        {
            // Example for rows 1 to 4: the step is 1.25 / 3 ≈ 0.417 s. Rows 2, 3 and 4 start at 0,
            // 0.417 and 0.833 s, each fades in for 0.417 s, and all finish at 1.25 s.
            float newDelayOfBarHighlight = (barFadeTime * 2 + 0.05f) / (newIndex - currentIndex);
            int counter = 0;
            for (int i = currentIndex + 1; i <= newIndex; i++)
            {
                StartCoroutine(WaitToStartFadeOnBarHighlight(newDelayOfBarHighlight * counter, i, newDelayOfBarHighlight, 1));
                counter++;
            }
        }
        else // currentIndex > newIndex,  
        {
            // Going down, rows from currentIndex down to newIndex + 1 dim from the top, and row
            // newIndex stays lit. For example, moving from 4 to 1 dims rows 4, 3 and 2.
            float newDelayOfBarHighlight = (barFadeTime * 2 + 0.05f) / (currentIndex - newIndex);
            int counter = 0;
            for (int i = currentIndex; i > newIndex; i--)
            {
                StartCoroutine(WaitToStartFadeOnBarHighlight(newDelayOfBarHighlight * counter, i, newDelayOfBarHighlight, 0));
                counter++;
            }
        }

        // The old background fades out over 0.6 s while the bars move.
        TweenAlpha.Begin(rankBGHighlight, barFadeTime, 0);

        // The old row's own time label, made transparent in PopulateSubMenu, fades back in over
        // 1.2 s as the highlight leaves it.
        TweenAlpha.Begin(TimeLabels[currentIndex].gameObject, barFadeTime * 2, 1);
        // At 0.65 s, just after the old background has faded out, the highlight reappears on the
        // new row.
        StartCoroutine(WaitToStartFadeOnBGHighlight(barFadeTime + 0.05f, newIndex));
    }

    /// <summary>
    /// Fades one bar segment to alphaValue after its staggered delay. A value of 1 lights the
    /// segment and 0 dims it.
    /// </summary>
    IEnumerator WaitToStartFadeOnBarHighlight(float seconds, int index, float duration, float alphaValue)
    {
        yield return new WaitForSeconds(seconds);
        TweenAlpha.Begin(ladderHighlight[index].gameObject, duration, alphaValue);
    }

    /// <summary>
    /// Moves the highlight label and background onto row index and sets the label to that row's
    /// time. It fades both in and fades the row's own label out over 0.3 s so the highlight
    /// replaces it.
    /// </summary>
    IEnumerator WaitToStartFadeOnBGHighlight(float seconds, int index)
    {
        yield return new WaitForSeconds(seconds);
        HighlightTimeLabel.text = TimerHandler.GetStringWithColonSeparationFromTimeSpan(new TimeSpan(0, 0, GVar.Instance.battleTimeDependingOnBattleRankSteps[index])) + TextManager.GetText("WHITESPACE_SECOND_ABBREVIATION");
        HighlightTimeLabel.transform.position = TimeLabels[index].transform.position;
        rankBGHighlight.transform.position = RankLimitLabels[index].transform.Find("BR BG").transform.position;
        TweenAlpha.Begin(HighlightTimeLabel.gameObject, barFadeTime, 1);
        TweenAlpha.Begin(rankBGHighlight, barFadeTime, 1);
        TweenAlpha.Begin(TimeLabels[index].gameObject, barFadeTime / 2, 0);
    }

    /// <summary>
    /// Plays the badge frame animation only if the badge carries a UIFrameAnimator, then schedules
    /// the particle.
    /// </summary>
    IEnumerator WaitToDoScaleAndParticle(float seconds, GameObject scaleGameObject)
    {
        yield return new WaitForSeconds(seconds);
        UIFrameAnimator frameScaler = scaleGameObject.GetComponent<UIFrameAnimator>();
        if (frameScaler != null)
            frameScaler.StartAnimation(false, 1f, 0f);

        StartCoroutine(WaitToDoParticle(0.25f, scaleGameObject));
    }

    /// <summary>
    /// The sound and particle only play if the GUI is still in the RankTimer state when the delay
    /// ends. The instance is stored in slamParticle so that closing can destroy it.
    /// </summary>
    IEnumerator WaitToDoParticle(float seconds, GameObject scaleGameObject)
    {
        yield return new WaitForSeconds(seconds);

        // Adding spark effect
        if (parentScript.GetCurrentState() == InGameGUIController.InGameGUIState.RankTimer)
        {
            if (ControllerHelper.soundManager != null)
                ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.BattleEndBullets, -1);
            GameObject particlePrefab = Resources.Load(ParticleManager.claimParticle) as GameObject;
            if (particlePrefab != null)
            {   
                slamParticle = Instantiate(particlePrefab, scaleGameObject.transform.position, particlePrefab.transform.rotation) as GameObject;
                slamParticle.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shared delayed fade-in to full alpha over 0.3 s, used for the badge parts hidden in
    /// PopulateSubMenu.
    /// </summary>
    IEnumerator WaitToStartFade(float seconds, GameObject fadeGameObject)
    {
        yield return new WaitForSeconds(seconds);
        TweenAlpha.Begin(fadeGameObject, 0.3f, 1);
    }

    public void CloseRankTimerButtonClicked()
    {
        if (!GUIHelper.IsGoodClickTimeFor(ref rankTimerSubMenuLastClickTime))
            return;

        // ending the possibly still going coroutine
        StopAllCoroutines();

        // reset the RankBGIcon in case the tween left its scale/alpha changed
        currentRankLabel.transform.parent.localScale = originalIconParentLocalScale;
        if (slamParticle != null)
            Destroy(slamParticle);

        // Mirrors the hiding loop in PopulateSubMenu. Each child is checked for UISprite, then
        // UILabel, then UITexture; its leftover TweenAlpha component is destroyed and its alpha is
        // set back to 1.
        UISprite currentSprite;
        UILabel currentLabel;
        Color newColor;
        for (int i = 0; i < currentRankLabel.transform.parent.childCount; i++)
        {
            currentSprite = currentRankLabel.transform.parent.GetChild(i).GetComponent<UISprite>();
            if (currentSprite != null)
            {
                Destroy(currentRankLabel.transform.parent.GetChild(i).GetComponent<TweenAlpha>());
                newColor = currentSprite.color;
                newColor.a = 1;
                currentSprite.color = newColor;
            } else
            {
                currentLabel = currentRankLabel.transform.parent.GetChild(i).GetComponent<UILabel>();
                if (currentLabel != null)
                {
                    Destroy(currentRankLabel.transform.parent.GetChild(i).GetComponent<TweenAlpha>());
                    newColor = currentLabel.color;
                    newColor.a = 1;
                    currentLabel.color = newColor;
                }
                else
                {
                    UITexture currentTexture = currentRankLabel.transform.parent.GetChild(i).GetComponent<UITexture>();
                    if (currentTexture != null)
                    {
                        Destroy(currentRankLabel.transform.parent.GetChild(i).GetComponent<TweenAlpha>());
                        newColor = currentTexture.color;
                        newColor.a = 1;
                        currentTexture.color = newColor;
                    }
                }
            }
        }

        // Glow sprites get the same reset, because the child loop does not reach them.
        Transform glowSpriteParent = currentRankLabel.transform.parent.Find("PedalGlow/Part_Glow_Info");
        if (glowSpriteParent != null)
        {
            for (int i = 0; i < glowSpriteParent.childCount; i++)
            {
                UISprite glowSprite = glowSpriteParent.GetChild(i).GetComponent<UISprite>();
                if (glowSprite != null)
                {
                    Destroy(glowSpriteParent.GetChild(i).GetComponent<TweenAlpha>());
                    newColor = glowSprite.color;
                    newColor.a = 1;
                    glowSprite.color = newColor;
                }
            }
        }

        // resetting the time bar
        Destroy(HighlightTimeLabel.GetComponent<TweenAlpha>());
        // Bar segments return to alpha 0, the state Start leaves them in, so the next
        // PopulateSubMenu relights them from scratch.
        for (int i = 0; i < ladderHighlight.Length; i++)
        {
            Destroy(ladderHighlight[i].transform.GetComponent<TweenAlpha>());
            newColor = ladderHighlight[i].color;
            newColor.a = 0;
            ladderHighlight[i].color = newColor;
        }
        Destroy(rankBGHighlight.GetComponent<TweenAlpha>());

        // Only the tween components are removed from row time labels. Their alpha is set again on
        // the next populate.
        for (int i = 0; i < TimeLabels.Length; i++)
            Destroy(TimeLabels[i].GetComponent<TweenAlpha>());
        
        parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
    }

    /// <summary>
    /// Localizes three fixed labels found by path under targetParent. Each lookup needs its child
    /// path to exist.
    /// </summary>
    private void LocalizeNeededElements()
    {
        GUIHelper.ChangeToAsianFontIfNeeded(targetParent.transform.Find("Label - Building topic").GetComponent<UILabel>(),parentScript.asianFontLoader.LoadCorrectAsianFont());
        targetParent.transform.Find("Label - Building topic").GetComponent<UILabel>().text = TextManager.GetText("BATTLE_RANK");
        GUIHelper.ChangeToAsianFontIfNeeded(targetParent.transform.Find("Label - Body header").GetComponent<UILabel>(),parentScript.asianFontLoader.LoadCorrectAsianFont());
        targetParent.transform.Find("Label - Body header").GetComponent<UILabel>().text = TextManager.GetText("BR_AFFECT_ATTACK_TIME_COLON");
        GUIHelper.ChangeToAsianFontIfNeeded(targetParent.transform.Find("time ladder gfx/Label - Next Level in:").GetComponent<UILabel>(),parentScript.asianFontLoader.LoadCorrectAsianFont());
        targetParent.transform.Find("time ladder gfx/Label - Next Level in:").GetComponent<UILabel>().text = TextManager.GetText("NEXT_LEVEL_IN_COLON");
    }
}
