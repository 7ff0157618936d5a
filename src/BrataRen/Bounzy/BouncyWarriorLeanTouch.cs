/*
 * LeanTouch subclass that adds only an empty constructor.
 */
using Lean;

namespace BrataRen.Bounzy
{
    public class BouncyWarriorLeanTouch : LeanTouch
    {
        public BouncyWarriorLeanTouch()
        {

        }
    }
}
