namespace BrataRen.Framework.Services
{
	// What ServiceLocator hands out.
	public interface IService
	{
	}
}
