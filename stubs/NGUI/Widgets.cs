// Stand-in for the NGUI kit's widgets (UIWidget, UILabel, UISprite, UI2DSprite): size, colour,
// text and pictures as the game's pages set them. Nothing is rendered; the console player prints them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight,
	}

	[SerializeField] private int widthValue = 100;
	[SerializeField] private int heightValue = 100;
	[SerializeField] private AspectRatioSource keep = AspectRatioSource.Free;
	[SerializeField] private float aspect = 1f;
	[SerializeField] private Color colorValue = new Color( 1f, 1f, 1f, 1f );

	/// <summary>Based on width, setting the width sets the height to keep the aspect ratio.</summary>
	public int width
	{
		get { return widthValue; }
		set
		{
			widthValue = value;
			if( keep == AspectRatioSource.BasedOnWidth )
			{
				heightValue = (int)System.Math.Round( value / aspect );
			}
		}
	}

	/// <summary>Based on height, setting the height sets the width to keep the aspect ratio.</summary>
	public int height
	{
		get { return heightValue; }
		set
		{
			heightValue = value;
			if( keep == AspectRatioSource.BasedOnHeight )
			{
				widthValue = (int)System.Math.Round( value * aspect );
			}
		}
	}

	/// <summary>Locking takes the aspect ratio of the size at that moment.</summary>
	public AspectRatioSource keepAspectRatio
	{
		get { return keep; }
		set
		{
			keep = value;
			if( value != AspectRatioSource.Free && heightValue > 0 )
			{
				aspect = (float)widthValue / heightValue;
			}
		}
	}

	public Color color
	{
		get { return colorValue; }
		set { colorValue = value; }
	}

	public float alpha
	{
		get { return colorValue.a; }
		set { colorValue.a = value; }
	}
}

public class UILabel : UIWidget
{
	[field: SerializeField] public string text { get; set; } = "";
}

public class UISprite : UIWidget
{
	[SerializeField] private float fill = 1f;

	[field: SerializeField] public string spriteName { get; set; }

	/// <summary>Kept between 0 and 1.</summary>
	public float fillAmount
	{
		get { return fill; }
		set { fill = Mathf.Clamp01( value ); }
	}
}

public class UI2DSprite : UIWidget
{
	[field: SerializeField] public Sprite sprite2D { get; set; }
}
