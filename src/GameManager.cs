/*
 * Switches between UI pages and holds shared settings, namely resource paths built from the static
 * targetContent and title sprites that other pages read. Pages are looked up in pageList. Opening
 * a page also starts its work: a new round or a leaderboard load.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{

	// ========= SET Default content ============
	public static TargetContent targetContent = TargetContent.People;
	/// <summary>
	/// With People these give paths such as "Version/People/key_noun_image/". Changing
	/// targetContent changes every path on its next read.
	/// </summary>
	public static string PATH_KEY_NOUN { get{ return "Version/" + targetContent.ToString() + "/key_noun_image/"; } }
	public static string PATH_LOCATION { get{ return "Version/" + targetContent.ToString() + "/location_image/"; } }
	public static string PATH_QUESTION_SOUND { get{ return "Version/" + targetContent.ToString() + "/QuestionSound/"; } }
	// =======================================
	[SerializeField] public Sprite app_name_animal;
	[SerializeField] public Sprite app_name_home;
	[SerializeField] public Sprite app_name_people;
	[SerializeField] public Sprite app_name_transport;
	[SerializeField] public Sprite app_name_trips;

	public static GameManager Instance
	{
		get
		{
			// Found on first use through the scene object named "GameManager", then cached.
			if( _instance == null )
			{
				GameObject go = GameObject.Find("GameManager");
				_instance = go.GetComponent<GameManager>();
			}
			return _instance;
		}
	}
	private static GameManager _instance;
	[SerializeField] GameObject clickEvent;
	[SerializeField] GameObject trail;
	[SerializeField] private PageType defaultPage = PageType.MainPage;
	[SerializeField] private PageControllerBase currentPage;

	[SerializeField] private CoreGamePlay coreGameplay;

	[SerializeField] public List<PageControllerBase> pageList;

	void Start ()
	{
		changeToPage( defaultPage );
		SoundManger.PlayBackgroundMusic(SoundManger.BackgroundMusicKey.BGM001,true);
		// Reading the instance makes sure the players singleton exists from startup.
		PlayersManager playerMang = PlayersManager.Instance;
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public PageControllerBase changeToPage( PageType type )
	{
		// Every page whose Type differs is deactivated. If several pages match, the last one
		// becomes current.
		foreach ( PageControllerBase page in pageList )
		{
			if( page.Type == type )
			{
				//5. Show and trigger game page
				currentPage = page;
			}
			page.gameObject.SetActive( page.Type == type );
		}

		// If no page matched, currentPage keeps the previous page, even though that page is now
		// inactive.
		switch( currentPage.Type )
		{
		case PageType.QuestionPage:
			//4. Start game // call new question
			((CoreGamePlay)currentPage).resetCoreGame();
			break;
		case PageType.MainPage:
			break;
		case PageType.LeaderBoardPage:
			((LeaderboardPage)currentPage).loadLeaderboard();
			break;
		}

		return currentPage;
	}

}
