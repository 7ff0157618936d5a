namespace BrataRen.Framework.Services.GameBackend.PlayerProfile
{
	// What the server knows of the player. Country is "N/A" when it is not known.
	public class PlayerProfileData
	{
		public string Country { get; set; }
	}
}
