/*
 * One variant's key and JSON data; data is null unless assigned.
 */
using Newtonsoft.Json.Linq;

namespace BrataRen.Framework.ConfigABTest
{
	public struct Variant
	{
		public JObject data;
		public string key; 
	}
}
