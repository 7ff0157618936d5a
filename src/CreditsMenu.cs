// The About screen: the credits, closed by its button or back.
public class CreditsMenu : PopupMenu
{
}
