using UnityEngine;
using OnePF;

/// <summary>
/// In-app purchases, on the object named OpenIAB.
/// </summary>
public class InAppBtn : MonoBehaviour {
	private static bool registered ;

	void Start () {
		// Registered once, so a reloaded scene does not handle a purchase twice.
		if (!registered) {
			registered = true;
			OpenIABEventManager.purchaseSucceededEvent += PurchaseSucceeded;
		}
	}

	public void PurchaseCall (string sku) {
		OpenIAB.purchaseProduct (sku);
	}

	static void PurchaseSucceeded (Purchase purchase) {
		// The premium pack opens every level and removes the ads, then redraws the scene without locks.
		if (purchase.Sku == "thispremium_pack") {
			PlayerPrefs.SetInt ("CurrentLevel", PlayerPrefs.GetInt ("TotalLevels") - 1);
			PlayerPrefs.SetInt ("RemoveAds", 1);
			PlayerPrefs.Save ();
			Application.LoadLevel (Application.loadedLevelName);
		}
	}
}
