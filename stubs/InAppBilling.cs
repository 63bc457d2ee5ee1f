// Stand-in for the in-app billing plug-in: there is no store to pay in, so every purchase answers
// unpaid and grants nothing. Only a test's own call to report_purchase makes it call back as the
// real plug-in does on a completed purchase.
using System.Collections.Generic;
using UnityEngine;

public static class InAppBilling
{
	static readonly Dictionary<string, string> success_messages = new Dictionary<string, string>();

	public static void purchase(string product_id, string success_message)
	{
		success_messages[product_id] = success_message;
		Debug.Log("[billing] purchase of " + product_id + " did not complete: not paid");
	}

	/// <summary>For tests only: sends the product's success message to the object holding purchase_succeeded.</summary>
	public static void report_purchase(string product_id)
	{
		GameObject.FindGameObjectWithTag("ads_obj").SendMessage(success_messages[product_id]);
	}
}
