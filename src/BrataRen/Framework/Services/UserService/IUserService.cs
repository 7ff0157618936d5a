/*
 * User service provider returning a user ID and an IDFA string, declared with an IHasOPDependency
 * on IDataStore.
 */
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.Database;

namespace BrataRen.Framework.Services.UserService
{
	public interface IUserService : IProvider, IHasOPDependency< IDataStore >
	{
		string GetUserID();
		string GetIDFA();
	}
}
