/*
 * Fetches the current time from a remote server as a seconds string and passes it to a callback,
 * reporting "0" on a request error. It also converts stamps to local midnight and counts whole
 * days between two stamps.
 */
using UnityEngine;
using System.Collections;
using System;

public class WebTime : MonoBehaviour {
	
	//動作結束的Callback
	private Action<string> onComplete;
	//遠端時間網站
	private string url = "http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1";
	//時間戳記		
	private string timeStamp = string.Empty;

	public void GetCurrentTime(Action<string> callback) {
		// Only one callback is held, so a second call made before the first finishes replaces it.
		onComplete = callback;
		StartCoroutine("GetTime");
	}

	// Use this for initialization
	void Start () {
		
	}

	//確認對象如果運作結束，則清掉callback
	void OnDisable() {
		onComplete = null;
	}

	private IEnumerator GetTime()
	{
		
		// Open a connection to the site
		WWW www = new WWW(url);
		//等待下載資料
		yield return www;

		//沒有遇到錯誤開始進行擷取目前時間的動作
		if (www.isDone && string.IsNullOrEmpty(www.error))
		{
			//把資料切割擷取時間戳記的部分
			SpliitString (www);
		}
		//檢查error並印出log
		if (www.error != null)
		{
			Debug.Log(www.error);
			onComplete("0");
		}
	}


	//字串分割
	public void SpliitString (WWW www)
	{
		//取得第2個字元之後的字串
		timeStamp = www.text.Remove (0, 2);
		//再重timeStamp裡面的字串取得0~10，長度為10的字串
		timeStamp = timeStamp.Substring (0, 10); 
		//回傳timeStamp
		onComplete(timeStamp);
	}

	//sign data => ex. 2013/08/08 13/08/08 -> 2013/08/08
	public string ConvertOriginTime(string timeStamp) {
		DateTime time = GetTimeWithTimeStamp(timeStamp);

		// Keeps the date and zeroes the time, so any stamp within one local day maps to that day's
		// midnight stamp.
		DateTime reTime = new DateTime(time.Year,time.Month,time.Day,0,0,0);
		return ConvertDateTimeInt(reTime).ToString();
	}

	//get timeformat with timestamp
	private DateTime GetTimeWithTimeStamp(string timeStamp) {
		//取得時區時間
		System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
		//格式化時間戳記
		int intTime = int.Parse(timeStamp);
		
		//相加轉換後的時間並回傳
		return startTime.AddSeconds(intTime);
		
	}

	//convert datetime to int
	public static int ConvertDateTimeInt(System.DateTime time)
	{
		// Shifting the epoch to local time makes a local DateTime yield standard Unix seconds. For
		// example, in UTC+8 the epoch becomes 08:00.
		System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
		return (int)(time - startTime).TotalSeconds;
	}

	public int GetDaysCountWithTwoStamp( string firstStamp , string twoStamp ) {
		// TotalDays is truncated toward zero, so 1.9 days gives 1, and a first stamp earlier than
		// the second gives a negative count.
		return (int)(GetTimeWithTimeStamp(firstStamp) - GetTimeWithTimeStamp(twoStamp)).TotalDays;
	}
	
}
