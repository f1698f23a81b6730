// Stand-in for Unity's engine (UnityEngine): the vector and colour values that the scripts use.
using System;
using System.Globalization;

namespace UnityEngine;

/// <summary>
/// A point or direction in 3D.
/// </summary>
public struct Vector3
{
    public float x, y, z;

    public static readonly Vector3 up = new Vector3(0, 1, 0), right = new Vector3(1, 0, 0), left = new Vector3(-1, 0, 0),
        forward = new Vector3(0, 0, 1), back = new Vector3(0, 0, -1);

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public float this[int index]
    {
        get { return index == 0 ? x : index == 1 ? y : z; }
        set
        {
            if (index == 0) x = value;
            else if (index == 1) y = value;
            else z = value;
        }
    }

    public float sqrMagnitude
    {
        get { return x * x + y * y + z * z; }
    }

    // A vector too short to have a direction, the zero vector among them, normalizes to zero.
    public Vector3 normalized
    {
        get
        {
            float length = (float)Math.Sqrt(sqrMagnitude);
            return length > 1e-5f ? this * (1 / length) : new Vector3();
        }
    }

    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static Vector3 operator *(Vector3 a, float d)
    {
        return new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }
}

/// <summary>
/// A colour of red, green, blue and alpha from 0 to 1.
/// </summary>
public struct Color
{
    public float r, g, b, a;

    public static readonly Color green = new Color(0, 1, 0), white = new Color(1, 1, 1);

    public Color(float r, float g, float b, float a = 1)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    // Each channel falls from V by V times S over its part of the hue circle.
    public static Color HSVToRGB(float H, float S, float V)
    {
        Func<float, float> channel = n =>
        {
            float k = (n + H * 6) % 6;
            return V - V * S * Math.Max(0, Math.Min(Math.Min(k, 4 - k), 1));
        };
        return new Color(channel(5), channel(3), channel(1));
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }
}

/// <summary>
/// A colour of bytes from 0 to 255.
/// </summary>
public struct Color32
{
    public byte r, g, b, a;

    public Color32(byte r, byte g, byte b, byte a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static implicit operator Color(Color32 c)
    {
        return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }
}
