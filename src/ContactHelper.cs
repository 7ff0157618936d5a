/*
 * Reports which sides of a box a point touches. It clamps the point with Bounds.ClosestPoint and
 * sets a flag for each coordinate that exactly equals a min or max edge.
 */
using UnityEngine;

public static class ContactHelper
{
    public static ContactDirection GetContactDirection(Bounds bounds, Vector2 contactPoint)
    {
        var contactDirection = ContactDirection.None;

        // For example, bounds from (0,0) to (2,2) and point (-1,3) clamp to (0,2), giving Left and
        // Top. A point strictly inside the box gives None.
        Vector2 closestPos = bounds.ClosestPoint(contactPoint);

        if (closestPos.x == bounds.min.x)
        {
            FlagsHelper.Set(ref contactDirection, ContactDirection.Left);
        }

        if (closestPos.x == bounds.max.x)
        {
            FlagsHelper.Set(ref contactDirection, ContactDirection.Right);
        }

        if (closestPos.y == bounds.min.y)
        {
            FlagsHelper.Set(ref contactDirection, ContactDirection.Down);
        }

        if (closestPos.y == bounds.max.y)
        {
            FlagsHelper.Set(ref contactDirection, ContactDirection.Top);
        }

        return contactDirection;
    }
}
