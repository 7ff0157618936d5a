using System;

// The sides of a collider's bounds that a contact lies on; a corner sets two.
[Flags]
public enum ContactDirection
{
    None = 0,
    Left = 1,
    Right = 2,
    Down = 4,
    Top = 8
}
