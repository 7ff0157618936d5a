using System.Collections.Generic;

namespace BrataRen.Framework.Services.ABTesting
{
	// The test and variant a registration put the user in, with the variant's data.
	public class ABTestInstanceData
	{
		public string TestKey { get; set; }
		public string VariantKey { get; set; }
		public Dictionary<string, object> VariandDataAsDict { get; set; }
	}
}
