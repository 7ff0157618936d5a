/*
 * Unit line, Frontline (0) or Backside (1).
 */
namespace BrataRen.Bounzy
{
    public enum UnitType
    {
        Frontline,
        Backside
    }
}
