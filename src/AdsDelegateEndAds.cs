/// <summary>
/// Called once an advert (or a dialog standing in its place) has closed.
/// </summary>
public delegate void AdsDelegateEndAds();
