/*
 * Registers the four hint packs with Unity IAP as consumable products at Start and keeps the store
 * controller once initialization reports success. Purchases are started by pack number 1 to 4.
 * ProcessPurchase maps the bought product ID back to its pack number through the same GetProductID
 * mapping and passes that number to the ShopSceneController on the object tagged "Shop Scene
 * Controller".
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the four hint packs through Unity IAP as consumable products.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
	[Header("Product IDs")]
	public string hintPack1ProductID = "hint_pack_1";
	public string hintPack2ProductID = "hint_pack_2";
	public string hintPack3ProductID = "hint_pack_3";
	public string hintPack4ProductID = "hint_pack_4";

	private IStoreController storeController;

	// Kept across scenes, the shop finds it by its tag
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Each of packs 1 to 4 resolves to its configurable ID field, so changing an ID in the
		// Inspector changes what is registered here.
		for (int pack = 1; pack <= 4; pack++)
		{
			builder.AddProduct(GetProductID(pack), ProductType.Consumable);
		}

		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// Packs are 1 to 4; any other number gives null.
	/// </summary>
	private string GetProductID(int pack)
	{
		switch (pack)
		{
		case 1: return hintPack1ProductID;
		case 2: return hintPack2ProductID;
		case 3: return hintPack3ProductID;
		case 4: return hintPack4ProductID;
		default: return null;
		}
	}

	public void BuyHintPack(int pack)
	{
		string productID = GetProductID(pack);

		if (productID == null)
		{
			Debug.Log("Unknown hint pack: " + pack);
			return;
		}

		storeController.InitiatePurchase(productID);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		storeController = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("Store initialization failed: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		for (int pack = 1; pack <= 4; pack++)
		{
			// A purchase of the hint_pack_3 ID matches at pack 3, which calls
			// OnPurchaseSuccess(3).
			if (args.purchasedProduct.definition.id == GetProductID(pack))
			{
				GameObject.FindGameObjectWithTag("Shop Scene Controller").GetComponent<ShopSceneController>().OnPurchaseSuccess(pack);
			}
		}

		// Complete is returned even when no pack matched, so Unity IAP treats every delivered
		// purchase as finished.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
	}
}
