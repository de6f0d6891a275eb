/*
 * Reads and writes sign-in data in PlayerPrefs: the first sign time, one state per day index, and
 * the signed-day count. Each getter writes its default back when the key is missing.
 */
using UnityEngine;

public class SignLocalData
{
	public const string FIRSTSINGTIME = "sign_firstsign";
	/// <summary>
	/// The day index is appended to this prefix, giving keys like sign_daystate_3.
	/// </summary>
	public const string DAYSINGSTATE = "sign_daystate_";
	public const string DAYSSINGCOUNT = "sign_daycount";


	public static string GetFirstSign() {
		string result = "0";
		if( PlayerPrefs.HasKey(FIRSTSINGTIME) ) {
			result = PlayerPrefs.GetString(FIRSTSINGTIME);
		}
		else {
			PlayerPrefs.SetString(FIRSTSINGTIME,result);
		}

		return result;
	}

	public static void SaveFirstSign( string time ) {
		PlayerPrefs.SetString(FIRSTSINGTIME,time);
	}


	public static SignState GetDaysState( int dayIndex ) {
		SignState result = new SignState();
			// isCurrent is never stored, so every loaded state starts false. A missing key yields
			// SignID.NULL (0) and saves it.
			result.isCurrent = false;
		SignID id = SignID.NULL;
		string key = DAYSINGSTATE + dayIndex;
		if( PlayerPrefs.HasKey(key) ) {
			id = (SignID)PlayerPrefs.GetInt(key);
		}
		else {
			PlayerPrefs.SetInt(key,(int)id);
		}
		result.signID = id ;
		
		return result;
	}


	/// <summary>
	/// Only signID is persisted.
	/// </summary>
	public static void SaveDaysState( int dayIndex ,SignState state ) {
		string key = DAYSINGSTATE + dayIndex;
		PlayerPrefs.SetInt(key,(int)state.signID);
	}


	public static int GetDaysCount() {
		int result = 0;
		if( PlayerPrefs.HasKey(DAYSSINGCOUNT) ) {
			result = PlayerPrefs.GetInt(DAYSSINGCOUNT);
		}
		else {
			PlayerPrefs.SetInt(DAYSSINGCOUNT,result);
		}

		return result;
	}

	public static void SaveDaysCount( int count ) {
		PlayerPrefs.SetInt(DAYSSINGCOUNT,count);
	}
}
