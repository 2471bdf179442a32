using System;
using System.Collections.Generic;

/// <summary>
/// Schedules device notifications when the app pauses or quits, and clears them on start and
/// resume, so they only arrive while the game is not in front.
/// </summary>
public class LocalNotificationHandler : UnityEngine.MonoBehaviour
{
    public struct LocalNotificationEvent
    {
        public DateTime triggerTime;
        public NotificationTypes notificationType;
        public Base.BuildingType buildingType;

        public LocalNotificationEvent(DateTime newTriggerTime, NotificationTypes newNotificationType, Base.BuildingType newBuildingType)
        {
            this.triggerTime = newTriggerTime;
            this.notificationType = newNotificationType;
            this.buildingType = newBuildingType;
        }

        public LocalNotificationEvent(DateTime newTriggerTime, NotificationTypes newNotificationType)
        {
            this.triggerTime = newTriggerTime;
            this.notificationType = newNotificationType;
            this.buildingType = Base.BuildingType.NONE;   // Only constructions and ugradrades are related to Buildings. All the rest are not
        }
    }

    public enum NotificationTypes
    {
        BuildingUpgradeReady,
        BuildingConstructionReady,
        TroopsReady,
        DailyMissionEndingSoon,
        GoldFull,
        SteelFull,
        AllResourceFull
    }

    // This flag is a check against devices automatically calling scheduling BEFORE 
    // Applovin has taken the screen over where (one can give additional permissions to user for push notifications)
    public static bool areWeReadyForLocalNotifications = false;
    
    /// <summary>
    /// Seconds, compared against GVar's timestamp rather than the system clock.
    /// </summary>
    private readonly double cutoutTime = 5.0;
    private DateTime lastCallTime = DateTime.MinValue;
    
    void Start()
    {
        // Removes notifications scheduled by an earlier session so they don't fire during play.
        ClearAllLocalNotifications();
    }

    void OnApplicationQuit()
    {
        ClearAllLocalNotifications();
        // Clearing first lets the new batch replace the old one instead of adding to it.
        AddAllLocalNotifications();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            ClearAllLocalNotifications();
            AddAllLocalNotifications();
        }
        else
        {
            // On resume the player is back in game, so pending notifications are dropped.
            ClearAllLocalNotifications();
        }
    }

    /// <summary>
    /// Clears all local notifications.
    /// Always call this before you call AddAllLocalNotifications()
    /// </summary>
    private void ClearAllLocalNotifications()
    {
        // Without a passed age gate, nothing is cleared and lastCallTime is not reset.
        if (!IsAgeGatePassed())
        {
            return;
        }
        // Remove any pending notifications
        xaNotification.clearNotification();
        // Resetting lets the next AddAllLocalNotifications run regardless of the cutout window.
        lastCallTime = DateTime.MinValue;
    }

    /// <summary>
    /// Adds all local notifications.
    /// Always call ClearAllLocalNotifications() before you call this.
    /// </summary>
    private void AddAllLocalNotifications()
    {
        // Static flag; nothing is scheduled until it is set.
        if (!areWeReadyForLocalNotifications)
        {
            return;
        }
        
        // Logging back into game twice in a short time can cause you to receive duplicate batches
        // of local notifications. AddAllLocalNotifications() itself is called when logging out of the game.
        // As such, placing the subsequent login/out cycle in close succession could stack
        // up notifications for the current device system just because the two notification management
        // calls to clear/add were called multiple times in rapid succession. 
        // Adding this additional measure combats this by only allowing this method to be executed once
        // during this periodic interval.
        if (GVar.Instance.playerBase == null)
        {
            return;
        }
        
        // E.g. last call at 12:00:00: a call at 12:00:03 is skipped, one at 12:00:05 runs because
        // the comparison is strict.
        if (lastCallTime.AddSeconds(cutoutTime) > GVar.Instance.timestamp)
        {
            return;
        }
        lastCallTime = GVar.Instance.timestamp;
        
        List<LocalNotificationEvent> notificationQueue = new List<LocalNotificationEvent>();
        
        BuildingBase[] buildings = GVar.Instance.playerBase.GetBuildingsArray();
        // For Troop training complete time
        DateTime trainingCompleteTime = GVar.Instance.timestamp;

        // For Resource storages timestamps
        DateTime goldFullTime = new DateTime(0);
        // Ticks 0 marks "unset"; the first matching building always replaces it. With no such
        // building it stays before now and no notification is added.
        DateTime steelFullTime = new DateTime(0);
        // Starts at now and only moves later, so it ends as the latest full time over both
        // building types.
        DateTime allResourcesFullTime = GVar.Instance.timestamp;

        // First look at all the buildings in base and add
        // upgrade and construction complete events to list
        for (int i = 0; i < buildings.Length; i++)
        {
            // If the building is under construction...
            if (buildings[i].buildingCompletedTime > GVar.Instance.timestamp)
            {
                // Add its completion time to the list
                notificationQueue.Add(new LocalNotificationEvent(buildings[i].buildingCompletedTime,
                    NotificationTypes.BuildingConstructionReady,
                    buildings[i].buildingType));
            }

            // If the building is under upgrade...
            if (buildings[i].upgradeCompletedTime > GVar.Instance.timestamp)
            {
                // Add its completion time to the list
                notificationQueue.Add(new LocalNotificationEvent(buildings[i].upgradeCompletedTime,
                    NotificationTypes.BuildingUpgradeReady,
                    buildings[i].buildingType));
            }
            
            if (buildings[i].DoesSupport(BuildingBase.BuildingActions.Train))
            {
                // Running maximum across all training buildings, seeded with now.
                trainingCompleteTime = GVar.Instance.playerBase.FindHighestTrainingTimeOfBuilding(buildings[i].id, trainingCompleteTime);
            }

            if (buildings[i].buildingType == Base.BuildingType.OilWell)
            {
                DateTime goldFullTimeSpan = buildings[i].GetResourceFullTime();

                // The earliest full time wins, so the notification fires when the first storage
                // fills.
                if (goldFullTimeSpan < goldFullTime || goldFullTime.Ticks == 0)
                {
                    goldFullTime = goldFullTimeSpan;
                }
 
                if (goldFullTimeSpan > allResourcesFullTime)
                {
                    allResourcesFullTime = goldFullTimeSpan;
                }
            }

            if (buildings[i].buildingType == Base.BuildingType.SupplyFactory)
            {
                DateTime steelFullTimeSpan = buildings[i].GetResourceFullTime();

                if (steelFullTimeSpan < steelFullTime || steelFullTime.Ticks == 0)
                {
                    steelFullTime = steelFullTimeSpan;
                }
 
                if (steelFullTimeSpan > allResourcesFullTime)
                {
                    allResourcesFullTime = steelFullTimeSpan;
                }
            }
        }
        
        // Only future times are scheduled; events already due are dropped.
        if (trainingCompleteTime > GVar.Instance.timestamp)
        {
            notificationQueue.Add(new LocalNotificationEvent(trainingCompleteTime, NotificationTypes.TroopsReady));
        }
        
        if (goldFullTime > GVar.Instance.timestamp)
        {
            notificationQueue.Add(new LocalNotificationEvent(goldFullTime, NotificationTypes.GoldFull));
        }
        
        if (steelFullTime > GVar.Instance.timestamp)
        {
            notificationQueue.Add(new LocalNotificationEvent(steelFullTime, NotificationTypes.SteelFull));
        }

        if (allResourcesFullTime > GVar.Instance.timestamp)
        {
            notificationQueue.Add(new LocalNotificationEvent(allResourcesFullTime, NotificationTypes.AllResourceFull));
        }
        
        if (GVar.Instance.user.currentDailyMissionState == DailyMissionsState.MissionsStarted)
        {
            DateTime triggerTime = GVar.Instance.user.dailyMissionsCurrentStateEndTime;
            
            // Fires one hour before missions end, e.g. end 18:00 gives 17:00; skipped if already
            // inside that last hour.
            DateTime dailyMissionNotificationTime = triggerTime.AddHours(-1.0);
            if (dailyMissionNotificationTime > GVar.Instance.timestamp)
            {
                notificationQueue.Add(new LocalNotificationEvent(dailyMissionNotificationTime, NotificationTypes.DailyMissionEndingSoon));
            }
        }
        
        // Sort the unhandled events by time
        // from least to greatest
        notificationQueue.Sort(delegate(LocalNotificationEvent a, LocalNotificationEvent b) {
                // Ascending by trigger time; List.Sort is not stable, so equal times may come out
                // in any order.
                return a.triggerTime.CompareTo(b.triggerTime);
        });
        
        AddNotificationsToDevice(notificationQueue);
    }
    
    private void AddNotificationsToDevice(List<LocalNotificationEvent> notificationQueue)
    {
        for (int i = 0; i < notificationQueue.Count; i++)
        {
            // A type with no branch below would be sent with empty title and body.
            string notificationBody = string.Empty;
            string notificationTitle = string.Empty;

            // Setup the notification
            if (notificationQueue[i].notificationType == NotificationTypes.BuildingConstructionReady)
            {
                notificationTitle = string.Format(TextManager.GetText("PUSH_BUILDING_READY_TITLE"), LocalizationHelper.GetLocalizedBuildingType(notificationQueue[i].buildingType));
                notificationBody = TextManager.GetText("PUSH_BUILDING_READY");
            }
            else if (notificationQueue[i].notificationType == NotificationTypes.BuildingUpgradeReady)
            {
                notificationTitle = string.Format(TextManager.GetText("PUSH_UPGRADE_READY_TITLE"), LocalizationHelper.GetLocalizedBuildingType(notificationQueue[i].buildingType));
                notificationBody = TextManager.GetText("PUSH_UPGRADE_READY");
            }
            else if (notificationQueue[i].notificationType == NotificationTypes.TroopsReady)
            {
                notificationTitle = TextManager.GetText("PUSH_TROOPS_READY_TITLE");
                notificationBody = TextManager.GetText("PUSH_TROOPS_READY");
            }
            else if (notificationQueue[i].notificationType == NotificationTypes.DailyMissionEndingSoon)
            {
                notificationTitle = TextManager.GetText("PUSH_DAILY_MISSION_TITLE");
                notificationBody = TextManager.GetText("PUSH_DAILY_MISSION");
            }
            else if (notificationQueue[i].notificationType == NotificationTypes.GoldFull)
            {
                notificationTitle = TextManager.GetText("PUSH_GOLD_FULL_TITLE");
                notificationBody = TextManager.GetText("PUSH_GOLD_FULL");
            }
            else if (notificationQueue[i].notificationType == NotificationTypes.SteelFull)
            {
                notificationTitle = TextManager.GetText("PUSH_STEEL_FULL_TITLE");
                notificationBody = TextManager.GetText("PUSH_STEEL_FULL");
            }
            else if (notificationQueue[i].notificationType == NotificationTypes.AllResourceFull)
            {
                notificationTitle = TextManager.GetText("PUSH_ALL_RES_FULL_TITLE");
                notificationBody = TextManager.GetText("PUSH_ALL_RES_FULL");
            }
            
            xaNotification.showNotification(
            // The title of the notification
            notificationTitle,
            // The notification body
            notificationBody,
            // Here we calculate the number of seconds between the time this notification fires and now
            // The server returns UTC timestamps for all times at which events are scheduled to occur.
            // This means that we can work out a predictable trigger time in the client without referencing the system clock.
            (int) (notificationQueue[i].triggerTime - GVar.Instance.timestamp).TotalSeconds);
        }
    }

    private bool IsAgeGatePassed()
    {
        // 0: Failed to validate age
        // 1+: Validated age correctly
        int ageCheckResult = UnityEngine.PlayerPrefs.GetInt("AgeGateValue", 0);
        // A missing key yields 0, so a fresh install counts as not passed.
        return (ageCheckResult > 0);
    }
}
