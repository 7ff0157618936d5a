/*
 * Empty marker interface for data stores such as the persistency service.
 */
namespace BrataRen.Framework.Services.Database
{
	public interface IDataStore
	{
	}
}
