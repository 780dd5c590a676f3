/*
 * Schedules Android local notifications through the SimpleAndroidNotifications plugin. Open
 * cancels every pending notification, then queues one per remaining free chest timer if the
 * player's notification preference is on. Cancelling first keeps repeated Open calls from stacking
 * copies.
 */
using UnityEngine;
using System;
using Assets.SimpleAndroidNotifications;

public class cLocalNotification : Singleton <cLocalNotification>
{

	public cLocalNotification ()
	{
	}

	public void Open()
	{

		CancelNotifications();
		RegisterNotifications();

	}

	public void Close()
	{

	}

	public void CancelNotifications()
	{
		Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
	}

	public void RegisterNotifications()
	{
		if (Singleton<cMasterPrefs>.Instance.Notification)
		{
			CreateHourlyBonusNotification();
		}
	}

	public void CreateHourlyBonusNotification()
	{
		// One reminder for each free chest still unlocking, at the second it opens.
		foreach (int secondsLeft in Singleton<cChest>.Instance.GetRemainingTimeOfChests(mChest.ChestType.Free))
		{
			PublishHourlyBonusNotifcation(TimeSpan.FromSeconds(secondsLeft), "Your free chest is ready.");
		}
	}

	private void PublishHourlyBonusNotifcation (TimeSpan timeLeft, string msgText)
	{
				// Id is random in [0, int.MaxValue), so two notifications can rarely share one;
				// Delay is the chest's remaining time, so 3600 seconds fires an hour later.
				NotificationParams np = new NotificationParams {
						Id = UnityEngine.Random.Range (0, int.MaxValue),
						Delay = TimeSpan.FromSeconds (timeLeft.TotalSeconds),
						Title = "Free Coins",
						Message = msgText,
						Ticker = msgText,
						Sound = true,
						Vibrate = true,
						Light = true,
						LargeIcon = "app_icon",
						SmallIcon = NotificationIcon.Message,
						SmallIconColor = new Color (0, 0.5f, 0),
				};

				SendWithParams (np);
	}

	private void SendWithParams (NotificationParams notificationParams)
	{
		NotificationManager.SendCustom (notificationParams);
	}
}
