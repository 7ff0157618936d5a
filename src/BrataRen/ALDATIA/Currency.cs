/*
 * Currency kinds; Soft is the zero value and so the default.
 */
namespace BrataRen.Bounzy
{
    public enum Currency
    {
        Soft,
        Hard,
        Real,
		Star
    }
}
