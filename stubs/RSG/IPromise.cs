// Stands in for the RSG promise library's non-generic IPromise, which the tree's RSG interfaces return.
namespace RSG
{
	public interface IPromise
	{
	}
}
