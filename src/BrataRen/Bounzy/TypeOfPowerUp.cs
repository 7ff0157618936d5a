namespace BrataRen.Bounzy
{
	// Power-up numbers of PowerUpFactory: the first one opens the power-up container.
	public static class TypeOfPowerUp
	{
		public const int BoostBall = 0;
	}
}
