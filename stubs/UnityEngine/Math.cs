// Stand-in for Unity's maths types: Vector3, Rect, Mathf and Random.
using System;
using System.Globalization;

namespace UnityEngine {

  public struct Vector3 {
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z) {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    public static Vector3 up { get { return new Vector3(0, 1, 0); } }
    public static Vector3 right { get { return new Vector3(1, 0, 0); } }
    public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
    public static Vector3 back { get { return new Vector3(0, 0, -1); } }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
    public static Vector3 operator *(float f, Vector3 a) { return a * f; }
    public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }

    public float magnitude {
      get { return (float)Math.Sqrt(x * x + y * y + z * z); }
    }

    public Vector3 normalized {
      get { return magnitude > 1e-5f ? this / magnitude : zero; }
    }

    public static float Distance(Vector3 a, Vector3 b) {
      return (a - b).magnitude;
    }

    public static float Dot(Vector3 a, Vector3 b) {
      return a.x * b.x + a.y * b.y + a.z * b.z;
    }

    public override string ToString() {
      return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
    }
  }

  public struct Rect {
    public float x;
    public float y;
    public float width;
    public float height;

    public Rect(float x, float y, float width, float height) {
      this.x = x;
      this.y = y;
      this.width = width;
      this.height = height;
    }
  }

  public static class Mathf {
    public static float Floor(float f) { return (float)Math.Floor(f); }
    public static float Min(float a, float b) { return Math.Min(a, b); }
    public static float Max(float a, float b) { return Math.Max(a, b); }
    /// <summary>Halves go to the even number, as in Unity.</summary>
    public static float Round(float f) { return (float)Math.Round(f); }

    public static float Lerp(float a, float b, float t) {
      return a + (b - a) * Math.Clamp(t, 0f, 1f);
    }
  }

  public static class Random {
    static System.Random s_random = new System.Random();

    public static void InitState(int iSeed) {
      s_random = new System.Random(iSeed);
    }

    /// <summary>Leaves out max.</summary>
    public static int Range(int min, int max) {
      return max <= min ? min : s_random.Next(min, max);
    }

    /// <summary>Includes max.</summary>
    public static float Range(float min, float max) {
      return min + (max - min) * s_random.Next(int.MaxValue) / (int.MaxValue - 1f);
    }
  }
}
