// Stand-ins for the outside services and plug-ins that the scripts call: game services (sign-in,
// leaderboards, achievements), ads, billing, Facebook, local notifications and analytics. None
// reaches a server: each keeps what it is told for the run and writes it to the log.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	static class Services
	{
		internal static void Reset()
		{
			Social.s_Scores.Clear();
			Social.s_Progress.Clear();
			Advertisements.Advertisement.isInitialized = false;
			Purchasing.StandardPurchasingModule.s_Instance = null;
			Facebook.Unity.FB.IsInitialized = false;
			UTNotifications.Manager.Instance = new UTNotifications.Manager();
		}
	}

	/// <summary>Sign-in always succeeds; the best score of each board and each achievement's progress are kept.</summary>
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { Debug.Log("Social: signed in"); callback(true); }
		}

		static readonly LocalUser s_User = new LocalUser();
		internal static readonly SortedDictionary<string, long> s_Scores = new SortedDictionary<string, long>();
		internal static readonly SortedDictionary<string, double> s_Progress = new SortedDictionary<string, double>();

		public static ILocalUser localUser { get { return s_User; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			s_Scores[board] = s_Scores.TryGetValue(board, out best) ? Math.Max(best, score) : score;
			Debug.Log("Social: score " + score + " reported to " + board);
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			s_Progress[achievementID] = progress;
			Debug.Log("Social: achievement " + achievementID + " at " + progress + "%");
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Social: leaderboards" + (s_Scores.Count == 0 ? " (empty)" : ""));
			foreach (KeyValuePair<string, long> s in s_Scores) Debug.Log("  " + s.Key + ": " + s.Value);
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("Social: achievements" + (s_Progress.Count == 0 ? " (none)" : ""));
			foreach (KeyValuePair<string, double> p in s_Progress) Debug.Log("  " + p.Key + ": " + p.Value + "%");
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	/// <summary>Every ad shown is watched to the end.</summary>
	public static class Advertisement
	{
		public static bool isInitialized { get; internal set; }
		public static void Initialize(string gameId) { isInitialized = true; Debug.Log("Ads: initialised for game " + gameId); }
		/// <summary>
		/// The placement id is ignored: every placement reads ready as soon as Initialize has run,
		/// while Unity Ads reports each placement on its own.
		/// </summary>
		public static bool IsReady(string placementId) { return isInitialized; }
		public static void Show(string placementId, ShowOptions showOptions = null)
		{
			Debug.Log("Ads: showing " + placementId);
			// The callback runs before Show returns, with Finished; with Unity Ads it comes later,
			// when the ad is closed.
			if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
		}
	}
}

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, Unknown }
	public enum PurchaseProcessingResult { Complete, Pending }

	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class ProductDefinition
	{
		public string id;
		public ProductType type;
	}

	public class ProductMetadata
	{
		public string localizedPriceString;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase;
	}

	public class ProductCollection
	{
		internal readonly List<Product> m_All = new List<Product>();
		public Product WithID(string id) { return m_All.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	/// <summary>
	/// The billing stand-in answers unpaid: initialisation fails as purchasing unavailable. Only a
	/// test may set useFakeStoreAlways; then a store starts and every purchase is paid.
	/// </summary>
	public class StandardPurchasingModule
	{
		internal static StandardPurchasingModule s_Instance;
		public bool useFakeStoreAlways;
		public static StandardPurchasingModule Instance() { return s_Instance ?? (s_Instance = new StandardPurchasingModule()); }
	}

	public class ConfigurationBuilder
	{
		internal StandardPurchasingModule m_Module;
		internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder { m_Module = module }; }
		public ConfigurationBuilder AddProduct(string id, ProductType type) { m_Products.Add(new ProductDefinition { id = id, type = type }); return this; }
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// Both listener answers come before Initialize returns; Unity IAP answers later,
			// asynchronously.
			if (!builder.m_Module.useFakeStoreAlways)
			{
				Debug.Log("Billing: purchasing unavailable");
				listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
				return;
			}
			Store store = new Store { m_Listener = listener };
			// Every product gets the same fixed price string and is marked available, instead of
			// data from a store.
			foreach (ProductDefinition d in builder.m_Products)
				store.products.m_All.Add(new Product { definition = d, metadata = new ProductMetadata { localizedPriceString = "$0.01" }, availableToPurchase = true });
			Debug.Log("Billing: test store started");
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider
		{
			internal IStoreListener m_Listener;
			readonly ProductCollection m_Products = new ProductCollection();
			public ProductCollection products { get { return m_Products; } }
			public void InitiatePurchase(Product product)
			{
				Debug.Log("Billing: test purchase of " + product.definition.id);
				// What ProcessPurchase returns is not used, so a Pending result changes nothing
				// here; in Unity IAP it keeps the purchase open until it is confirmed.
				m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
			}
		}
	}
}

namespace Facebook.Unity
{
	/// <summary>Logs what would be shared or sent.</summary>
	public static class FB
	{
		public static bool IsInitialized { get; internal set; }
		public static void Init() { IsInitialized = true; UnityEngine.Debug.Log("FB: initialised"); }
		public static void ShareLink(Uri contentURL) { UnityEngine.Debug.Log("FB: share " + contentURL); }
		public static void AppRequest(string message) { UnityEngine.Debug.Log("FB: app request \"" + message + "\""); }
	}
}

namespace UTNotifications
{
	public enum ClearBehaviour { None, ClearOnLaunch }

	/// <summary>Keeps the pending notifications by id; a new one replaces the one with its id.</summary>
	public class Manager
	{
		public static Manager Instance { get; internal set; } = new Manager();
		readonly SortedDictionary<int, string> m_Pending = new SortedDictionary<int, string>();

		public bool Initialize(bool willHandleReceivedNotifications, ClearBehaviour clearBehaviour)
		{
			UnityEngine.Debug.Log("Notifications: initialised");
			return true;
		}

		public void ScheduleNotification(int triggerInSeconds, string title, string text, int id)
		{
			m_Pending[id] = title + ": " + text;
			UnityEngine.Debug.Log("Notifications: #" + id + " in " + triggerInSeconds + " s, " + m_Pending.Count + " pending");
		}

		public void CancelNotification(int id)
		{
			if (m_Pending.Remove(id)) UnityEngine.Debug.Log("Notifications: #" + id + " cancelled, " + m_Pending.Count + " pending");
		}
	}
}

/// <summary>Stand-in for an analytics plug-in: nothing calls it.</summary>
public class GoogleAnalyticsV4 : UnityEngine.MonoBehaviour
{
}
