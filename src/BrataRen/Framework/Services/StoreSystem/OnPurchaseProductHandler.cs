/*
 * Callback type that receives the Product of a purchase.
 */
namespace BrataRen.Framework.Services.StoreSystem
{
	public delegate void OnPurchaseProductHandler(Product product);
}
