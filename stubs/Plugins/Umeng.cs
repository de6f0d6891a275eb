// Stand-in for the Umeng analytics SDK (Umeng.GA): each call logs one line and sends nothing.
using System;
using UnityEngine;

namespace Umeng
{
	public static class GA
	{
		public static void StartLevel(string level) { Debug.Log("[GA] StartLevel " + level); }
		public static void FinishLevel(string level) { Debug.Log("[GA] FinishLevel " + level); }
		public static void FailLevel(string level) { Debug.Log("[GA] FailLevel " + level); }
		public static void Buy(string item, int amount, double price) { Debug.Log("[GA] Buy " + item + " " + amount + " " + price); }
		public static void Use(string item, int amount, double price) { Debug.Log("[GA] Use " + item + " " + amount + " " + price); }
	}
}
