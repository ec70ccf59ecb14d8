using System;

// What became of an item. The save data writes Remained (the initial state), Obtained and Used1..Used5; the scenes
// read the initial state under many names, which stand here for Remained.
public enum ItemState
{
	Remained, Obtained, Used1, Used2, Used3, Used4, Used5,
	NotObtainYet = Remained, NotAvailable = Remained, None = Remained, Not_Obtained = Remained, Unobtained = Remained,
	Obtainable = Remained, NotObtained = Remained, NotYet = Remained, Locked = Remained, Hidden = Remained, Hide = Remained,
	NotYetPickedUp = Remained, NotYetObtained = Remained, Normal = Remained, Destroy = Remained, Idle = Remained,
	Available = Remained, UnObtained = Remained, NeverGot = Remained, Unkown = Remained, Default = Remained,
	Animated = Remained, Unavailable = Remained
}

[Serializable]
public struct state
{
	public ItemState itemState;
	public string useFor;
}
