namespace BrataRen.Bounzy
{
	// From fromLevel on, each level "add"s or "multiply"s the value (CalcUtils.Calculate).
	public class Modifier
	{
		public int fromLevel;
		public string action;
		public float value;
	}
}
