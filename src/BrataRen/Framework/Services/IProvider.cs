namespace BrataRen.Framework.Services
{
	// ServiceLocator.LoadServices runs Awake on every provider it loads, then Start.
	public interface IProvider
	{
		void Awake();
		void Start();
	}
}
