public enum GiftID { Novice, Super, Large };
/// <summary>
/// Values are positional, so inserting a member shifts the integers of later ones.
/// </summary>
public enum PayID { MM, UNI, E, And, Other, AppStore, All, NULL };
public enum SignID { NULL, Signed, UnSign };
public enum SignStyle { Short, Long };
