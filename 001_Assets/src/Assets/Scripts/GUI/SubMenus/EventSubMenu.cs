using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows info for all the events
/// </summary>
public class EventSubMenu : SubMenuBase
{

    public GameObject clonableEventListItem;
    public GameObject clonableEventAchievement;
    private List<GameObject> TogBtnList = new List<GameObject>();

    private int tog_satate = 0;

	// 保存一下七日领取状态，为了成功后在保存不然应用商店网络的影响不成功
	private bool canSaveSevenState = false;

    private GameResource gameResourceToBuyAfterOk;
    private float coldTime;

    #region Lifecycle Methods

    private string defaultSevenRewardData = "2:2|5:2|23:1|19:3|3:1|13:1|7:1;11:1";


    void Start()
    {

        if (PaySDK.isPromotionEnable(PaySDK.Promotion.RechargeSeven))//七日充值 - 重复开始时间需要先删除文件
        {
            if (!PlayerPrefs.GetString("RechargeSevenStartTime", "2010-01-01").Equals(PaySDK.getPromotionStartTime(PaySDK.Promotion.RechargeSeven)))
            {
                for (int i = 1; i <= 7; i++)
                {
                    PlayerPrefs.DeleteKey("HaveGet_Item_" + i);
                }
                PlayerPrefs.SetString("RechargeSevenStartTime", PaySDK.getPromotionStartTime(PaySDK.Promotion.RechargeSeven));
            }
        }
        else if (PlayerPrefs.HasKey("RechargeSevenStartTime"))
        {
            for (int i = 1; i <= 7; i++)
            {
                PlayerPrefs.DeleteKey("HaveGet_Item_" + i);
            }
            PlayerPrefs.DeleteKey("RechargeSevenStartTime");
        }
    }

    void Update()
    {
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.V))
        {
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Unit_Jetpack, 2);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Unit_ArmouredFightingVehicle, 2);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Unit_AttackHelicopter, 2);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Unit_BombRobot, 2);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Card_ArtilleryStrike, 2);
            GVar.Instance.NeedToPopUpBuyRookieGift = true;
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Unit_Jetpack, 2);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Unit_ArmouredFightingVehicle, 2);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Unit_AttackHelicopter, 2);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Unit_BombRobot, 2);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Card_ArtilleryStrike, 2);
            GVar.Instance.NeedToPopUpBuyChariotGift = true;
        }
#endif

		//需要保存七日奖励状态
		if (canSaveSevenState)
		{
			PurchaseSuccessCall(string.Empty);
		}
    }
    #endregion

    /// <summary>
    /// The day the promotion started. Off Android the SDK names no start time (the editor names today): it starts today.
    /// </summary>
    private static DateTime PromotionStartTime(PaySDK.Promotion promotion)
    {
        string startTime = PaySDK.getPromotionStartTime(promotion);
        return startTime == string.Empty ? GVar.Instance.timestamp.Date : DateTime.Parse(startTime);
    }

    /// <summary>
    /// Gets called when the <see cref="SubMenuBase"/> is initially created.
    /// </summary>
    public override void Init()
    {
        base.Init();

        targetParent.SetActive(false);
    }

    /// <summary>
    /// Called when the close button is clicked
    /// </summary>
    public void EventCloseButtonClicked()
    {
        if (parentScript != null
            && parentScript.GetCurrentState() == InGameGUIController.InGameGUIState.EventMenu)
        {
            parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
        }
    }

    /// <summary>
    /// 移除所有的按钮
    /// </summary>
    public void removeAllTogBtn()
    {
        int len = TogBtnList.Count;
        for (int i = 0; i < len; ++i)
        {
            GameObject.Destroy(TogBtnList[i]);
        }
        TogBtnList.Clear();
        this.clonableEventListItem.transform.parent.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Populates all the info in the submenu
    /// </summary>
    protected override void PopulateSubMenu()
    {
        PaySDK.requestRecharge();//获取充值信息
        //活动促销 标题
        UILabel lblTitle = targetParent.transform.Find("TabText").GetComponent<UILabel>();
        if (lblTitle != null)
        {
            lblTitle.text = TextManager.GetText("TITLE_EVENT");
        }

        //活动1.充值金额奖励
        if (!PaySDK.isPromotionEnable(PaySDK.Promotion.RechargeCount))
        {
            targetParent.transform.Find("Panel - EvnetRechage").gameObject.SetActive(false);
        }
        else
        {
            GameObject newPage = NGUITools.AddChild(this.clonableEventListItem.transform.parent.gameObject, clonableEventListItem);
            newPage.transform.GetComponent<UIToggledObjects>().activate.Add(targetParent.transform.Find("Panel - EvnetRechage").gameObject);
            newPage.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("TOG_RECHAGE_COUNT");
            newPage.SetActive(true);
            TogBtnList.Add(newPage);

            //活动Panel - RechageCount
            UILabel lblRecharge = targetParent.transform.Find("Panel - EvnetRechage/Scroll View(ReChange) /title/label(totalRechage)").GetComponent<UILabel>();
            if (lblRecharge != null)
            {
                lblRecharge.text = TextManager.GetText("NOTIC_RECHAGE_COUNT");
            }

            UILabel lblRechargeTime = targetParent.transform.Find("Panel - EvnetRechage/Scroll View(ReChange) /title/label(totalRechageTime)").GetComponent<UILabel>();
            if (lblRechargeTime != null)
            {
                //活动时间 :2012.5.20-2012.5.21
                lblRechargeTime.text = PaySDK.getPromotionStartTime(PaySDK.Promotion.RechargeCount) + "至" + PaySDK.getPromotionFinishTime(PaySDK.Promotion.RechargeCount);
            }
            GameObject newGameObject = null;

            float UserRecharge = float.Parse(PaySDK.getRechargeCount(PaySDK.Promotion.RechargeCount));
            //下面添加各个充值项
            newGameObject = NGUITools.AddChild(this.clonableEventAchievement.transform.parent.gameObject, clonableEventAchievement);
            setAchievementItem(newGameObject.transform, "6元", new BagItem(BagManager.BagItemType.Res_Supplies_2k, 1), new BagItem(BagManager.BagItemType.Res_Coins_2k, 1), new BagItem(BagManager.BagItemType.BuildSpeed_5m, 1), 6, UserRecharge);

            newGameObject = NGUITools.AddChild(this.clonableEventAchievement.transform.parent.gameObject, clonableEventAchievement);
            setAchievementItem(newGameObject.transform, "10元", new BagItem(BagManager.BagItemType.Res_Supplies_2k, 3), new BagItem(BagManager.BagItemType.Res_Coins_2k, 3), new BagItem(BagManager.BagItemType.BuildSpeed_5m, 3), 10, UserRecharge);

            newGameObject = NGUITools.AddChild(this.clonableEventAchievement.transform.parent.gameObject, clonableEventAchievement);
            setAchievementItem(newGameObject.transform, "30元", new BagItem(BagManager.BagItemType.Res_Supplies_5k, 2), new BagItem(BagManager.BagItemType.Res_Coins_5k, 2), new BagItem(BagManager.BagItemType.BuildSpeed_30m, 2), 30, UserRecharge);

            newGameObject = NGUITools.AddChild(this.clonableEventAchievement.transform.parent.gameObject, clonableEventAchievement);
            setAchievementItem(newGameObject.transform, "60元", new BagItem(BagManager.BagItemType.Res_Supplies_5k, 3), new BagItem(BagManager.BagItemType.Res_Coins_5k, 3), new BagItem(BagManager.BagItemType.BuildSpeed_1h, 3), 60, UserRecharge);

            newGameObject = NGUITools.AddChild(this.clonableEventAchievement.transform.parent.gameObject, clonableEventAchievement);
            setAchievementItem(newGameObject.transform, "120元", new BagItem(BagManager.BagItemType.Res_Supplies_10k, 2), new BagItem(BagManager.BagItemType.Res_Coins_10k, 2), new BagItem(BagManager.BagItemType.SupplieSpeed_2h_2, 3), 120, UserRecharge);

            newGameObject = NGUITools.AddChild(this.clonableEventAchievement.transform.parent.gameObject, clonableEventAchievement);
            setAchievementItem(newGameObject.transform, "300元", new BagItem(BagManager.BagItemType.Res_Supplies_20k, 2), new BagItem(BagManager.BagItemType.Res_Coins_20k, 2), new BagItem(BagManager.BagItemType.SupplieSpeed_6h_2, 3), 300, UserRecharge);

            newGameObject = NGUITools.AddChild(this.clonableEventAchievement.transform.parent.gameObject, clonableEventAchievement);
            setAchievementItem(newGameObject.transform, "600元", new BagItem(BagManager.BagItemType.Res_Supplies_50k, 3), new BagItem(BagManager.BagItemType.Res_Coins_50k, 3), new BagItem(BagManager.BagItemType.SupplieSpeed_1d_2, 3), 600, UserRecharge);
            clonableEventAchievement.gameObject.SetActive(false);

            this.clonableEventAchievement.transform.parent.GetComponent<UIGrid>().Reposition();
            this.clonableEventAchievement.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();

        }

        //活动2.金额翻倍赠送道具
        if (!PaySDK.isPromotionEnable(PaySDK.Promotion.RechargeDouble))
        {
            targetParent.transform.Find("Panel - RechangeDouble").gameObject.SetActive(false);
        }
        else
        {
            GameObject newPage = NGUITools.AddChild(this.clonableEventListItem.transform.parent.gameObject, clonableEventListItem);
            newPage.transform.GetComponent<UIToggledObjects>().activate.Add(targetParent.transform.Find("Panel - RechangeDouble").gameObject);
            newPage.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("TOG_RECHAGE_DOUBLE");
            newPage.SetActive(true);
            TogBtnList.Add(newPage);
            //活动Panel - RechageCount
            UILabel lblRecharge = targetParent.transform.Find("Panel - RechangeDouble/title/label(totalRechage)").GetComponent<UILabel>();
            if (lblRecharge != null)
            {
                lblRecharge.text = TextManager.GetText("NOTIC_RECHAGE_DOUBLE");
            }

            UILabel lblRechargeTime = targetParent.transform.Find("Panel - RechangeDouble/title/label(totalRechageTime)").GetComponent<UILabel>();
            if (lblRechargeTime != null)
            {
                //活动时间 :2012.5.20-2012.5.21
                lblRechargeTime.text = PaySDK.getPromotionStartTime(PaySDK.Promotion.RechargeDouble) + "至" +
                    PaySDK.getPromotionFinishTime(PaySDK.Promotion.RechargeDouble);
            }
            UILabel lblDoubleRecharge = targetParent.transform.Find("Panel - RechangeDouble/Label(DoubleRechange)").GetComponent<UILabel>();
            if (lblDoubleRecharge != null)
            {
                //根据活动结束时间，获得活动持续时长。赋值给lblDoubleRecharge.text
                string [] timeRange=PaySDK.sendMsgToSvr(PaySDK.MSG_ID_RechargeDouble_Time, string.Empty).Split('|');
                if(timeRange.Length==2){
					try
					{
	                    lblDoubleRecharge.text = string.Format(TextManager.GetText("NOTIC_RECHARGE_DOUBLE_TEXT"), 
	                                     int.Parse(timeRange[0]), int.Parse(timeRange[0])+int.Parse(timeRange[1]));
					}catch(Exception)
					{
						
					}
                }
            }
        }

        //活动3.首次充值领奖
        if (!PaySDK.isPromotionEnable(PaySDK.Promotion.RechargeFirst))
        {
            targetParent.transform.Find("Panel - RechangeFirst").gameObject.SetActive(false);
        }
        else
        {
            GameObject newPage = NGUITools.AddChild(this.clonableEventListItem.transform.parent.gameObject, clonableEventListItem);
            newPage.transform.GetComponent<UIToggledObjects>().activate.Add(targetParent.transform.Find("Panel - RechangeFirst").gameObject);
            newPage.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("TOG_RECHAGE_FIRST");
            newPage.SetActive(true);
            TogBtnList.Add(newPage);
            //活动Panel - RechargeFirst
            UILabel lblRechargeTime = targetParent.transform.Find("Panel - RechangeFirst/title/label(totalRechageTime)").GetComponent<UILabel>();
            if (lblRechargeTime != null)
            {
                //活动时间 :2012.5.20-2012.5.21
                lblRechargeTime.text = PaySDK.getPromotionStartTime(PaySDK.Promotion.RechargeFirst) + "至" + PaySDK.getPromotionFinishTime(PaySDK.Promotion.RechargeFirst);
            }
            UILabel lblRechargeFirst = targetParent.transform.Find("Panel - RechangeFirst/title/SpriteItem/Label").GetComponent<UILabel>();
            if (lblRechargeFirst != null)
            {
                lblRechargeFirst.text = "首次充值任意金额可领取：";
            }
            Transform btnGetFirstRecharge = this.targetParent.transform.Find("Panel - RechangeFirst/btnGoRechage");

            if (!PaySDK.getRechageCountAchievementRecord(0))
            {
                if (btnGetFirstRecharge.Find("Background").GetComponent<UISprite>() != null)
                {
                    Debug.Log(btnGetFirstRecharge.Find("Background").GetComponent<UISprite>().atlas.name);
                    if (!btnGetFirstRecharge.Find("Background").GetComponent<UISprite>().atlas.name.Contains("grey"))
                        btnGetFirstRecharge.Find("Background").GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(btnGetFirstRecharge.Find("Background").GetComponent<UISprite>().atlas);
                }
                if (btnGetFirstRecharge.GetComponent<UIButtonMessage>() != null)
                {
                    btnGetFirstRecharge.GetComponent<UIButtonMessage>().enabled = false;
                }
                if (btnGetFirstRecharge.Find("Label") != null)
                {
                    btnGetFirstRecharge.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("EVENT_RECHAGE_ALREADY_GET");
                }
            }
            else if (int.Parse(PaySDK.getRechargeCount(PaySDK.Promotion.RechargeFirst)) <= 0)
            {
                if (btnGetFirstRecharge.Find("Background").GetComponent<UISprite>() != null)
                {
                    Debug.Log(btnGetFirstRecharge.Find("Background").GetComponent<UISprite>().atlas.name);
                    if (!btnGetFirstRecharge.Find("Background").GetComponent<UISprite>().atlas.name.Contains("grey"))
                        btnGetFirstRecharge.Find("Background").GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(btnGetFirstRecharge.Find("Background").GetComponent<UISprite>().atlas);
                }
                if (btnGetFirstRecharge.GetComponent<UIButtonMessage>() != null)
                {
                    btnGetFirstRecharge.GetComponent<UIButtonMessage>().enabled = false;
                }
            }
            //静态设置

            Transform bagitem = this.targetParent.transform.Find("Panel - RechangeFirst/title/SpriteItem/BagItem_0");
            if (bagitem != null)
            {
                BagSubMenu.setItemInfo(bagitem, BagManager.BagItemType.Res_Supplies_5k, 1);
            }
            UILabel itemLable = this.targetParent.transform.Find("Panel - RechangeFirst/title/SpriteItem/LabItem_1").GetComponent<UILabel>();
            if (itemLable != null)
            {
                itemLable.text = "5000钢材";
            }
            bagitem = this.targetParent.transform.Find("Panel - RechangeFirst/title/SpriteItem/BagItem_1");
            if (bagitem != null)
            {
                BagSubMenu.setItemInfo(bagitem, BagManager.BagItemType.Res_Coins_5k, 1);
            }
            itemLable = this.targetParent.transform.Find("Panel - RechangeFirst/title/SpriteItem/LabItem_2").GetComponent<UILabel>();
            if (itemLable != null)
            {
                itemLable.text = "5000金币";
            }
            bagitem = this.targetParent.transform.Find("Panel - RechangeFirst/title/SpriteItem/BagItem_2");
            if (bagitem != null)
            {
                BagSubMenu.setItemInfo(bagitem, BagManager.BagItemType.BuildSpeed_5m, 12);
            }
            itemLable = this.targetParent.transform.Find("Panel - RechangeFirst/title/SpriteItem/LabItem_3").GetComponent<UILabel>();
            if (itemLable != null)
            {
                itemLable.text = "5分钟加速";
            }
            bagitem = this.targetParent.transform.Find("Panel - RechangeFirst/title/SpriteItem/BagItem_3");
            if (bagitem != null)
            {
                BagSubMenu.setItemInfo(bagitem, BagManager.BagItemType.BuildSpeed_30m, 12);
            }
            itemLable = this.targetParent.transform.Find("Panel - RechangeFirst/title/SpriteItem/LabItem_4").GetComponent<UILabel>();
            if (itemLable != null)
            {
                itemLable.text = "30分钟加速";
            }
            bagitem = this.targetParent.transform.Find("Panel - RechangeFirst/title/SpriteItem/BagItem_4");
            if (bagitem != null)
            {
                BagSubMenu.setItemInfo(bagitem, BagManager.BagItemType.CoinsSpeed_1h_2, 1);
            }
            itemLable = this.targetParent.transform.Find("Panel - RechangeFirst/title/SpriteItem/LabItem_5").GetComponent<UILabel>();
            if (itemLable != null)
            {
                itemLable.text = "一小时双倍";
            }
            bagitem = this.targetParent.transform.Find("Panel - RechangeFirst/title/SpriteItem/BagItem_5");
            if (bagitem != null)
            {
                BagSubMenu.setItemInfo(bagitem, BagManager.BagItemType.SupplieSpeed_1h_2, 1);
            }
            itemLable = this.targetParent.transform.Find("Panel - RechangeFirst/title/SpriteItem/LabItem_6").GetComponent<UILabel>();
            if (itemLable != null)
            {
                itemLable.text = "一小时双倍";
            }
        }

        //4.UC APPSTORE官方渠道礼包
        if (!PaySDK.isPromotionEnable(PaySDK.Promotion.UC))
        {
            targetParent.transform.Find("Panel - UC").gameObject.SetActive(false);
        }
        else
        {
            string adChannelID = PaySDK.sendMsgToSvr(PaySDK.MSG_ID_GetChannelID, string.Empty);
            if (adChannelID.Equals("9360"))
            {
				//神秘礼包
				setMystery();
            }
            else {
                GameObject newPage = NGUITools.AddChild(this.clonableEventListItem.transform.parent.gameObject, clonableEventListItem);
                newPage.transform.GetComponent<UIToggledObjects>().activate.Add(targetParent.transform.Find("Panel - UC").gameObject);
                string content = string.Empty;
                if (adChannelID.Equals("9287"))
                {
                    content = TextManager.GetText("TOG_UC");
                }
                else
                {
                    content = TextManager.GetText("TOG_CHANNEL");
                }
                newPage.transform.Find("TabText").GetComponent<UILabel>().text = content;
                newPage.SetActive(true);
                TogBtnList.Add(newPage);

                targetParent.transform.Find("Panel - UC/Exchage").gameObject.SetActive(false);

                UILabel lblRechargeTime = targetParent.transform.Find("Panel - UC/title/label(totalRechageTime)").GetComponent<UILabel>();
                if (lblRechargeTime != null)
                {
                    string content2 = string.Empty;
                    if (adChannelID.Equals("9287"))
                    {
                        content2 = TextManager.GetText("PROMOTION_UC");
                    }
                    else
                    {
                        content2 = TextManager.GetText("PROMOTION_CHANNEL");
                    }
                    lblRechargeTime.text = content2;
                }
                UILabel lblTitle3 = targetParent.transform.Find("Panel - UC/title/SpriteItem/Label").GetComponent<UILabel>();
                if (lblTitle3 != null)
                {
                    string content3 = string.Empty;
                    if (adChannelID.Equals("9287"))
                    {
                        content3 = TextManager.GetText("PROMOTION_UC_AD");
                    }
                    else
                    {
                        content3 = TextManager.GetText("PROMOTION_CHANNEL_AD");
                    }
                    lblTitle3.text = content3;
                }

                //奖励
                UILabel itemLable = this.targetParent.transform.Find("Panel - UC/title/SpriteItem/LabItem_1").GetComponent<UILabel>();
                if (itemLable != null)
                {
                    itemLable.text = "2000钢材";
                }
                itemLable = this.targetParent.transform.Find("Panel - UC/title/SpriteItem/LabItem_2").GetComponent<UILabel>();
                if (itemLable != null)
                {
                    itemLable.text = "2000金币";
                }
                itemLable = this.targetParent.transform.Find("Panel - UC/title/SpriteItem/LabItem_3").GetComponent<UILabel>();
                if (itemLable != null)
                {
                    itemLable.text = "5分钟加速";
                }
                Transform bagitem = this.targetParent.transform.Find("Panel - UC/title/SpriteItem/BagItem_0");
                if (bagitem != null)
                {
                    BagSubMenu.setItemInfo(bagitem, BagManager.BagItemType.Res_Supplies_2k, 1);
                }
                bagitem = this.targetParent.transform.Find("Panel - UC/title/SpriteItem/BagItem_1");
                if (bagitem != null)
                {
                    BagSubMenu.setItemInfo(bagitem, BagManager.BagItemType.Res_Coins_2k, 1);
                }
                bagitem = this.targetParent.transform.Find("Panel - UC/title/SpriteItem/BagItem_2");
                if (bagitem != null)
                {
                    BagSubMenu.setItemInfo(bagitem, BagManager.BagItemType.BuildSpeed_5m, 12);
                }
            }
        }

        //新手奖励
        if (!PaySDK.isPromotionEnable(PaySDK.Promotion.RookieGift))
        {
            targetParent.transform.Find("Panel - RooikeGift").gameObject.SetActive(false);
        }
        else
        {
            GameObject newPage = NGUITools.AddChild(this.clonableEventListItem.transform.parent.gameObject, clonableEventListItem);
            newPage.transform.GetComponent<UIToggledObjects>().activate.Add(targetParent.transform.Find("Panel - RooikeGift").gameObject);
            newPage.transform.Find("TabText").GetComponent<UILabel>().text = "天降奇兵";
            newPage.SetActive(true);
            TogBtnList.Add(newPage);

            UILabel lblDate = targetParent.transform.Find("Panel - RooikeGift/date").GetComponent<UILabel>();
            if (lblDate != null)
            {
                lblDate.text = PaySDK.getPromotionStartTime(PaySDK.Promotion.RookieGift) + "至" + PaySDK.getPromotionFinishTime(PaySDK.Promotion.RookieGift);
            }
        }

        //战车补给
        if (!PaySDK.isPromotionEnable(PaySDK.Promotion.ChariotGift))
        {
            targetParent.transform.Find("Panel - ChariotGift").gameObject.SetActive(false);
        }
        else
        {
            GameObject newPage = NGUITools.AddChild(this.clonableEventListItem.transform.parent.gameObject, clonableEventListItem);
            newPage.transform.GetComponent<UIToggledObjects>().activate.Add(targetParent.transform.Find("Panel - ChariotGift").gameObject);
            newPage.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("CHARIOT_GIFT");
            newPage.SetActive(true);
            TogBtnList.Add(newPage);

            UILabel lblDate = targetParent.transform.Find("Panel - ChariotGift/date").GetComponent<UILabel>();
            if (lblDate != null)
            {
                lblDate.text = PaySDK.getPromotionStartTime(PaySDK.Promotion.RookieGift) + "至" + PaySDK.getPromotionFinishTime(PaySDK.Promotion.RookieGift);
            }
        }
		
		if (targetParent.transform.Find("Panel - EvnetSeven") == null)
        {
            //新增七日活动页签
            Transform recharge = targetParent.transform.Find("Panel - EvnetRechage");
            GameObject pageSeven = (GameObject)Instantiate(Resources.Load("Panel - EvnetSeven"));
            pageSeven.name = "Panel - EvnetSeven";
            pageSeven.transform.parent = recharge.parent;
            pageSeven.transform.localPosition = recharge.localPosition;
            pageSeven.transform.localRotation = recharge.localRotation;
            pageSeven.transform.localScale = recharge.localScale;
        }
        //七日活动
        if (!PaySDK.isPromotionEnable(PaySDK.Promotion.RechargeSeven))
        {
            targetParent.transform.Find("Panel - EvnetSeven").gameObject.SetActive(false);
        }
        else
        {
            Dictionary<int, BagItem[]> sevenGifts = new Dictionary<int, BagItem[]>();
            int currentDay = (GVar.Instance.timestamp - PromotionStartTime(PaySDK.Promotion.RechargeSeven)).Days + 1;
            string content = PaySDK.sendMsgToSvr(PaySDK.MSG_ID_Promotion_G1, "96");
			
			try {
	            string[] gifts = content.Split('|');
	            for (int i = 0; i < gifts.Length; i++)
	            {
	                string[] material = gifts[i].Split(';');
	                BagItem[] items = new BagItem[material.Length];
	                for (int n = 0; n < material.Length; n++)
	                {
	                    string[] temp = material[n].Split(':');
	                    items[n] = new BagItem((BagManager.BagItemType)(int.Parse(temp[0])), int.Parse(temp[1]));
	                }
	                sevenGifts.Add(i + 1, items);
	            }
			}
			catch {
				content = defaultSevenRewardData;
				string[] gifts = content.Split('|');
	            for (int i = 0; i < gifts.Length; i++)
	            {
	                string[] material = gifts[i].Split(';');
	                BagItem[] items = new BagItem[material.Length];
	                for (int n = 0; n < material.Length; n++)
	                {
	                    string[] temp = material[n].Split(':');
	                    items[n] = new BagItem((BagManager.BagItemType)(int.Parse(temp[0])), int.Parse(temp[1]));
	                }
	                sevenGifts.Add(i + 1, items);
	            }
			}
			
            GameObject itemsTemplate = targetParent.transform.Find("Panel - EvnetSeven/Scroll View(ReChange) /UIGrid/Item0").gameObject;

            GameObject newPage = NGUITools.AddChild(this.clonableEventListItem.transform.parent.gameObject, clonableEventListItem);
            newPage.transform.GetComponent<UIToggledObjects>().activate.Add(targetParent.transform.Find("Panel - EvnetSeven").gameObject);
            newPage.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("TOG_RECHAGE_SEVEN");
            newPage.SetActive(true);
            TogBtnList.Add(newPage);

            UILabel lblRecharge = targetParent.transform.Find("Panel - EvnetSeven/Scroll View(ReChange) /title/label(totalRechage)").GetComponent<UILabel>();
            if (lblRecharge != null)
            {
                lblRecharge.text = TextManager.GetText("SEVEV_NOTIC_RECHAGE");
            }
            UILabel lblRechargeTime = targetParent.transform.Find("Panel - EvnetSeven/Scroll View(ReChange) /title/label(totalRechageTime)").GetComponent<UILabel>();
            if (lblRechargeTime != null)
            {
                lblRechargeTime.text = "活动时间 :" + PaySDK.getPromotionStartTime(PaySDK.Promotion.RechargeSeven) + "至" + PaySDK.getPromotionFinishTime(PaySDK.Promotion.RechargeSeven);
            }
            GameObject newGameObject = null;

            float UserRecharge = float.Parse(PaySDK.getRechargeCount(PaySDK.Promotion.RechargeSeven));
            for (int i = 0; i < 7; i++)
            {
                newGameObject = NGUITools.AddChild(itemsTemplate.transform.parent.gameObject, itemsTemplate);
                newGameObject.name = "Item_" + (i + 1);
                newGameObject.transform.localScale = new Vector3(0.5f, 1f, 1f);
                setSevenAchievementItem(newGameObject.transform, sevenGifts[i + 1], i + 1, currentDay);
            }
            itemsTemplate.SetActive(false);
            clonableEventAchievement.gameObject.SetActive(false);

            this.clonableEventAchievement.transform.parent.GetComponent<UIGrid>().Reposition();
            this.clonableEventAchievement.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();

        }

        //All done, remove super
        clonableEventListItem.SetActive(false);
        this.clonableEventListItem.transform.parent.parent.GetComponent<UIScrollView>().firstPress = true;
        this.clonableEventListItem.transform.parent.GetComponent<UIGrid>().Reposition();
    }
	//神秘礼包
	private void setMystery(){
		//4.神秘礼包
		GameObject newPage = NGUITools.AddChild(this.clonableEventListItem.transform.parent.gameObject, clonableEventListItem);
		newPage.transform.GetComponent<UIToggledObjects>().activate.Add(targetParent.transform.Find("Panel - mystery").gameObject);
		newPage.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("TOG_MYSTERY");
		newPage.SetActive(true);
		TogBtnList.Add(newPage);
		
		targetParent.transform.Find("Panel - mystery/Exchage").gameObject.SetActive(false);

		UILabel lblRechargeTime = targetParent.transform.Find("Panel - mystery/title/label(totalRechageTime)").GetComponent<UILabel>();
		if (lblRechargeTime != null)
		{
			lblRechargeTime.text = TextManager.GetText("PROMOTION_MYSTERY");
		}
		UILabel lblTitle3 = targetParent.transform.Find("Panel - mystery/title/SpriteItem/Label").GetComponent<UILabel>();
		if (lblTitle3 != null)
		{
			lblTitle3.text = TextManager.GetText("PROMOTION_MYSTERY_AD");
		}
	}
    public void setAchievementItem(Transform transform, string rechage, BagItem one, BagItem two, BagItem three, int moneyValue, float UserRecharge)
    {
        UILabel lable_Rechage = transform.Find("Label(RechangeLevel)").GetComponent<UILabel>();
        if (lable_Rechage != null)
        {
            lable_Rechage.text = rechage;
        }
        UILabel lable_RechageAlreadyValue = transform.Find("Label(RechageAlready)").GetComponent<UILabel>();
        if (lable_RechageAlreadyValue != null)
        {
            lable_RechageAlreadyValue.text = string.Format(TextManager.GetText("EVENT_ALREADY_RECHAGE"), PaySDK.getRechargeCount(PaySDK.Promotion.RechargeCount));
        }
        //设置物品
        Transform itemBag = transform.Find("BagItem_0");
        if (itemBag != null)
        {
            BagSubMenu.setItemInfo(itemBag, one.type, one.amount);
        }
        itemBag = transform.Find("BagItem_1");
        if (itemBag != null)
        {
            BagSubMenu.setItemInfo(itemBag, two.type, two.amount);
        }
        itemBag = transform.Find("BagItem_2");
        if (itemBag != null)
        {
            BagSubMenu.setItemInfo(itemBag, three.type, three.amount);
        }

        transform.localScale = clonableEventAchievement.transform.localScale;
        if (UserRecharge >= moneyValue)
        {
            if (PaySDK.getRechageCountAchievementRecord(moneyValue))
            {
            }
            else
            {
                transform.transform.Find("btnGet").GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(this.clonableEventAchievement.transform.Find("btnGet").GetComponent<UISprite>().atlas);
                transform.transform.Find("btnGet").GetComponent<UIButtonMessage>().enabled = false;
                transform.transform.Find("btnGet/Label").GetComponent<UILabel>().text = TextManager.GetText("EVENT_RECHAGE_ALREADY_GET");
            }
        }
        else
        {

            transform.transform.Find("btnGet").GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(this.clonableEventAchievement.transform.Find("btnGet").GetComponent<UISprite>().atlas);
            transform.transform.Find("btnGet").GetComponent<UIButtonMessage>().enabled = false;
        }
    }

    public void setSevenAchievementItem(Transform _transform, BagItem[] items, int index, int currentDay)
    {
        _transform.GetComponent<UISprite>().SetDimensions(1320, 90 * items.Length);
        _transform.GetComponent<BoxCollider>().size = new Vector3(1320, 90 * items.Length);

        string[] chineseNumbers = TextManager.GetText("CHINESEDAYS_TEXTS").Split(',');
        UILabel text = _transform.FindChild("NumbersText").GetComponent<UILabel>();
        if (text) text.text = chineseNumbers[index - 1];
        UISprite sprite = _transform.FindChild("NumbersSprite").GetComponent<UISprite>();
        if (sprite) sprite.spriteName = "Numbers_" + index;
        GameObject bagItemPrefab = null;
        bool state = PaySDK.getRechageCountAchievementRecord(10000 + index);
        int haveGet = PlayerPrefs.GetInt("HaveGet_Item_" + index, 0);
        Debug.Log("state=" + state + "  ;index=" + index + " ;current=" + currentDay + " ;PlayerPrefs.Get=" + haveGet);
        if (haveGet == 0)
        {
            //无领取状态
            _transform.Find("btnGet").GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(this.clonableEventAchievement.transform.Find("btnGet").GetComponent<UISprite>().atlas);
            _transform.FindChild("btnGet").GetComponent<UIButtonMessage>().enabled = false;
        }
        else if (haveGet == 1)
        {
            //已经领取
            if (index != currentDay)
            {
                _transform.Find("btnGet").GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(this.clonableEventAchievement.transform.Find("btnGet").GetComponent<UISprite>().atlas);
                _transform.FindChild("btnGet").GetComponent<UIButtonMessage>().enabled = false;
            }
        }
        else if (haveGet == 2)
        {
            _transform.Find("btnGet").GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(this.clonableEventAchievement.transform.Find("btnGet").GetComponent<UISprite>().atlas);
            _transform.FindChild("btnGet").GetComponent<UIButtonMessage>().enabled = false;
            _transform.FindChild("btnGet/Label").GetComponent<UILabel>().text = TextManager.GetText("EVENT_RECHAGE_ALREADY_GET");
        }
        Transform temp = _transform.FindChild("UIGrid/BagItem_0");
        for (int i = 0; i < items.Length; i++)
        {
            bagItemPrefab = NGUITools.AddChild(temp.parent.gameObject, temp.gameObject);
            bagItemPrefab.transform.localScale = Vector3.one * 0.75f;
            if (bagItemPrefab != null)
            {
                BagSubMenu.setItemInfo(bagItemPrefab.transform, items[i].type, items[i].amount);
                bagItemPrefab.transform.FindChild("Label(depict)").GetComponent<UILabel>().text = BagSubMenu.GetItemName(BagManager.GetItemInfoByType(items[i].type)) + " [FFFF00]x" + items[i].amount;
            }
        }
        temp.gameObject.SetActive(false);
    }

    public void getFirstRecharge(GameObject caller)
    {
        if (!GUIHelper.IsGoodClickTimeFor(ref parentScript.mainHudLastClickTime))
        {
            return;
        }
        if (int.Parse(PaySDK.getRechargeCount(PaySDK.Promotion.RechargeFirst)) > 0 && PaySDK.getRechageCountAchievementRecord(0))
        {
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Supplies_5k, 1);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Coins_5k, 1);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.BuildSpeed_5m, 20);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.BuildSpeed_30m, 10);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.SupplieSpeed_1h_2, 2);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.CoinsSpeed_1h_2, 2);
            PaySDK.setRewardState(0);
        }
        if (caller.transform.Find("Background").GetComponent<UISprite>() != null)
        {
            caller.transform.Find("Background").GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(caller.transform.Find("Background").GetComponent<UISprite>().atlas);
        }
        if (caller.transform.GetComponent<UIButtonMessage>() != null)
        {
            caller.transform.GetComponent<UIButtonMessage>().enabled = false;
        }
        if (caller.transform.Find("Label") != null)
        {
            caller.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("EVENT_RECHAGE_ALREADY_GET");
        }
    }

    public void PurchaseSuccessCall()
    {
        canSaveSevenState = true;
    }

	private void PurchaseSuccessCall(string str) {
		Debug.LogError("PurchaseSuccessCall:" + str);
        if (PaySDK.isPromotionEnable(PaySDK.Promotion.RechargeSeven))//七日充值
        {
            int currentDay = (GVar.Instance.timestamp - PromotionStartTime(PaySDK.Promotion.RechargeSeven)).Days + 1;
			Debug.LogError("currentDay =" + currentDay);
            if (currentDay < 8)//结束日期是第八天
            {
                if (PlayerPrefs.GetInt("HaveGet_Item_" + currentDay, 0) == 0)
                {
                    PlayerPrefs.SetInt("HaveGet_Item_" + currentDay, 1);
                }
            }
        }
		canSaveSevenState = false;
	}

    /// <summary>
    /// 七日领取
    /// </summary>
    /// <param name="caller"></param>
    public void SendAchievementSeven(GameObject caller)
    {
        if (!GUIHelper.IsGoodClickTimeFor(ref parentScript.mainHudLastClickTime))
        {
            return;
        }
        Dictionary<int, BagItem[]> sevenGifts = new Dictionary<int, BagItem[]>();
        int currentDay = (GVar.Instance.timestamp - PromotionStartTime(PaySDK.Promotion.RechargeSeven)).Days + 1;
        string content = PaySDK.sendMsgToSvr(PaySDK.MSG_ID_Promotion_G1, "96");
		
		try {		
	        string[] gifts = content.Split('|');
	        for (int i = 0; i < gifts.Length; i++)
	        {
	            string[] material = gifts[i].Split(';');
	            BagItem[] items = new BagItem[material.Length];
	            for (int n = 0; n < material.Length; n++)
	            {
	                string[] temp = material[n].Split(':');
	                items[n] = new BagItem((BagManager.BagItemType)(int.Parse(temp[0])), int.Parse(temp[1]));
	            }
	            sevenGifts.Add(i + 1, items);
	        }
		}
		catch {
			Debug.LogError("Seven Error");
			content = defaultSevenRewardData;
			string[] gifts = content.Split('|');
	        for (int i = 0; i < gifts.Length; i++)
	        {
	            string[] material = gifts[i].Split(';');
	            BagItem[] items = new BagItem[material.Length];
	            for (int n = 0; n < material.Length; n++)
	            {
	                string[] temp = material[n].Split(':');
	                items[n] = new BagItem((BagManager.BagItemType)(int.Parse(temp[0])), int.Parse(temp[1]));
	            }
	            sevenGifts.Add(i + 1, items);
	        }
		}
		
		
        string itemName = string.Empty;
        switch (caller.transform.parent.name)
        {
            case "Item_1":
                for (int i = 0; i < sevenGifts[1].Length; i++)
                {
                    GVar.Instance.user.addBagItem(sevenGifts[1][i].type, sevenGifts[1][i].amount);
                    itemName += BagSubMenu.GetItemName(BagManager.GetItemInfoByType(sevenGifts[1][i].type)) + "[FFFF00]x" + sevenGifts[1][i].amount + "   ";
                }
                PaySDK.setRewardState(10001);
                break;
            case "Item_2":
                for (int i = 0; i < sevenGifts[2].Length; i++)
                {
                    GVar.Instance.user.addBagItem(sevenGifts[2][i].type, sevenGifts[2][i].amount);
                    itemName += BagSubMenu.GetItemName(BagManager.GetItemInfoByType(sevenGifts[2][i].type)) + " [FFFF00]x" + sevenGifts[2][i].amount + "   ";
                }
                PaySDK.setRewardState(10002);
                break;
            case "Item_3":
                for (int i = 0; i < sevenGifts[3].Length; i++)
                {
                    GVar.Instance.user.addBagItem(sevenGifts[3][i].type, sevenGifts[3][i].amount);
                    itemName += BagSubMenu.GetItemName(BagManager.GetItemInfoByType(sevenGifts[3][i].type)) + " [FFFF00]x" + sevenGifts[3][i].amount + "   ";
                }
                PaySDK.setRewardState(10003);
                break;
            case "Item_4":
                for (int i = 0; i < sevenGifts[4].Length; i++)
                {
                    GVar.Instance.user.addBagItem(sevenGifts[4][i].type, sevenGifts[4][i].amount);
                    itemName += BagSubMenu.GetItemName(BagManager.GetItemInfoByType(sevenGifts[4][i].type)) + " [FFFF00]x" + sevenGifts[4][i].amount + "   ";
                }
                PaySDK.setRewardState(10004);
                break;
            case "Item_5":
                for (int i = 0; i < sevenGifts[5].Length; i++)
                {
                    GVar.Instance.user.addBagItem(sevenGifts[5][i].type, sevenGifts[5][i].amount);
                    itemName += BagSubMenu.GetItemName(BagManager.GetItemInfoByType(sevenGifts[5][i].type)) + " [FFFF00]x" + sevenGifts[5][i].amount + "   ";
                }
                PaySDK.setRewardState(10005);
                break;
            case "Item_6":
                for (int i = 0; i < sevenGifts[6].Length; i++)
                {
                    GVar.Instance.user.addBagItem(sevenGifts[6][i].type, sevenGifts[6][i].amount);
                    itemName += BagSubMenu.GetItemName(BagManager.GetItemInfoByType(sevenGifts[6][i].type)) + " [FFFF00]x" + sevenGifts[6][i].amount + "   ";
                }
                PaySDK.setRewardState(10006);
                break;
            case "Item_7":
                for (int i = 0; i < sevenGifts[7].Length; i++)
                {
                    GVar.Instance.user.addBagItem(sevenGifts[7][i].type, sevenGifts[7][i].amount);
                    itemName += BagSubMenu.GetItemName(BagManager.GetItemInfoByType(sevenGifts[7][i].type)) + " [FFFF00]x" + sevenGifts[7][i].amount + "   ";
                }
                PaySDK.setRewardState(10007);
                break;
            default:
                return;
        }
        PlayerPrefs.SetInt("HaveGet_" + caller.transform.parent.name, 2);

        if (caller.transform.GetComponent<UISprite>() != null)
        {
            caller.transform.GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(caller.transform.GetComponent<UISprite>().atlas);
        }
        if (caller.transform.GetComponent<UIButtonMessage>() != null)
        {
            caller.transform.GetComponent<UIButtonMessage>().enabled = false;
        }
        if (caller.transform.Find("Label") != null)
        {
            caller.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("EVENT_RECHAGE_ALREADY_GET");
        }
        //弹出获取的物品
        ControllerHelper.inGameGUIController.ShowPositiveNotificationText("恭喜你获得：" + itemName, typeof(InGameGUIController).Name, ColorHelper.positivePopupText);
    }

    public void SendAchievementRechageCount(GameObject caller)
    {
        if (!GUIHelper.IsGoodClickTimeFor(ref parentScript.mainHudLastClickTime))
        {
            return;
        }
        switch (caller.transform.parent.Find("Label(RechangeLevel)").GetComponent<UILabel>().text)
        {
            case "6元":
                PaySDK.setRewardState(6);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Supplies_2k, 1);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Coins_2k, 1);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.BuildSpeed_5m, 1);
                break;
            case "10元":
                PaySDK.setRewardState(10);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Supplies_2k, 3);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Coins_2k, 3);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.BuildSpeed_5m, 3);
                break;
            case "30元":
                PaySDK.setRewardState(30);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Supplies_5k, 2);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Coins_5k, 2);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.BuildSpeed_30m, 2);
                break;
            case "60元":
                PaySDK.setRewardState(60);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Supplies_5k, 3);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Coins_5k, 3);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.BuildSpeed_1h, 3);
                break;
            case "120元":
                PaySDK.setRewardState(120);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Supplies_10k, 2);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Coins_10k, 2);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.SupplieSpeed_2h_2, 3);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.CoinsSpeed_2h_2, 3);
                break;
            case "300元":
                PaySDK.setRewardState(300);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Supplies_20k, 2);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Coins_20k, 2);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.SupplieSpeed_6h_2, 3);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.CoinsSpeed_6h_2, 3);
                break;
            case "600元":
                PaySDK.setRewardState(600);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Supplies_50k, 3);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.Res_Coins_50k, 3);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.SupplieSpeed_1d_2, 3);
                GVar.Instance.user.addBagItem(BagManager.BagItemType.CoinsSpeed_1d_2, 1);
                break;
            default:
                break;
        }
        if (caller.transform.GetComponent<UISprite>() != null)
        {
            caller.transform.GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(caller.transform.GetComponent<UISprite>().atlas);
        }
        if (caller.transform.GetComponent<UIButtonMessage>() != null)
        {
            caller.transform.GetComponent<UIButtonMessage>().enabled = false;
        }
        if (caller.transform.Find("Label") != null)
        {
            caller.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("EVENT_RECHAGE_ALREADY_GET");
        }
    }
	
    public void SettingsButtonClickedByEvent()
    {
        targetParent.transform.Find("Panel - UC/Exchage").gameObject.SetActive(true);
    }
    public void BackToUC()
    {
        targetParent.transform.Find("Panel - UC/Exchage").gameObject.SetActive(false);
    }
	
	public void MysteryGiftExchangeClicked()
	{
		targetParent.transform.Find("Panel - mystery/Exchage").gameObject.SetActive(true);
	}
	public void BackToMystery()
	{
		targetParent.transform.Find("Panel - mystery/Exchage").gameObject.SetActive(false);
	}
    public void sendUcCode()
    {
        string code = targetParent.transform.Find("Panel - UC/Exchage/ChangeCodeBg/Input/Label").GetComponent<UILabel>().text;
        PaySDK.sendMsgToSvr(PaySDK.MSG_ID_Exchange, code);
    }
	
	public void sendMysteryCode()
    {
        string code = targetParent.transform.Find("Panel - mystery/Exchage/ChangeCodeBg/Input/Label").GetComponent<UILabel>().text;
        PaySDK.sendMsgToSvr(PaySDK.MSG_ID_Exchange, code);
    }

    /// <summary>
    /// 天降奇兵
    /// </summary>
    public void RookieButtonClicked()
    {
        if (!GUIHelper.IsGoodClickTimeFor(ref coldTime))
        {
            return;
        }
        gameResourceToBuyAfterOk = new GameResource(60, GameResource.ResourceType.Medals);

        bool playerHasEnoughMedals = GVar.Instance.user.CanAfford(gameResourceToBuyAfterOk);
        if (playerHasEnoughMedals)      // If the player has enough medals, buy the defense
        {
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Unit_Jetpack, 2);

            GVar.Instance.NeedToPopUpBuyRookieGift = true;
            GVar.Instance.user.UseResource(gameResourceToBuyAfterOk);
            NetClient.SendCommand("UseMedal", gameResourceToBuyAfterOk.amount);
        }
        else // Else show the popup to go to the shop and reload the gold resource item
        {
            parentScript.finishWithMedalsPopup.SetGoToShopAction((GVar.Instance.user.CalculateNeededMedalsForResourceBuy(gameResourceToBuyAfterOk) - GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Medals)));
        }
    }

    /// <summary>
    /// 战车补给
    /// </summary>
    public void ChariotButtonClicked()
    {
        if (!GUIHelper.IsGoodClickTimeFor(ref coldTime))
        {
            return;
        }
        gameResourceToBuyAfterOk = new GameResource(300, GameResource.ResourceType.Medals);

        bool playerHasEnoughMedals = GVar.Instance.user.CanAfford(gameResourceToBuyAfterOk);
        if (playerHasEnoughMedals)      // If the player has enough medals, buy the defense
        {
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Unit_ArmouredFightingVehicle, 2);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Unit_AttackHelicopter, 2);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Unit_BombRobot, 2);
            GVar.Instance.user.addBagItem(BagManager.BagItemType.Card_ArtilleryStrike, 2);
            GVar.Instance.NeedToPopUpBuyChariotGift = true;
            GVar.Instance.user.UseResource(gameResourceToBuyAfterOk);
            NetClient.SendCommand("UseMedal", gameResourceToBuyAfterOk.amount);
        }
        else // Else show the popup to go to the shop and reload the gold resource item
        {
            parentScript.finishWithMedalsPopup.SetGoToShopAction((GVar.Instance.user.CalculateNeededMedalsForResourceBuy(gameResourceToBuyAfterOk) - GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Medals)));
        }
    }
}
