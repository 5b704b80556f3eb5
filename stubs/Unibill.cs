// Stand-in for Unibill, the billing service: not rebuilt. It reads the inventory and answers
// unpaid: a purchase fails unless a test's own call has paid for it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
	public string Id;
	public string name;
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem;
}

public static class Unibiller
{
	static Dictionary<string, int> purchases = new Dictionary<string, int>();
	static bool paid, notReady;

	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

	/// <summary>The inventory's items, in its order.</summary>
	public static PurchasableItem[] AllPurchasableItems { get; private set; }

	/// <summary>Reads Resources/unibillInventory.json ({"items": [{"id", "name"}, ...]}).</summary>
	public static void Initialise()
	{
		var inventory = Resources.Load("unibillInventory.json") as TextAsset;
		AllPurchasableItems = inventory == null ? new PurchasableItem[0] : JsonDocument.Parse(inventory.text).RootElement.GetProperty("items").EnumerateArray()
			.Select(i => new PurchasableItem { Id = i.GetProperty("id").GetString(), name = i.GetProperty("name").GetString() }).ToArray();
		if (onBillerReady != null) onBillerReady(inventory == null || notReady ? UnibillState.CRITICAL_ERROR : UnibillState.SUCCESS);
	}

	public static int GetPurchaseCount(string id)
	{
		int count;
		return purchases.TryGetValue(id, out count) ? count : 0;
	}

	public static int GetPurchaseCount(PurchasableItem item) { return GetPurchaseCount(item.Id); }

	public static void initiatePurchase(PurchasableItem item)
	{
		if (!paid)
		{
			if (onPurchaseFailed != null) onPurchaseFailed(item);
			return;
		}
		paid = false;
		purchases[item.Id] = GetPurchaseCount(item.Id) + 1;
		if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent { PurchasedItem = item });
	}

	/// <summary>Stand-in only, for tests alone: the store forgets its purchases and listeners, then the
	/// next purchase is paid for when pay is set, and the biller reports that it is not ready when
	/// ready is not.</summary>
	public static void SetUpForTest(bool pay, bool ready)
	{
		purchases.Clear();
		onBillerReady = null;
		onTransactionsRestored = null;
		onPurchaseCancelled = null;
		onPurchaseFailed = null;
		onPurchaseCompleteEvent = null;
		paid = pay;
		notReady = !ready;
	}
}
