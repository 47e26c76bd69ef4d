// Stand-in for the NGUI kit's panels and layout (UIPanel, UIScrollView, UIGrid, UITable): the view
// size and the positions that the game's question and leaderboard pages ask for.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] private Vector2 viewSize = new Vector2( 1280f, 720f );

	public Vector2 GetViewSize()
	{
		return viewSize;
	}
}

/// <summary>Nothing drags here, so the view only ever goes back to where it started.</summary>
public class UIScrollView : MonoBehaviour
{
	private Vector3 start;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	void Awake()
	{
		start = transform.localPosition;
	}

	public void ResetPosition()
	{
		transform.localPosition = start;
	}
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow;

	void Update()
	{
		if( repositionNow )
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>Lays the active children in a row, cellWidth apart.</summary>
	public void Reposition()
	{
		int index = 0;
		for( int i = 0; i < transform.childCount; i++ )
		{
			Transform child = transform.GetChild( i );
			if( child.gameObject.activeSelf )
			{
				child.localPosition = new Vector3( index * cellWidth, 0f, 0f );
				index++;
			}
		}
	}
}

public class UITable : MonoBehaviour
{
	/// <summary>0 puts every child in one row.</summary>
	public int columns;
	public Vector2 padding;

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for( int i = 0; i < transform.childCount; i++ )
		{
			list.Add( transform.GetChild( i ) );
		}
		return list;
	}

	/// <summary>Lays the children in rows of `columns`, each column as wide and each row as high as
	/// its largest widget plus padding on both sides.</summary>
	public void Reposition()
	{
		List<Transform> list = GetChildList();
		int cols = columns > 0 ? columns : System.Math.Max( 1, list.Count );
		float[] widths = new float[cols];
		float[] heights = new float[( list.Count + cols - 1 ) / cols];
		for( int i = 0; i < list.Count; i++ )
		{
			UIWidget widget = list[i].GetComponent<UIWidget>();
			if( widget != null )
			{
				widths[i % cols] = System.Math.Max( widths[i % cols], widget.width * list[i].localScale.x + padding.x * 2f );
				heights[i / cols] = System.Math.Max( heights[i / cols], widget.height * list[i].localScale.y + padding.y * 2f );
			}
		}
		for( int i = 0; i < list.Count; i++ )
		{
			float x = padding.x;
			float y = -padding.y;
			for( int c = 0; c < i % cols; c++ )
			{
				x += widths[c];
			}
			for( int r = 0; r < i / cols; r++ )
			{
				y -= heights[r];
			}
			list[i].localPosition = new Vector3( x, y, 0f );
		}
	}
}
