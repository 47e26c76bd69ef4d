/*
 * Builds string keys for stored player data, and holds a player's id, name and the records
 * registered to them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class PlayerKey
{
	/// <summary>
	/// Gives keys such as "AccID_3", "&lt;accountID&gt;_Name" and "RecordID_5".
	/// </summary>
	public static string Key_AccID( int playerIndex )
	{		return "AccID_" + playerIndex;	}
	
	public static string Key_AccName( string accoundID )
	{		return accoundID + "_Name";	}

	public static string Key_RecordID( int index )
	{		return "RecordID_"+index;	}
}

public class PlayerAccount
{
	protected string accountID;
	protected string playerName;

	public List<GameRecord> RecordList = new List<GameRecord>();

	protected PlayerAccount( string accID, string accName )
	{
		accountID = accID;
		playerName = accName;
	}
	public string AccountID
	{ get{ return accountID; } }
	
	public string PlayerName
	{ get{ return playerName; } }
	
	/// <summary>
	/// The only way to create an account from outside, since the constructor is protected.
	/// </summary>
	public static PlayerAccount createEmptyAcc( string accID, string accName )
	{
		return new PlayerAccount(accID, accName);
	}

	public void newRecord( GameRecord record )
	{
		// Adding a record that is already in the list does nothing.
		if( RecordList.Contains( record ) == false )
		{
			RecordList.Add( record );
		}
	}
}
