public enum GiftID { Novice, Super, Large };
/// <summary>
/// Values are positional, so inserting a member shifts the integers of later ones.
/// </summary>
public enum PayID { MM, UNI, E, And, Other, AppStore, All, NULL };
public enum SignStyle { Short, Long };
/// <summary>
/// Stored as ints in PlayerPrefs, so the order must stay fixed.
/// </summary>
public enum AudioState { turnOn, turnOff };
public enum ReviewState { Off, On };
public enum GameSDKState { None, Ads, Pay, PayAndAds, Test };
public enum AdsState { All, None };
