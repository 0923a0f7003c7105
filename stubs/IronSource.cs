// Stand-in for the IronSource ad service, which is not rebuilt here: no offer wall is available
// unless a test says so, and credits arrive only when a test raises the event.
using System;
using System.Collections.Generic;

public class IronSource
{
	public static readonly IronSource Agent = new IronSource();

	public bool OfferwallAvailable;

	public bool isOfferwallAvailable()
	{
		return OfferwallAvailable;
	}

	public void showOfferwall(string _placement)
	{
		Console.WriteLine("IronSource: offer wall shown for " + _placement);
	}
}

public static class IronSourceEvents
{
	public static Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
}
