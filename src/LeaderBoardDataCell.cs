/*
 * Shows one leaderboard row: importData writes a record's player name, score and time string into
 * three labels and colours them with lastRecordColor when its RecordID equals the player manager's
 * last record, normalColor otherwise.
 */
using UnityEngine;

public class LeaderBoardDataCell : MonoBehaviour {

    protected GameRecord record;

    [SerializeField]
    private UILabel lb_playerName;

    [SerializeField]
    private UILabel lb_score;

    [SerializeField]
    private UILabel lb_time;

    [SerializeField]
    private Color normalColor;

    [SerializeField]
    private Color lastRecordColor;

    public GameRecord RecordData
    {
        get { return record; }
    }

    void Start () {
	
	}
	
	void Update () {
	
	}

    public void importData(GameRecord record)
    {
        this.record = record;
        lb_playerName.text = record.Player.PlayerName;
        lb_score.text = record.Score.ToString();
        lb_time.text = record.TimeString;
        // Matching is by RecordID, not by object identity.
        if(PlayersManager.Instance.LastRecord.RecordID == record.RecordID)
        {
            lb_playerName.color = lb_score.color = lb_time.color = lastRecordColor;
            // Both branches set the same scale, so the highlight changes colour only.
            transform.localScale = new Vector3(1f, 1f);
        }
        else
        {
            lb_playerName.color = lb_score.color = lb_time.color = normalColor;
            transform.localScale = new Vector3(1f, 1f);
        }
    }
}
