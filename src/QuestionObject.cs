/*
 * Base for a timed multiple-choice question that a subclass lays out. importData clears old
 * buttons, stores callbacks, picks an answer (randomAns, then saveRecord), builds the other
 * choices, starts the setupUI coroutine and the timer, then looks up the question voice.
 * FixedUpdate advances the timer and reports the time left until time-up. A click stops the timer
 * and, 0.2 s later, reports correctness and the remaining-time ratio. QuestionTypeData builds a
 * question's answer pool from category IDs, and QuestionRecord pairs a type with an answer so
 * answers are not asked twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public abstract class QuestionObject : MonoBehaviour {
    /// <summary>
    /// remainTimeRatio is 1 - elapsed / defaultTime, which is 1 for an instant answer and close to
    /// 0 at the limit.
    /// </summary>
    public delegate void QuestionAnsweredDelegate(bool isCorrect, GameObject sender, float remainTimeRatio);
    public delegate void QuestionTimeUpDelegate();
    /// <summary>
    /// current is the time left. isAssign is true only for the first call from importData, and
    /// false on timer ticks.
    /// </summary>
    public delegate void UpdateTimerDelegate(float current, float max, bool isAssign);
    protected QuestionAnsweredDelegate OnAnswered;
    protected QuestionTimeUpDelegate OnTimeUp;
    protected UpdateTimerDelegate OnTimerUpdated;

    protected abstract IEnumerator setupUI();
    protected abstract string getVariable();

    /// <summary>
    /// Holds the answer and the wrong choices as plain objects; each subclass's setupUI decides
    /// their display order.
    /// </summary>
    protected List<object> allAnsDataList = new List<object>();
    protected QuestionTypeData data;

    [Header("GUI")]
    [SerializeField] protected GameObject imgButtonPrefab;
    [SerializeField] protected List<AnsButton> imageAnsList;

    [SerializeField] protected float defaultTime = 10;
    /// <summary>
    /// isTimerStop gates the countdown in FixedUpdate, and isWaittingAns gates clicks. Time-up and
    /// a click change both together.
    /// </summary>
    protected bool isTimerStop = true;
    protected bool isWaittingAns = true;

    public AudioClip currentQuestionVoice;


    protected KeyNounData answerObject;
    [SerializeField] protected int ansIndex;
    [SerializeField] protected int numOfAns = 4;
    protected float currentTimer;

    public KeyNounData Ans {
        get {
            return answerObject;
        }
    }

    void Start() {
        
    }

    void Update() {
       
    }

    protected virtual void FixedUpdate() {
        if (!isTimerStop) {
            // Inside FixedUpdate, Time.deltaTime gives the fixed step, so time advances by physics
            // steps.
            currentTimer += Time.deltaTime;

            // Time-up fires once, because the timer stops before the callback runs, and no
            // click is taken after it.
            if (currentTimer >= defaultTime) {
                isTimerStop = true;
                isWaittingAns = false;
                if (OnTimeUp != null)
                    OnTimeUp();

            } else if (OnTimerUpdated != null)
                OnTimerUpdated(defaultTime - currentTimer, defaultTime, false);
        }
    }

    public virtual void importData(QuestionTypeData data, UpdateTimerDelegate OnTimerUpdated, QuestionTimeUpDelegate OnTimeUp, QuestionAnsweredDelegate OnAnswered, List<QuestionRecord> recordList) {

        // Buttons from the previous question are destroyed so the same object can host the next
        // one.
        if (imageAnsList.Count > 0) { //Clear old image ans
            foreach (AnsButton imageAns in imageAnsList) {
                Destroy(imageAns.gameObject);
            }
            imageAnsList.Clear();
        }

        currentQuestionVoice = null;

        this.OnTimerUpdated = OnTimerUpdated;
        this.OnTimeUp = OnTimeUp;
        this.OnAnswered = OnAnswered;

        // Must be set before randomAns, because saveRecord reads the field data.Type rather than
        // the parameter.
        this.data = data;
        currentTimer = 0;
        isTimerStop = true;
        isWaittingAns = true;

        randomAns(data, recordList);
        genOtherAns();

        // Only the code before setupUI's first yield runs now; the timer starts before layout
        // finishes.
        StartCoroutine(setupUI());

        isTimerStop = false;
        if (this.OnTimerUpdated != null)
            this.OnTimerUpdated(defaultTime - currentTimer, defaultTime, true);

        //Question Voice
        string voiceKey = answerObject.CatagoryID + "_" + ((int)this.data.Type).ToString();
        if (DataMapping.QuestionVoiceDataMapping.ContainsKey(voiceKey)) {
            string audioFile = DataMapping.QuestionVoiceDataMapping[voiceKey];
            if (string.IsNullOrEmpty(audioFile) == false) {
                string path = GameManager.PATH_QUESTION_SOUND + audioFile;
                // Resources.Load returns null when no asset is at the path, so
                // currentQuestionVoice can be null; PlayQuestionSoundByClip plays nothing for a
                // null clip.
                AudioClip clip = Resources.Load<AudioClip>(path);
                currentQuestionVoice = clip;
                GameConfig.Log("Question: " + this.Question + "\nAudio Key: " + voiceKey + " ** Audio File: " + audioFile);
            }
            else {
                GameConfig.Log("[Missing Audio File]\nQuestion: " + this.Question + "\nKey: " + voiceKey);
            }
        }
        else {
            GameConfig.Log("[Audio Key Not Find]\nQuestion: " + this.Question + "\nKey: " + voiceKey);
        }
    }

    protected virtual void randomAns(QuestionTypeData data, List<QuestionRecord> recordList) {
        // The upper bound of Random.Range is exclusive for ints, so an empty pool makes the next
        // line throw.
        ansIndex = Random.Range(0, data.AnsPool.Count);
        answerObject = data.AnsPool[ansIndex];

        saveRecord(recordList);
    }

    protected virtual void saveRecord(List<QuestionRecord> recordList) {
        // Answers are compared by reference against earlier records of the same type; a match
        // draws again, and that draw saves its own record.
        foreach (QuestionRecord qr in recordList) {
            if (qr.Type == data.Type && answerObject == qr.Ans) {
                randomAns(data, recordList);
                return;
            }
        }
        QuestionRecord record = new QuestionRecord(data.Type, answerObject);
        recordList.Add(record);
    }

    protected virtual void genOtherAns() {
        allAnsDataList.Clear();

        int i = 0;
        // Picks numOfAns - 1 distinct entries from the same pool, skipping the answer's index, so
        // the pool needs at least numOfAns entries for the loop to end.
        while (i < numOfAns - 1) {
            int ran = Random.Range(0, data.AnsPool.Count);
            if (ansIndex == ran || allAnsDataList.Contains(data.AnsPool[ran])) continue;

            allAnsDataList.Add(data.AnsPool[ran]);
            i++;
        }

        // The answer is added last here, unlike Question8Object, which adds it first.
        allAnsDataList.Add(answerObject);
    }

    public virtual string Question {
        get {
            // Only the variable is lowercased. For example, "Where does the $V go?" with variable
            // "Bus" becomes "Where does the bus go?".
            return data.Question.Replace("$V", getVariable().ToLower());
        }
    }

    protected virtual void ansClicked(ClickButton sender) {
        if (isWaittingAns && sender.GetComponent<AnsButton>() != null) {
            isWaittingAns = false;
            isTimerStop = true;

            AnsButton _button = sender.GetComponent<AnsButton>();

            // The base compares the button's data with the answer object itself.
            StartCoroutine(delayClickResult(checkCorrect(_button.AnsData, answerObject), sender.gameObject));
        }
    }

    /// <summary>
    /// What each argument must hold depends on the type, and the casts throw on data of the wrong
    /// shape. Any type not listed returns false.
    /// </summary>
    protected virtual bool checkCorrect(object ansButtonData, object ans) {
        bool correct = false;

        switch (data.Type) {
            case QuestionType.KeyImage: //Say with pointing (Picture only)
            case QuestionType.Color: //Pick Color (Picture with Word)
            case QuestionType.ColorToKey: //Point [Color]
                // Uses == on object, so this is reference equality.
                correct = ansButtonData == ans;
                break;
            case QuestionType.AskWhere: //Say Where with pointing (Word only)
            case QuestionType.Eat: //What can eat (Word only)
            case QuestionType.BodyPart: //Body Organ (Word only)
            case QuestionType.TravelWhere:
                correct = ((string)ansButtonData).Equals((string)ans);
                break;
            case QuestionType.AskLocationContent: //Thing locate in Where (Picture with Word)
                // The clicked button holds a list of locations, and it is correct when that list
                // contains the answer.
                correct = ((List<ImageLocationData>)ansButtonData).Contains(ans as ImageLocationData);
                break;
            case QuestionType.RandomImageQty:
                // Both values are unboxed from object, so each must be a boxed int.
                correct = ((int)ansButtonData) == ((int)ans);
                break;
            case QuestionType.ImagetoImage:
                correct = ((string)ansButtonData).Equals((string)ans);
                break;
            case QuestionType.Size:
                correct = ((string)ansButtonData).Equals((string)ans);
                break;
            case QuestionType.Alive:
                correct = ((string)ansButtonData).Equals((string)ans);
                break;
        }

        return correct;
    }

    protected IEnumerator delayClickResult(bool isCorrect, GameObject sender) {
        // The ratio is read after the delay, but the timer was already stopped, so the delay
        // doesn't lower it.
        yield return new WaitForSeconds(0.2f);
        if (OnAnswered != null) {
            OnAnswered(isCorrect, sender, 1 - (currentTimer / defaultTime));
        }
    }

    protected Sprite getSpriteByPaths(string path, string fileName) {
        string locatePath = path + fileName;
        Sprite spr = Resources.Load<Sprite>(locatePath);
        return spr;
    }
}

public class QuestionTypeData {
    protected string question;
    protected List<KeyNounData> ansPool = new List<KeyNounData>();
    protected string imageName;
    protected QuestionType questionType;

    /// <summary>
    /// Each ansList item is a category ID. Every noun in KeyNounnMapping with that ID joins the
    /// pool, so one ID can add several entries, while an ID with no match is logged and skipped.
    /// </summary>
    public QuestionTypeData(int type, string question, List<string> ansList) {
        questionType = (QuestionType)type;
        this.question = question;
        for (int i = 0; i < ansList.Count; i++) {
            var keyNonu = ansList[i];
            var keyNonuList = DataMapping.KeyNounnMapping.Where(knd => string.Equals(knd.CatagoryID, keyNonu));

            // Count() and ToList() each run the Where query over the whole mapping.
            if (keyNonuList.Count() > 0) {
                foreach (KeyNounData d in keyNonuList.ToList()) {
                    ansPool.Add(d);
                }
            }
            else {
                GameConfig.Log(question + "\nAns [" + keyNonu + "] Not Found!!!");
            }
        }
    }

    public string Question {
        get {
            return question;
        }
    }

    public List<KeyNounData> AnsPool {
        get {
            return ansPool;
        }
    }

    /// <summary>
    /// The constructor doesn't set imageName.
    /// </summary>
    public string ImageName {
        get {
            return imageName;
        }
    }

    public QuestionType Type {
        get {
            return questionType;
        }
    }
}

/// <summary>
/// Pairs a question type with its answer; repeat checks compare Ans by reference.
/// </summary>
public class QuestionRecord {
    private QuestionType type;
    private KeyNounData ansObject;

    public QuestionRecord(QuestionType type, KeyNounData ansObject) {
        this.type = type;
        this.ansObject = ansObject;
    }

    public QuestionType Type {
        get {
            return type;
        }
    }

    public KeyNounData Ans {
        get {
            return ansObject;
        }
    }
}

public class TransportKeyNounData : KeyNounData {
    protected string travelWhere;

    public TransportKeyNounData(string catagoryID, string a_an_the, string name, string plural, string imageFile, string colorString, string typeSize, string travelWhere) : base(catagoryID, a_an_the, name, plural, imageFile, colorString, typeSize) {
        this.travelWhere = travelWhere;
    }

    public string TravelWhere {
        get { return travelWhere; }
    }

    /// <summary>
    /// True when TravelWhere is neither null nor empty.
    /// </summary>
    public bool HaveTravelWhere {
        get { return !string.IsNullOrEmpty(TravelWhere); }
    }
}

public class TripKeyNounData : KeyNounData {
    protected string isAlive;

    /// <summary>
    /// typeSize and isAlive default to "", so HaveAlive is false unless a value is given.
    /// </summary>
    public TripKeyNounData(string catagoryID, string a_an_the, string name, string plural, string imageFile, string colorString, string typeSize = "", string isAlive = "") : base(catagoryID, a_an_the, name, plural, imageFile, colorString, typeSize) {
        this.isAlive = isAlive;
    }

    public string IsAlive {
        get { return isAlive; }
    }

    public bool HaveAlive {
        get { return !string.IsNullOrEmpty(isAlive); }
    }
}
