/*
 * Request modes: config only, A/B test only, both, or A/B test with multiple configs.
 */
namespace BrataRen.Framework.ConfigABTest
{
	public enum RequestType
	{
		CONFIG_ONLY,
		ABTEST_ONLY,
		CONFIG_ABTEST,
		ABTEST_MULTIPLECONFIG
	}
}
