// Stand-in for the Unity engine's attributes, Debug and BoxCollider: what the game's scripts use.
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
		public readonly string header;

		public HeaderAttribute( string header )
		{
			this.header = header;
		}
	}

	[AttributeUsage( AttributeTargets.Field )]
	public sealed class TooltipAttribute : Attribute
	{
		public readonly string tooltip;

		public TooltipAttribute( string tooltip )
		{
			this.tooltip = tooltip;
		}
	}

	[AttributeUsage( AttributeTargets.Field )]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min;
		public readonly float max;

		public RangeAttribute( float min, float max )
		{
			this.min = min;
			this.max = max;
		}
	}

	[AttributeUsage( AttributeTargets.Method )]
	public sealed class ContextMenu : Attribute
	{
		public readonly string menuItem;

		public ContextMenu( string menuItem )
		{
			this.menuItem = menuItem;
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
