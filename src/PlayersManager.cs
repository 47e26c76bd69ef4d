using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
/// <summary>
/// Manage teacher and student account
/// </summary>
public class PlayersManager
{
    protected readonly string Key_NumOfPlayers = "numOfPlayers";
    protected readonly string Key_NumOfRecords = "numOfRecords";

    protected readonly string Key_LastPlayerID = "LastAccountID";
    protected readonly string Key_LastRecordID = "LastRecordID";

    protected readonly string Key_LastPlayerName = "LastAccountName";

    // number of records
    protected int numOfRecords;

    // number of playeres
    protected int numOfPlayers;

    // last account player
    protected PlayerAccount lastPlayer;

    // last game record
    protected GameRecord lastRecord;

    // localplayer storing
    public Dictionary<string, PlayerAccount> dict_player = new Dictionary<string, PlayerAccount>();

    // Store all records
    protected List<GameRecord> grobalRecordList = new List<GameRecord>();

    //self instance
    protected static PlayersManager _instance;

    /// <summary>
    /// construct player's manager
    /// </summary>
    protected PlayersManager()
    {
        // A missing key reads as "" here and as 0 from GetInt below, so on a fresh device no
        // player or record is loaded.
        string lastPlayerID = PlayerPrefs.GetString(Key_LastPlayerID);
        numOfPlayers = PlayerPrefs.GetInt(Key_NumOfPlayers);

        // 1 is the first ID, 
        for (int i = 1; i <= numOfPlayers; i++)
        {
            // Account IDs are built from their slot number, matching how saveRecord numbers a new
            // player. The first slot is 1 and the last equals the saved player count.
            string acc_id = PlayerKey.Key_AccID(i);
            string name = PlayerPrefs.GetString(PlayerKey.Key_AccName(acc_id));
            // A slot with no stored name is skipped.
            if (!string.IsNullOrEmpty(name))
            {
                PlayerAccount acc = PlayerAccount.createEmptyAcc(acc_id, name);
                // Players are keyed by name. If the same name is stored under two IDs, Add throws
                // on the second one.
                dict_player.Add(name, acc);

                // access last player
                if (!string.IsNullOrEmpty(lastPlayerID) && acc.AccountID == lastPlayerID)
                {
                    lastPlayer = acc;
                }
            }

        }

        // Records load after players because each record finds its account through dict_player.
        numOfRecords = PlayerPrefs.GetInt(Key_NumOfRecords);

        string lastRecordID = PlayerPrefs.GetString(Key_LastRecordID);
        for (int i = 1; i <= numOfRecords; i++)
        {
            string recordID = PlayerKey.Key_RecordID(i);
            string[] dataPack = PlayerPrefsX.GetStringArray(recordID);

            // A record is kept only when it has the four fields written by saveRecord: ID, account
            // ID, score and date.
            if (dataPack != null && dataPack.Length == 4)
            {
                string ID = dataPack[0];


                //integraty check
                if (ID == recordID)
                {
                    string accID = dataPack[1];
                    string name = PlayerPrefs.GetString(PlayerKey.Key_AccName(accID));
                    if (!string.IsNullOrEmpty(name))
                    {
                        PlayerAccount acc = dict_player[name]; //使用アカウント名前で保存する、だから取り出す時、一貫で探し出す
                        // These parses throw on malformed text. The date was written in the
                        // round-trip format, so it keeps its time of day and reads back the same
                        // in any culture.
                        int score = int.Parse(dataPack[2]);
                        DateTime date = DateTime.Parse(dataPack[3], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);

                        // create new game record
                        GameRecord record = GameRecord.CreateRecord(ID, acc, score, date);

                        // add new record
                        grobalRecordList.Add(record);

                        //access last record
                        if (!string.IsNullOrEmpty(lastRecordID) && lastRecordID == record.RecordID)
                        {
                            lastRecord = record;
                        }

                    }

                }
            }
        }

    }

    /// <summary>
    /// The manager is created on first access, and its constructor loads every player and record
    /// from PlayerPrefs.
    /// </summary>
    public static PlayersManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PlayersManager();
            }

            return _instance;
        }
    }

    public int NumOfRecords
    {
        get
        {
            return numOfRecords;
        }
    }

    public int NumOfPlayers
    {
        get
        {
            return numOfPlayers;
        }
    }

    public PlayerAccount LastPlayer
    {
        get
        {
            return lastPlayer;
        }
    }

    public GameRecord LastRecord
    {
        get
        {
            return lastRecord;
        }
    }

    /// <summary>
    /// Save all data of player
    /// </summary>
    /// <param name="playerName"></param>
    /// <param name="score"></param>
    /// <param name="date"></param>
    public void saveRecord(string playerName, int score, DateTime date)
    {

        // A new name gets the next player number and is registered immediately. A known name
        // reuses its account, so one account collects all of that player's scores.
        PlayerAccount account = null;

        // test if dictionary contains user id which is not already exist
        if (!dict_player.ContainsKey(playerName))
        {
            // insert new player
            numOfPlayers++;
            PlayerPrefs.SetInt(Key_NumOfPlayers, numOfPlayers);//need to be saved 

            // The nth new player always gets Key_AccID(n), which is the ID the constructor looks
            // for in slot n.
            string accountID = PlayerKey.Key_AccID(numOfPlayers);//用数量来区别 Key, 一定要用数字, 这样以后比较方便

            PlayerPrefs.SetString(PlayerKey.Key_AccName(accountID), playerName);//Key is unique, to register account id
            account = PlayerAccount.createEmptyAcc(accountID, playerName);
            dict_player.Add(playerName, account);
        }
        else
        {
            account = dict_player[playerName];
        }

        if (account != null)
        {
            PlayerPrefs.SetString(Key_LastPlayerID, account.AccountID);
            lastPlayer = account; // save last player


            // save new data
            numOfRecords++;
            PlayerPrefs.SetInt(Key_NumOfRecords, numOfRecords);//need to be saved 

            // Record IDs follow the record count in the same way. The array saved under this ID
            // must keep its order and length of 4 for the constructor to read it back.
            string recordID = PlayerKey.Key_RecordID(numOfRecords);

            // create new game record
            GameRecord record = GameRecord.CreateRecord(recordID, account, score, date);

            // Save data
            PlayerPrefsX.SetStringArray(record.RecordID,
                new string[] { record.RecordID, record.AccountID, record.Score.ToString(), record.Date.ToString("o", CultureInfo.InvariantCulture) });

            PlayerPrefs.SetString(Key_LastRecordID, record.RecordID);
            lastRecord = record; // save last record


            grobalRecordList.Add(record);
        }

    }

    /// <summary>
    /// Get top record
    /// </summary>
    /// <param name="topNum"></param>
    /// <returns></returns>
    public List<GameRecord> topRecord(int topNum)
    {
        List<GameRecord> list = null;
        // OrderByDescending is stable, so equal scores keep their save order. For scores 5, 9, 5
        // and topNum 2, the result is 9 then the first 5. A topNum of 0 or less gives an empty
        // list; one above the count gives all records.
        list = grobalRecordList.OrderByDescending(r => r.Score).Take(topNum).ToList();

        return list;
    }
}
