/*
 * Mutable class of three floats that converts to and from Vector3 and Color, with component-wise +
 * and - that allocate new instances.
 */
using UnityEngine;

public class CustomVector3
{
    public float x;
    public float y;
    public float z;

    // Static Presets
    public static CustomVector3 One = new CustomVector3(1, 1, 1);
    /// <summary>
    /// One and Zero are shared, writable instances, so changing their fields or reassigning them
    /// affects every user.
    /// </summary>
    public static CustomVector3 Zero = new CustomVector3(0, 0, 0);

    /// <summary>
    /// The parameterless constructor yields (1,1,1), not zero.
    /// </summary>
    public CustomVector3()
    {
        this.x = 1.0f;
        this.y = 1.0f;
        this.z = 1.0f;
    }

    public CustomVector3(Vector3 v)
    {
        this.x = v.x;
        this.y = v.y;
        this.z = v.z;
    }

    public CustomVector3(Color c)
    {
        this.x = c.r;
        this.y = c.g;
        this.z = c.b;
    }

    public CustomVector3(float a, float b, float c)
    {
        this.x = a;
        this.y = b;
        this.z = c;
    }

    public Vector3 ToVector3()
    {
        return new Vector3(this.x, this.y, this.z);
    }

    public Color ToColor()
    {
        // Alpha is dropped when constructing from a Color, and the Color built here has alpha 1.
        return new Color(this.x, this.y, this.z);
    }

    // Operator overloads

    public static CustomVector3 operator +(CustomVector3 a, CustomVector3 b)
    {
        return new CustomVector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static CustomVector3 operator -(CustomVector3 a, CustomVector3 b)
    {
        return new CustomVector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }
}
