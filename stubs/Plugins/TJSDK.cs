// Stand-in for the maker's ad, billing and analytics SDK (TJSDK, BelviNia.Tools.TJSingleton<T>,
// AdLocation, TJMain for icon ads, BelviNia.EvviTec.Ads.LockAds). Each call logs one line. The ad
// location is open and an ad is always ready: a shown ad is logged and called back as shown (nothing
// plays). Billing always answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelviNia.Tools
{
	/// <summary>One shared instance of T, made on first use.</summary>
	public class TJSingleton<T> where T : class, new()
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null) instance = new T();
				return instance;
			}
		}
	}
}

/// <summary>Where the SDK's ads may show.</summary>
public class AdLocation
{
	public enum AdLocState { Open }
}

/// <summary>The SDK: setup, quit, analytics events, billing, interstitial and banner ads. Reached as
/// TJSDK.Instance or BelviNia.Tools.TJSingleton&lt;TJSDK&gt;.Instance (the same object).</summary>
public class TJSDK : BelviNia.Tools.TJSingleton<TJSDK>
{
	public void Setup()
	{
		Debug.Log("[TJSDK] Setup");
	}

	public void QuitGame()
	{
		Debug.Log("[TJSDK] QuitGame");
		Application.Quit();
	}

	public void AnalyzeEvent(string eventId, Dictionary<string, string> parameters)
	{
		Debug.Log("[TJSDK] AnalyzeEvent " + eventId);
	}

	/// <summary>Billing: logs the order and answers at once through callback, unpaid (false).</summary>
	public void PayAndroid(string price, string productName, string description, Action<bool> callback)
	{
		Debug.Log("[TJSDK] PayAndroid " + price + " " + productName + ": unpaid");
		if (callback != null) callback(false);
	}

	public bool IsInsertReady()
	{
		Debug.Log("[TJSDK] IsInsertReady: ready");
		return true;
	}

	/// <summary>Logs the interstitial as shown; onFinished, if given, hears true (played through).</summary>
	public void ShowInsert(Action<bool> onFinished, Action onFailed = null)
	{
		Debug.Log("[TJSDK] ShowInsert: interstitial shown");
		if (onFinished != null) onFinished(true);
	}

	public bool IsBannerReady()
	{
		Debug.Log("[TJSDK] IsBannerReady: ready");
		return true;
	}

	public void ShowBanner()
	{
		Debug.Log("[TJSDK] ShowBanner: banner shown");
	}

	public void CloseBanner()
	{
		Debug.Log("[TJSDK] CloseBanner");
	}

	public AdLocation.AdLocState GetAdLocState()
	{
		Debug.Log("[TJSDK] GetAdLocState: Open");
		return AdLocation.AdLocState.Open;
	}
}

/// <summary>The icon ("mini") ads: switched on and ready; the icon is a blank sprite.</summary>
public class TJMain
{
	/// <summary>What an icon ad shows.</summary>
	public class IconData
	{
		public Sprite iconSprite;
	}

	static readonly TJMain instance = new TJMain();
	public static TJMain Instance { get { return instance; } }

	readonly IconData iconData = new IconData { iconSprite = new Sprite { name = "icon" } };

	public void Init(string appId, Action<bool> callback)
	{
		Debug.Log("[TJMain] Init " + appId);
		if (callback != null) callback(true);
	}

	/// <summary>Whether ads of that type (the game's ADTYPE) are switched on: always here.</summary>
	public bool GetAdOpenState(Enum adType)
	{
		Debug.Log("[TJMain] GetAdOpenState " + adType + ": open");
		return true;
	}

	public bool isIconReady()
	{
		Debug.Log("[TJMain] isIconReady: ready");
		return true;
	}

	/// <summary>The icon ad's data: a blank sprite.</summary>
	public IconData GetIconData()
	{
		Debug.Log("[TJMain] GetIconData");
		return iconData;
	}

	public void ShowIconEvent()
	{
		Debug.Log("[TJMain] ShowIconEvent: icon ad shown");
	}

	public void FreshAdData(Enum adType)
	{
		Debug.Log("[TJMain] FreshAdData " + adType);
	}
}

namespace BelviNia.EvviTec.Ads
{
	/// <summary>Lock-screen ads.</summary>
	public class LockAds
	{
		public void Init(string[] appIds)
		{
			Debug.Log("[LockAds] Init " + string.Join(",", appIds ?? new string[0]));
		}
	}
}
