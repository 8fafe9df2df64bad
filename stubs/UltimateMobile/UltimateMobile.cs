// Stand-in for Ultimate Mobile (UM_* classes, SA.Pattern): the store, game services, interstitial
// ads, sharing and notifications. The store answers unpaid: a purchase ends with isSuccess false
// unless a test sets AnswerPaid; it knows no products unless a test adds some; a restore finds
// nothing bought. The rest print what they are asked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Pattern
{
	public class Singleton<T> where T : class, new()
	{
		static T instance;
		public static T Instance => instance ??= new T();
	}
}

public class UM_InAppProduct
{
	public string id;
	public string AndroidId;
	public string IOSId;
	public string LocalizedPrice;
}

public class UM_BaseResult
{
	public bool IsSucceeded;
	public bool IsFailed => !IsSucceeded;
	public override string ToString() => IsSucceeded ? "succeeded" : "failed";
}

public class UM_BillingConnectionResult
{
	public bool isSuccess;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
}

public class UM_InAppPurchaseClient
{
	public bool IsConnected { get; private set; }
	/// <summary>Only a test sets this: the next purchases are answered paid.</summary>
	public bool AnswerPaid;
	readonly HashSet<string> purchased = new HashSet<string>();

	public event Action<UM_BillingConnectionResult> OnServiceConnected;
	public event Action<UM_PurchaseResult> OnPurchaseFinished;
	public event Action<UM_BaseResult> OnRestoreFinished;

	public void Connect()
	{
		IsConnected = true;
		OnServiceConnected?.Invoke(new UM_BillingConnectionResult { isSuccess = true });
	}

	public void Purchase(string productId)
	{
		Debug.Log("Store: purchase " + productId + (AnswerPaid ? " paid" : " not paid"));
		bool paid = AnswerPaid;
		if (paid) purchased.Add(productId);
		Engine.NextFrame(() => OnPurchaseFinished?.Invoke(new UM_PurchaseResult { isSuccess = paid, product = new UM_InAppProduct { id = productId, AndroidId = productId, IOSId = productId } }));
	}

	public void RestorePurchases()
	{
		Debug.Log("Store: restore purchases");
		Engine.NextFrame(() => OnRestoreFinished?.Invoke(new UM_BaseResult { IsSucceeded = true }));
	}

	public bool IsProductPurchased(string productId) => purchased.Contains(productId);
}

public static class UM_InAppPurchaseManager
{
	public static UM_InAppPurchaseClient Client = new UM_InAppPurchaseClient();
	/// <summary>What the store knows: nothing, unless a test adds products.</summary>
	public static List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();
}

public class UM_GameServiceManager
{
	public static readonly UM_GameServiceManager Instance = new UM_GameServiceManager();
	public void Connect() { Debug.Log("Game services: connect"); }
	public void SubmitScore(string leaderboardId, long score) { Debug.Log("Game services: submit " + score + " to " + leaderboardId); }
	public void ShowLeaderBoardsUI() { Debug.Log("Game services: show leaderboards"); }
}

public class GooglePlayConnectionResult
{
	public bool IsSuccess;
	public int code;
}

public static class UM_AdManager
{
	public static bool IsInited { get; private set; }
	public static void Init() { IsInited = true; }
	public static void LoadInterstitialAd() { Debug.Log("Ads: load interstitial"); }
	public static void ShowInterstitialAd() { Debug.Log("Ads: show interstitial"); }
}

public static class UM_ShareUtility
{
	public static void ShareMedia(string caption, string message, Texture2D texture)
	{
		Debug.Log("Share: " + caption + ": " + message + (texture != null ? " with a " + texture.width + "x" + texture.height + " image" : ""));
	}
}

public class UM_NotificationController
{
	public void CancelAllLocalNotifications() { Debug.Log("Notifications: cancel all"); }
	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		Debug.Log("Notifications: \"" + title + "\" \"" + message + "\" in " + seconds + " s");
		return 1;
	}
}
