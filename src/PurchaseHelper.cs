/*
 * Starts an in-app purchase by filling a purchase builder with the encoded user id, the product
 * number and the start and end web endpoints, then creating it at once. The callback receives the
 * resulting JSON dictionary.
 */
using System;

using LANNEZO.Purchase;
using LANNEZO.Core;

using UnityEngine;

public static class PurchaseHelper
{
	public enum errorCode
	{
		POST_DATA_ERROR = 200,
		NETWORK_ERROR = 1001,
		ERROR_UNKNOWN = 1002,
		CLIENT_INVALID = 1003,
		USER_CANCEL = 1004,
		PAYMENT_INVALID = 1005,
		PAYMENT_NOT_ALLOWED = 1006,
		UNRESPONSE_WEB = 1007,
	}
	const string UidKeyName = "dlap_uid";

	public static void Create(string productId, Action<VFJsonDictionary> callback)
	{
		VFPurchaseBuilder vfPurchaseBuilder = new VFPurchaseBuilder();
		vfPurchaseBuilder.NameAndDepth = PanelDepth.Purchase;
		vfPurchaseBuilder.Uid = VFEncryptUtil.Encode(UserPrefs.DlapUid);
		vfPurchaseBuilder.UidKeyName = UidKeyName;
		vfPurchaseBuilder.ProductNumber = productId;
		vfPurchaseBuilder.GetPaymentIdCgi = WebCgi.PurchaseStart;
		vfPurchaseBuilder.ComfirmReceiptCgi = WebCgi.PurchaseEnd;
		vfPurchaseBuilder.Callback = callback;
		vfPurchaseBuilder.Create();
	}
}
