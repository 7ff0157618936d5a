/*
 * Reasons a store operation can fail, from generic store errors to cancelled purchases.
 */
namespace BrataRen.Framework.Services.StoreSystem
{
	public enum StoreError
	{
		STORE_ERROR,
		PRODUCTS_NOT_FETCHED,
		PRODUCT_NOT_AVAILABLE,
		ALREADY_OWNED,
		PURCHASE_CANCELLED,
		OFAC_ERROR
	}
}
