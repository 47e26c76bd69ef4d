// Stand-in for the NGUI kit's input, events and helpers (UIInput, UIEventTrigger, EventDelegate,
// NGUITools, NGUIDebug): what the game's pages and buttons use.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A text field: the label shows the value, or defaultText in defaultColor when it is empty.</summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] private string text = "";
	[SerializeField] private string placeholder = "";
	[SerializeField] private Color placeholderColor = new Color( 0.7f, 0.7f, 0.7f, 1f );
	[SerializeField] private Color textColor = new Color( 1f, 1f, 1f, 1f );

	/// <summary>A change runs onChange.</summary>
	public string value
	{
		get { return text; }
		set
		{
			value = value ?? "";
			if( value != text )
			{
				text = value;
				Refresh();
				EventDelegate.Execute( onChange );
			}
		}
	}

	public string defaultText
	{
		get { return placeholder; }
		set { placeholder = value; Refresh(); }
	}

	public Color defaultColor
	{
		get { return placeholderColor; }
		set { placeholderColor = value; Refresh(); }
	}

	private void Refresh()
	{
		if( label != null )
		{
			label.text = text.Length > 0 ? text : placeholder;
			label.color = text.Length > 0 ? textColor : placeholderColor;
		}
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>Sent by a touch (Host.Touch).</summary>
	void OnClick()
	{
		EventDelegate.Execute( onClick );
	}
}

/// <summary>A method of a target, named, called without arguments.</summary>
public class EventDelegate
{
	private readonly MonoBehaviour target;
	private readonly string methodName;

	public EventDelegate( MonoBehaviour target, string methodName )
	{
		this.target = target;
		this.methodName = methodName;
	}

	public static void Add( List<EventDelegate> list, EventDelegate del )
	{
		if( !list.Exists( d => d.target == del.target && d.methodName == del.methodName ) )
		{
			list.Add( del );
		}
	}

	public static void Execute( List<EventDelegate> list )
	{
		foreach( EventDelegate del in list.ToArray() )
		{
			Host.Call( del.target, del.methodName );
		}
	}
}

public static class NGUITools
{
	public static T AddMissingComponent<T>( GameObject go ) where T : Component
	{
		T component = go.GetComponent<T>();
		return component != null ? component : go.AddComponent<T>();
	}

	/// <summary>A new child object holding a new T.</summary>
	public static T AddChild<T>( GameObject parent ) where T : Component
	{
		GameObject go = new GameObject( typeof( T ).Name );
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	public static T AddWidget<T>( GameObject go ) where T : UIWidget
	{
		return AddChild<T>( go );
	}
}

public static class NGUIDebug
{
	public static void Log( string text )
	{
		Debug.Log( text );
	}
}
