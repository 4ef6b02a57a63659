/// <summary>
/// Purchase outcomes and store transaction error codes, both numbered implicitly from zero in
/// declaration order.
/// </summary>
public enum InAppPurchaseState{
	Purchased,
	Failed,
	Deferred,
	Restored,
}



public enum IOSTransactionErrorCode 
{
			SKErrorUnknown,
			SKErrorClientInvalid,
			SKErrorPaymentCancelled,
			SKErrorPaymentInvalid,
			SKErrorPaymentNotAllowed,
			SKErrorStoreProductNotAvailable,
			SKErrorPaymentNoPurchasesToRestore,
			SKErrorPaymentServiceNotInitialized,
			SKErrorNone
}
