/*
 * Static helpers forward game events to two back ends, TJSDK's AnalyzeEvent and GA: Event goes
 * only to the first, FailLevel, Use and Buy only to GA, and StartLevel and FinishLevel to both.
 */
using UnityEngine;
using BelviNia.Tools;
using LitJson;
using Umeng;
public class LORMEMEX : MonoBehaviour {

	public static void Event(string _s){
		TJSDK.Instance.AnalyzeEvent (_s, null);
	}
	public static void FailLevel(string _s){
		GA.FailLevel (_s);
	}
	public static void FinishLevel(string _s){
		TJSDK.Instance.AnalyzeEvent (_s, null);
		GA.FinishLevel (_s);
	}
	public static void StartLevel(string _s){
		TJSDK.Instance.AnalyzeEvent (_s, null);
		GA.StartLevel (_s);
	}
	public static void Use(string item,int count,double price){
		GA.Use (item, count, price);
	}
	public static void Buy(string item,int count,double price){
		GA.Buy (item, count, price);
	}
}
