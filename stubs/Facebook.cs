// Stand-in for the Facebook sign-in and analytics service, which is not rebuilt here: a login
// succeeds at once, and events are printed.
using System;

public class FacebookController
{
	public static readonly FacebookController Instance = new FacebookController();

	public void Login(Action _callback)
	{
		Console.WriteLine("Facebook: signed in");
		_callback();
	}

	public void LogInitiatedCheckoutEvent(string _contentId, string _contentType, int _numItems, bool _paymentInfoAvailable, string _currency, float _valueToSum)
	{
		Console.WriteLine("Facebook: InitiatedCheckout " + _contentId + " " + _contentType + " x" + _numItems + " " + _valueToSum + " " + _currency);
	}
}
