// Stand-in for the Unity engine's attributes (marks for the editor, so they hold nothing), Debug
// and BoxCollider: what the game's scripts use.
using System;

namespace UnityEngine
{
	[AttributeUsage( AttributeTargets.Field )]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage( AttributeTargets.Field )]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute( string header )
		{
		}
	}

	[AttributeUsage( AttributeTargets.Field )]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute( string tooltip )
		{
		}
	}

	[AttributeUsage( AttributeTargets.Field )]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute( float min, float max )
		{
		}
	}

	[AttributeUsage( AttributeTargets.Method )]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu( string menuItem )
		{
		}
	}

	/// <summary>The host calls these static methods when it starts (Host.Start).</summary>
	[AttributeUsage( AttributeTargets.Method )]
	public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
	}

	public static class Debug
	{
		/// <summary>To standard error.</summary>
		public static void Log( object message )
		{
			Console.Error.WriteLine( message );
		}
	}

	/// <summary>A touch reaches only objects with one (Host.Touch).</summary>
	public class BoxCollider : Component
	{
		public Vector3 size;
		public Vector3 center;
	}
}
