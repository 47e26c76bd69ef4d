/*
 * Shows the leaderboard. Loading clears the table, fetches the top records and builds one cell per
 * record, spreading the work over frames, then lays out the table and scrolls back to the start.
 * Update sizes the title sprite once to the logo area's height.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeaderboardPage : PageControllerBase {

	[SerializeField] ClickButton btn_close;
	[SerializeField] UIScrollView scrollView;
	[SerializeField] UITable table;
	[SerializeField] GameObject recordCellPrefab;

	[SerializeField] UI2DSprite app_name_sprite2D;
	[SerializeField] UIWidget logoArea;
	private bool changeAppNameRotio;

	private List<GameRecord> leaderList;
	[SerializeField] private int top = 20;

	void Start ()
	{
		btn_close.OnClicked = closePage;
		app_name_sprite2D.sprite2D = GameManager.Instance.app_name_people;
		changeAppNameRotio = false;
	}

	void Update ()
	{
		// Runs only once. For example, a 400x100 texture in an 80-high area becomes 320 wide and
		// 80 high.
		if( changeAppNameRotio == false )
		{
			float textureHeigth = app_name_sprite2D.sprite2D.texture.height;
			float textureWidth = app_name_sprite2D.sprite2D.texture.width;
			float textureRatio = textureWidth/textureHeigth;

			float logoHeigth = logoArea.height;
			float logoWidth = logoArea.width;

			// Free lets height and width be set separately; BasedOnHeight is restored afterwards
			// so the ratio is kept.
			app_name_sprite2D.keepAspectRatio = UIWidget.AspectRatioSource.Free;
			app_name_sprite2D.height = (int)(logoHeigth);
			app_name_sprite2D.width = (int)(textureWidth*logoHeigth/textureHeigth);
			app_name_sprite2D.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			changeAppNameRotio = true;
			
			Vector3 pos = app_name_sprite2D.transform.localPosition;
			// Offset by half its size to the right and down; integer division rounds down for odd
			// sizes.
			pos.y = -app_name_sprite2D.height/2;
			pos.x = app_name_sprite2D.width/2;
			app_name_sprite2D.transform.localPosition = pos;
			
		}
	}

	public void loadLeaderboard()
	{
		StartCoroutine( loadLeaderboard( top ) );
	}

	protected IEnumerator loadLeaderboard( int topNum )
	{
		// Reomve Childs
		foreach( Transform child in table.GetChildList() )
		{
			Destroy( child.gameObject );
		}

		// Destroy only takes effect at the end of the frame, so this wait lets the old cells go
		// before new ones are added.
		yield return new WaitForEndOfFrame();

		leaderList = PlayersManager.Instance.topRecord( topNum );
		int i = 0;
		
		foreach( GameRecord record in leaderList )
		{
			if( recordCellPrefab != null )
			{
				GameObject datacell = Instantiate( recordCellPrefab ) ;
				LeaderBoardDataCell cell = datacell.GetComponent<LeaderBoardDataCell>() ;
				if( cell != null )
				{
					cell.transform.parent = table.transform;
					cell.transform.localScale = Vector3.one;
					// A temporary position; table.Reposition sets the final layout.
					cell.transform.localPosition =  new Vector3(0,i);
					cell.importData( record );
				}
				else
				{
					// Instances without LeaderBoardDataCell are destroyed, but they still advance
					// the counter.
					Destroy( datacell );
				}
			}
			i += 1;
			
			// Yields after every fifth record so the cells are created across several frames.
			if( i%5 == 0 )
			{
				yield return new WaitForEndOfFrame();
			}
		}
		table.Reposition();
		// The scroll view is reset one frame after repositioning, once the new layout is in place.
		yield return new WaitForEndOfFrame();
		
		scrollView.ResetPosition();
	}

	protected void closePage( ClickButton sender )
	{
		GameManager.Instance.changeToPage( PageType.MainPage );
	}
}
