namespace BrataRen.Framework.Services.GameBackend.Social
{
	// A social network behind SocialManager, which hands each ISocial call on to it.
	public interface ISocialAdapter : ISocial
	{
	}
}
