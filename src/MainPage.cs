/*
 * The start screen, whose two buttons open the question or leaderboard page through one shared
 * handler. Update fits the title sprite into the logo area once, as soon as a sprite is set.
 */
using UnityEngine;

public class MainPage : PageControllerBase 
{
	[SerializeField] ClickButton btn_startGame;
	[SerializeField] ClickButton btn_leaderBoard;

	[SerializeField] UI2DSprite app_name_sprite2D;
	[SerializeField] UIWidget logoArea;
	private bool changeAppNameRotio;

	void Start ()
	{
		btn_startGame.OnClicked = buttonClicked;
		btn_leaderBoard.OnClicked = buttonClicked;
		app_name_sprite2D.sprite2D = GameManager.Instance.app_name_people;
		changeAppNameRotio = false;
	}

	void Update ()
	{
		// Fits to height first, then to width if the result is too wide. For example, a 400x100
		// texture in a 300x80 area first becomes 320x80; since 320 is wider than 300, it becomes
		// 300x75.
		if( changeAppNameRotio == false && app_name_sprite2D.sprite2D != null )
		{
			float textureHeigth = app_name_sprite2D.sprite2D.texture.height;
			float textureWidth = app_name_sprite2D.sprite2D.texture.width;
			float textureRatio = textureWidth/textureHeigth;

			float logoHeigth = logoArea.height;
			float logoWidth = logoArea.width;

			app_name_sprite2D.keepAspectRatio = UIWidget.AspectRatioSource.Free;
			app_name_sprite2D.height = (int)logoHeigth;
			app_name_sprite2D.width = (int)(textureWidth*logoHeigth/textureHeigth);
			if( app_name_sprite2D.width > logoWidth )
			{
				app_name_sprite2D.height = (int)(textureHeigth*(logoWidth/textureWidth));
				app_name_sprite2D.width = (int)(logoWidth);
			}
			// Afterwards the ratio follows width, unlike on the leaderboard page.
			app_name_sprite2D.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			changeAppNameRotio = true;
			
			Vector3 pos = app_name_sprite2D.transform.localPosition;
			pos.y = -app_name_sprite2D.height/2;
			pos.x = app_name_sprite2D.width/2;
			app_name_sprite2D.transform.localPosition = pos;
		}
	}

	private void buttonClicked( ClickButton sender )
	{
		// Buttons are told apart by reference; any other sender does nothing.
		if( sender == btn_startGame )
		{
			GameManager.Instance.changeToPage( PageType.QuestionPage );
		}
		else if( sender == btn_leaderBoard )
		{
			GameManager.Instance.changeToPage( PageType.LeaderBoardPage );
		}
	}
}
