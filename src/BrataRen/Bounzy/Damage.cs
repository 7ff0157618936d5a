/*
 * Wraps one integer damage value, set when the object is built.
 */
namespace BrataRen.Bounzy
{
    public class Damage
    {
        public int value;

        public Damage(int value)
        {
            this.value = value;
        }
    }
}
