namespace BrataRen.Bounzy
{
	// An army unit. Its power comes from the forge (UnitUtils.ApplyForge); only type and id are saved.
	public class UnitData
	{
		public string id;
		public UnitType type;
		public int powerLevel;
		public int damage;
	}
}
