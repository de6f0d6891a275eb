using UnityEngine;
using System;

//每個簽到狀態
public enum SignID
{
	/// <summary>
	/// The stored ints are persisted, so these values must stay fixed.
	/// </summary>
	Signed = 2,
	UnSign = 1,			//可簽到
	NULL = 0			//沒簽到 , middle state 
}

//紀錄每個的簽到狀況
[System.Serializable]
public class SignState
{
	public SignID signID;
	public bool isCurrent;
}

/// <summary>
/// Seven-day sign-in state. Takes the current date from WebTime, works out today's index from the
/// first sign date and persists through SignLocalData.
/// </summary>
public class SignModel : SingletonBehaviour<SignModel> {

	public const int SignCount = 7;
	public SignStyle mSignStyle;

	[SerializeField]
	private string firstSignTime = "0";
	[SerializeField]
	private string currentTime;

	public SignState[] SignDaysState = new SignState[SignCount];

	private WebTime webTime;

	//wifi check
	public bool isWeb = false;

	//記錄簽到天數
	[SerializeField]
	public int signDaysCount;

	//初始化標誌
	public bool mInitflag;

	public static System.Action<int> onSignDayState;

	private void OnEnable() {
		onSignDayState += OnSignStateChange;
	}

	private void OnDisable() {
		onSignDayState -= OnSignStateChange;
	}

	// Use this for initialization
	void Start () {
		StartSignSystem();
	}
	
	// Update is called once per frame
	void Update () {
		// Keyboard shortcuts: P saves, C resets the calendar and saves.
		if(Input.GetKeyDown(KeyCode.P)){
			SaveSignData();
		}
		if(Input.GetKeyDown(KeyCode.C)){
			ClearSign();
			SaveSignData();
		}
	}

	//init signdata and date data
	private void ClearSign() {
		firstSignTime = "0";
		for (int i = 0; i < SignCount; i++) {
			SignDaysState[i] = new SignState();
			SignDaysState[i].signID = SignID.NULL;
			SignDaysState[i].isCurrent = false;
		}
		signDaysCount = 0;
	}

	//get data from playerprefs
	private void GetSignData() {
		firstSignTime = SignLocalData.GetFirstSign();
		for (int i = 0; i < SignCount; i++) {
			SignDaysState[i] = SignLocalData.GetDaysState(i);
		}
		signDaysCount = SignLocalData.GetDaysCount();
	}

	//save sign data to playerprefs
	private void SaveSignData() {
		// Saving needs webTime to turn the first sign time into midnight of its day; before
		// StartSignSystem has run nothing is saved.
		if(webTime!=null){
			SignLocalData.SaveFirstSign( webTime.ConvertOriginTime(firstSignTime));
			SignLocalData.SaveDaysCount(signDaysCount);
			for (int i = 0; i < SignCount; i++) {
				SignLocalData.SaveDaysState(i,SignDaysState[i]);
			}
		}
	}

	//init a sign model and start from index 0
	private void InitSign(){
		firstSignTime = currentTime;
		signDaysCount = 0;
		// InitSign expects the array to be filled already, as ClearSign or GetSignData do;
		// otherwise the entries are null.
		SignDaysState[signDaysCount].signID = SignID.UnSign;
		SignDaysState[signDaysCount].isCurrent = true;
	}

	//Compare time from first and current
	//if it is bigger than 7 days , clear all states and start at index 0
	private void CompareFirstSign(){
		//check the first is null
		if( firstSignTime == "0") {
			ClearSign();
			InitSign();
		}
		else {
		//get day's count from webtimer , if its number is bigger than 7 , init it
			int daysCountNum = webTime.GetDaysCountWithTwoStamp(currentTime,firstSignTime);
			// After seven days the calendar starts over from day 0.
			if ( daysCountNum >= SignCount ) {
				ClearSign();
				InitSign();
			}
			else {
				// Long: missed earlier days become UnSign, so they can still be claimed.
				if (mSignStyle == SignStyle.Long) {
					signDaysCount = daysCountNum;
					SignDaysState[signDaysCount].isCurrent = true;
					for (int i = 0 ; i < signDaysCount ;i++ ) {
						if (SignDaysState[i].signID == SignID.NULL ) {
							SignDaysState[i].signID = SignID.UnSign;
						}
					}
				}
				if (mSignStyle == SignStyle.Short) {
					// Short: if yesterday was not signed the run is broken and the calendar
					// restarts.
					if (daysCountNum > 0 && SignDaysState[daysCountNum - 1].signID != SignID.Signed) {
						ClearSign();
						InitSign();
					}
					else {
						signDaysCount = daysCountNum;
						SignDaysState[signDaysCount].isCurrent = true;
						if (SignDaysState[signDaysCount].signID == SignID.NULL) {
							SignDaysState[signDaysCount].signID = SignID.UnSign;
						}

						if (SignDaysState[signDaysCount].signID == SignID.Signed) {
							// Today already claimed, so OK is hidden.
							GetComponent<SignComponent>().Btn_OK.gameObject.SetActive(false);
						}
					}
				}
			}

		}
	}

	//而簽到狀態開始變化的時候
	public void OnSignStateChange( int dayNum ) {
		// Only UnSign or NULL days can be claimed, so each day's reward is granted once.
		if( SignDaysState[dayNum].signID == SignID.UnSign || SignDaysState[dayNum].signID == SignID.NULL ) {
			SignDaysState[dayNum].signID = SignID.Signed;
			GetComponent<SignComponent>().HandleDayState(dayNum);
			SaveSignData();
		}
	}

	public void StartSignSystem() {
		webTime = GetComponent<WebTime>();
		webTime.GetCurrentTime( (a) => {
			// "0" from WebTime means the request failed; mInitflag stays false and the panel will
			// not show.
			if (a == "0") {
				Debug.Log("null wifi");
				isWeb = false;
				return ;
			}
			isWeb = true;
			currentTime = a;
			GetSignData();
			CompareFirstSign();
			mInitflag = true;
		});
	}

	/////////////////////////////////////video
	public bool IsGiveVideoReward() {
		bool isgive = false;

		//check null first time
		//check the day is different
		string lastTimeStamp = PlayerPrefs.GetString("lastvideorewardtimestamp", "0");
		if (lastTimeStamp == "0") {
			isgive = true;
		}

		DateTime nowDateTime = DateTime.Now;

		string currentTimeStamp = ConvertDateTimeInt(nowDateTime);

		if (lastTimeStamp != "0") {
			bool isSameDay = CompareShareTimeWithLast(currentTimeStamp, lastTimeStamp);
			// A reward is given only when the stored day differs from today.
			isgive = !isSameDay;
		}

		return isgive;
	}

	//Save video reward time
	public void SaveVideoRewardTime() {
		DateTime nowDateTime = DateTime.Now;
		string currentTimeStamp = ConvertDateTimeInt(nowDateTime);
		// Stored as midnight of today so later comparisons count calendar days.
		PlayerPrefs.SetString("lastvideorewardtimestamp",  webTime.ConvertOriginTime(currentTimeStamp));
	}
	////////////////////////////////////////////////

	//if another day , return true
	//else false
	public bool IsGiveShareGift() {
		bool isgive = false;
		
		//check null first time
		//check the day is different
		string lastTimeStamp = GetLastShareTimeStamp();
		if( lastTimeStamp == "0" ) {
			isgive = true;
		} 

		DateTime nowDateTime = DateTime.Now;

		string currentTimeStamp = ConvertDateTimeInt(nowDateTime);

		if( lastTimeStamp != "0" ) {
			bool isSameDay = CompareShareTimeWithLast( currentTimeStamp , lastTimeStamp );
			isgive = !isSameDay;
		}
		
		return isgive;
	}

	public void SaveTime() {
		DateTime nowDateTime = DateTime.Now;
		string currentTimeStamp = ConvertDateTimeInt(nowDateTime);
		SaveShareTimeStamp(webTime.ConvertOriginTime(currentTimeStamp));
	}

	//convert datetime to int
	public string ConvertDateTimeInt(System.DateTime time)
	{
		// Local-time Unix seconds, built on the same base as WebTime so the two can be compared.
		System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
		
		// Cast to int, so the value holds only up to int.MaxValue seconds.
		return ((int)(time - startTime).TotalSeconds).ToString();
	}


	//save linux Time stamp
	private void SaveShareTimeStamp( string timeStamp ) {
		if( timeStamp != null ) {
			PlayerPrefs.SetString("lastsharetimestamp" ,timeStamp );
		}
		else {
			Debug.LogError("ShareTimeStamp is null.");
		}
	}

	//check last share; 
	private string GetLastShareTimeStamp(  ) {
		string result = PlayerPrefs.GetString("lastsharetimestamp", "0");
		if ( result == null ) {
			return "0";
		}

		return result;
	}

	//compare the day is different
	private bool CompareShareTimeWithLast( string currentTimeStamp , string lastShareTimeStamp ) {
		bool result = false;

		if( webTime == null ) {
			webTime = GetComponent<WebTime>();
		}

		// Count is zero while less than one whole day has passed since the stored midnight,
		// meaning the same day.
		int count = webTime.GetDaysCountWithTwoStamp(currentTimeStamp, lastShareTimeStamp);
		//share 隔日
		if( count == 0 ) {
			result = true;
		}

		return result;
	}



	//if another day , return true
	//else false 
	public bool IsNextDay() {
		bool result = false;

		//check null first time
		//check the day is different
		string lastTimeStamp = GetLastTimeStamp();
		if( lastTimeStamp == "0" ) {
			result = true;
		} 
		DateTime nowDateTime = DateTime.Now;
		//log currentTime
		string currentTimeStamp = ConvertDateTimeInt(nowDateTime);
		//Save Now time to lastTime
		SaveLastTimeStamp( webTime.ConvertOriginTime( currentTimeStamp ) );
		if( lastTimeStamp != "0" ) {
			bool isSameDay = CompareShareTimeWithLast( currentTimeStamp , lastTimeStamp );
			result = !isSameDay;
		}
		
		return result;
	}

	//save linux Time stamp
	private void SaveLastTimeStamp( string timeStamp ) {
		if( timeStamp != null ) {
			PlayerPrefs.SetString("lastTime" ,timeStamp );
		}
		else {
			Debug.LogError("ShareTimeStamp is null.");
		}
	}

	//check last time; 
	private string GetLastTimeStamp(  ) {
		string result = PlayerPrefs.GetString("lastTime", "0");
		if ( result == null ) {
			return "0";
		}
		return result;
	}
}
