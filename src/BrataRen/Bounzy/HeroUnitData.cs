namespace BrataRen.Bounzy
{
	// A hero from Data/herounits; level 0 is locked. Only levels are taken from a save.
	public class HeroUnitData
	{
		public string id;
		public string name;
		public string info;
		public string infoImage;
		public string icon;
		public HeroType heroType;
		public HeroUnitType type;
		public int level;
		public int baseDamage;
		public int damagePerLevel;
		// Gold for the next level: price + level * priceGainPerLevel.
		public int price;
		public int priceGainPerLevel;

		public int Damage
		{
			get
			{
				return baseDamage + damagePerLevel * (level - 1);
			}
		}
	}
}
