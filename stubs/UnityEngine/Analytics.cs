// Stand-in for UnityEngine.Analytics: logs each event with its values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics {
	public static class Analytics {
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Debug.Log("Analytics " + customEventName + " " + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value)));
		}

		public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature) {
			Debug.Log("Analytics transaction " + productId + " " + amount + " " + currency);
		}
	}
}
