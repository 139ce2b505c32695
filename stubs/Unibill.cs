// Stand-in for the Unibill billing plugin, not the plugin: its items come from src/Inventory.txt, and it
// answers every purchase unpaid. Only a test's own call sets CompletePurchases; then it counts each
// purchase and raises onPurchaseCompleteEvent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class PurchasableItem {
	public string Id;
	public string name;
}

public class PurchaseEvent {
	public PurchasableItem PurchasedItem;
	public string Receipt;
}

public static class Unibiller {

	public static PurchasableItem[] AllPurchasableItems;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static bool CompletePurchases = false;
	static Dictionary<string, int> counts = new Dictionary<string, int>();

	public static void Initialise () {
		AllPurchasableItems = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Inventory.txt"))
			.Select(l => l.Split(' ', 2)).Select(f => new PurchasableItem { Id = f[0], name = f[1] }).ToArray();
	}

	public static void initiatePurchase (PurchasableItem item, string payload) {
		if (!CompletePurchases) {
			UnityEngine.Debug.Log("Purchase of " + item.Id + " unpaid");
			return;
		}
		counts[item.Id] = GetPurchaseCount(item) + 1;
		onPurchaseCompleteEvent?.Invoke(new PurchaseEvent { PurchasedItem = item, Receipt = item.Id + "#" + counts[item.Id] });
	}

	public static int GetPurchaseCount (PurchasableItem item) { return counts.GetValueOrDefault(item.Id); }
}
