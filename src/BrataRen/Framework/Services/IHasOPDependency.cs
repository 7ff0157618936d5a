/*
 * Empty generic marker interface, parameterised by a type T.
 */
namespace BrataRen.Framework.Services
{
	public interface IHasOPDependency<T>
	{
	}
}
