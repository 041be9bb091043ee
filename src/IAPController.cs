using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchase controller.
/// Sells the consumable packs of the shop's two tabs: tab 0 coins, tab 1 cowries. A completed
/// purchase adds the pack's amount and refreshes an open shop.
/// </summary>
public class IAPController : MonoBehaviour, IStoreListener 
{
	static IAPController m_Instance;

	//Product ids and the amount each one adds, per shop tab 
	string[][] m_ProductIDs = { new string[] { "coins_1000", "coins_5000", "coins_10000" }, new string[] { "cowries_10", "cowries_50", "cowries_100" } };
	int[][] m_Amounts = { new int[] { 1000, 5000, 10000 }, new int[] { 10, 50, 100 } };
	string[] m_Currencies = { "Coins", "Cowries" };

	IStoreController m_StoreController;
	bool m_IsStarted;

	/// <summary>
	/// Made on first use and kept across scenes.
	/// </summary>
	public static IAPController Instance
	{
		get
		{
			if( m_Instance == null )
			{
				m_Instance = new GameObject( "IAPController" ).AddComponent<IAPController>();
				DontDestroyOnLoad( m_Instance.gameObject );
			}
			return m_Instance;
		}
	}

	public void Init()
	{
		if( m_IsStarted )
			return;
		m_IsStarted = true;

		ConfigurationBuilder _Builder = ConfigurationBuilder.Instance( StandardPurchasingModule.Instance() );
		foreach( string[] _Tab in m_ProductIDs )
			foreach( string _ID in _Tab )
				_Builder.AddProduct( _ID, ProductType.Consumable );

		UnityPurchasing.Initialize( this, _Builder );
	}
	/// <summary>
	/// The store's price strings of tab 0's and tab 1's products; empty until the store has started.
	/// </summary>
	public void GetIAP( out string[] _TabCoins, out string[] _TabCowries )
	{
		_TabCoins = new string[0];
		_TabCowries = new string[0];

		if( m_StoreController == null )
			return;

		_TabCoins = System.Array.ConvertAll( m_ProductIDs[0], _ID => m_StoreController.products.WithID( _ID ).metadata.localizedPriceString );
		_TabCowries = System.Array.ConvertAll( m_ProductIDs[1], _ID => m_StoreController.products.WithID( _ID ).metadata.localizedPriceString );
	}

	public void BuyConsumable( int _Tab, int _Card )
	{
		if( m_StoreController == null )
		{
			Debug.Log( "BuyConsumable FAIL. Not initialized." );
			return;
		}

		Product _Product = m_StoreController.products.WithID( m_ProductIDs[_Tab][_Card] );
		if( _Product == null || !_Product.availableToPurchase )
		{
			Debug.Log( "BuyConsumable FAIL. Product not available." );
			return;
		}

		m_StoreController.InitiatePurchase( _Product );
	}

	public void OnInitialized( IStoreController _Controller, IExtensionProvider _Extensions )
	{
		m_StoreController = _Controller;
	}

	public void OnInitializeFailed( InitializationFailureReason _Error )
	{
		Debug.Log( "IAP initialization failed: " + _Error );
	}

	public PurchaseProcessingResult ProcessPurchase( PurchaseEventArgs _Args )
	{
		for( int _Tab = 0; _Tab < m_ProductIDs.Length; _Tab++ )
		{
			int _Card = System.Array.IndexOf( m_ProductIDs[_Tab], _Args.purchasedProduct.definition.id );
			if( _Card < 0 )
				continue;

			PlayerPrefs.SetInt( m_Currencies[_Tab], PlayerPrefs.GetInt( m_Currencies[_Tab], 0 ) + m_Amounts[_Tab][_Card] );

			ShopController _SC = FindObjectOfType<ShopController>();
			if( _SC )
			{
				_SC.UpdateCoins();
				_SC.UpdateCowries();
			}
		}
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed( Product _Product, PurchaseFailureReason _Reason )
	{
		Debug.Log( "Purchase of " + _Product.definition.id + " failed: " + _Reason );
	}
}
