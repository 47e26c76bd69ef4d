/*
 * A score entry for one player that cannot change after creation. It is made through CreateRecord,
 * which returns null when there is no player, and the constructor adds the record to that player's
 * RecordList.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public class GameRecord
{
	protected string recordID;
	protected string accountID;

	protected int score;
	protected string time;
	protected DateTime date;

	protected PlayerAccount player;

	protected GameRecord( string recordID, PlayerAccount player, int score, DateTime date )
	{
		this.accountID = player.AccountID;
		this.recordID = recordID;
		this.score = score;
		// A short date in the current culture's format, fixed when the record is created.
		this.time = date.ToShortDateString();
		this.date = date;
		this.player = player;

		// Because this runs inside the constructor, every record created is already in its
		// player's list.
		player.newRecord( this );
	}

	public string RecordID
	{ get{ return recordID; } }

	public string AccountID
	{ get{ return accountID; } }

	public int Score
	{ get{ return score; } }

	public string TimeString
	{ get{ return time; } }

	public DateTime Date
	{ get{ return date; } }

	public PlayerAccount Player
	{ get{ return player; } }

	public static GameRecord CreateRecord( string recordID, PlayerAccount player, int score, DateTime date )
	{
		 GameRecord record = null;
		if( player != null )
		{
			record = new GameRecord( recordID, player, score, date );
		}
		return record;
	}

}
