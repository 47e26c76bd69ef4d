// Stand-in for the Unity engine's value types and maths (Vector2, Vector3, Color, Rect, Mathf,
// Random, AnimationCurve): the members the game's scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2( float x, float y )
		{
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// Has no == operator, unlike Unity's Vector3, whose == treats vectors closer than a tiny
	/// tolerance as equal; the tests compare positions with their own tolerance instead.
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3( float x, float y, float z = 0f )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3( 0f, 0f, 0f ); } }
		public static Vector3 one { get { return new Vector3( 1f, 1f, 1f ); } }

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator *( float d, Vector3 a ) { return a * d; }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3( a.x / d, a.y / d, a.z / d ); }

		public static Vector3 Lerp( Vector3 a, Vector3 b, float t )
		{
			return a + ( b - a ) * Mathf.Clamp01( t );
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color( float r, float g, float b, float a )
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float width;
		public float height;

		/// <summary>
		/// Takes only width and height, unlike Unity's Rect constructor, which takes x, y, width
		/// and height.
		/// </summary>
		public Rect( float width, float height )
		{
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static float Ceil( float f ) { return (float)Math.Ceiling( f ); }
		public static int CeilToInt( float f ) { return (int)Math.Ceiling( f ); }
		public static float Min( float a, float b ) { return a < b ? a : b; }
		public static float Clamp01( float value ) { return value < 0f ? 0f : value > 1f ? 1f : value; }
		public static float Lerp( float a, float b, float t ) { return a + ( b - a ) * Clamp01( t ); }
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>From min up to, but not including, max.</summary>
		public static int Range( int min, int max )
		{
			return max <= min ? min : random.Next( min, max );
		}

		/// <summary>From 0 to 1, both included.</summary>
		public static float value { get { return random.Next( 0, 1000001 ) / 1000000f; } }
	}

	/// <summary>Holds the curve's two keys; nothing in the game reads it back.</summary>
	public class AnimationCurve
	{
		private readonly float timeStart, valueStart, timeEnd, valueEnd;

		private AnimationCurve( float timeStart, float valueStart, float timeEnd, float valueEnd )
		{
			this.timeStart = timeStart;
			this.valueStart = valueStart;
			this.timeEnd = timeEnd;
			this.valueEnd = valueEnd;
		}

		public static AnimationCurve EaseInOut( float timeStart, float valueStart, float timeEnd, float valueEnd )
		{
			return new AnimationCurve( timeStart, valueStart, timeEnd, valueEnd );
		}
	}
}
