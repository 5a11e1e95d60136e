/*
 * Sets up Unity IAP for one non-consumable product, registered under the same ID for the Apple App
 * Store and Google Play, and offers buying, restoring and ownership checks for it. Awake stores
 * the component as the shared instance, and Start builds the catalog and begins initialization.
 * When initialization succeeds, OnInitialized saves the controller and extension provider in
 * static fields. Until then, every public operation does nothing, and the ownership check reports
 * not purchased. A processed purchase of the product calls the game manager's RemoveAds.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

namespace ZALLEZO.CatchballBasket
{
    public class InAppPurchaser : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Assigned in Awake, so it refers to the most recently awakened component.
        /// </summary>
        static InAppPurchaser _instance;
		/// <summary>
		/// Stays null until OnInitialized runs, and IsInitialized requires this and the provider
		/// below to both be set.
		/// </summary>
		private static IStoreController  _storeController;
		private static IExtensionProvider _storeExtensionProvider; 

        public const string productId1 = "remove_ads";

        /// <summary>
        /// Created lazily on the first restore, so later restores reuse the same delegate.
        /// </summary>
        static Action<bool> OnSuccessRestore;

        void Awake()
        {
            _instance = this;
        }

        void Start()
        {
            InitializePurchasing();
        }

        public static InAppPurchaser Instance
        {
            get
            {
                return _instance;
            }
        }

        // 広告削除をダイレクト購入
        public void BuyRemoveAds()
        {
            try
            {
                if (IsInitialized())
                {
                    // The purchase outcome is not returned here; it arrives later through
                    // ProcessPurchase or OnPurchaseFailed.
                    Product product = _storeController.products.WithID(productId1);
                    if (product != null && product.availableToPurchase)
                    {
                        _storeController.InitiatePurchase(product);
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
            catch (Exception e)
            {
            }
        }

        #region IAP

        public void InitializePurchasing()
        {

            // Skips building a second configuration when the static controller and provider are
            // already set.
            if (IsInitialized())
            {
                return;
            }

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            builder.AddProduct(productId1, ProductType.NonConsumable, new IDs
            {
                { productId1, AppleAppStore.Name },
                { productId1, GooglePlay.Name }
            });

            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            return _storeController != null && _storeExtensionProvider != null;
        }

        public void RestorePurchase()
        {
            if (!IsInitialized())
            {
                return;
            }


            // Restoring transactions is attempted only on iOS and macOS players; on other
            // platforms the call does nothing.
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                IAppleExtensions apple = _storeExtensionProvider.GetExtension<IAppleExtensions>();
                apple.RestoreTransactions(OnSuccessRestore ?? (OnSuccessRestore = OnTransactionsRestored));
            }
            else
            {
            }
        }

        static void OnTransactionsRestored(bool result)
        {
        }


        public bool IsPurchased()
        {
            if (!IsInitialized())
                return false;
            Product product = _storeController.products.WithID(productId1);

            // A receipt on the non-consumable product is what counts as owned, for example after a
            // purchase or restore.
            if (product != null && product.hasReceipt)
            {
                return true;
            }

            return false;
        }


        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {

            _storeController = controller;
            _storeExtensionProvider = extensions;
        }

        public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
        {
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            switch (args.purchasedProduct.definition.id)
            {
                // Only this product ID leads to RemoveAds, and any other ID falls through
                // unchanged.
                case productId1:
                    GameManager.Instance2.RemoveAds();
                    break;
            }

            // Complete tells Unity IAP that this purchase needs no further processing.
            return PurchaseProcessingResult.Complete;
        }

        #endregion
    }
}
