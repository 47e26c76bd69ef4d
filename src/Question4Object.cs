/*
 * Builds a counting question: a random quantity of the answer noun's picture is mixed with
 * pictures of nouns from other categories, and the player picks the matching number from quantity
 * buttons. randomAns draws the quantity after the base picks the noun, genOtherAns adds distinct
 * wrong quantities, and setupUI shuffles them into buttons, scales the button table to fit, then
 * fills and shuffles the picture table. importData clears the previous question's pictures first,
 * so repeated questions do not pile up sprites.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Question4Object : QuestionObject
{
    [SerializeField]
    private UIScrollView scrollView;
    [SerializeField]
    private UITable table;
    private string questionImageName;
    [SerializeField]
    private int ansQty;

    [SerializeField]
    private UIWidget imagePoolContainer;
    [SerializeField]
    private UITable imageTable;

    [SerializeField]
    private int numberOfAns = 4;
    [Range(1, 10)]
    [SerializeField]
    private int randomQtyMin = 1;
    [Range(1, 10)]
    [SerializeField]
    private int randomQtyMax = 5;
    [SerializeField]
    private int totalImageLimit = 12;
    [SerializeField]
    private List<KeyNounData> imagePool = new List<KeyNounData>();

    #region Unity funciton
    private void Start()
    {

    }
    private void Update()
    {

    }
    #endregion

    /// <summary>
    /// Destroys the old picture widgets and empties imagePool before the base import runs.
    /// </summary>
    public override void importData(QuestionTypeData data , UpdateTimerDelegate OnTimerUpdated , QuestionTimeUpDelegate OnTimeUp , QuestionAnsweredDelegate OnAnswered, List<QuestionRecord> recordList)
    {
        foreach (Transform t in imageTable.GetChildList())
        {
            Destroy(t.gameObject);
        }
        imagePool.Clear();

        base.importData(data, OnTimerUpdated, OnTimeUp, OnAnswered, recordList);
    }
    protected override void randomAns(QuestionTypeData data , List<QuestionRecord> recordList)
    {
        base.randomAns(data , recordList);

        // The integer Random.Range excludes its upper bound, so the +1 makes randomQtyMax
        // reachable: defaults 1 and 5 give 1 to 5.
        ansQty = UnityEngine.Random.Range(randomQtyMin , randomQtyMax + 1);
    }
    protected override void genOtherAns()
    {
        allAnsDataList.Clear();

        allAnsDataList.Add(ansQty);

        // Every draw repeats until it finds a value not yet in the list. The range from
        // randomQtyMin to randomQtyMax must therefore hold at least numOfAns values; the defaults
        // give five values for the four needed.
        for (int i = 0; i < numOfAns - 1; i++)
        {
            int a = UnityEngine.Random.Range(randomQtyMin , randomQtyMax + 1);
            if (a == ansQty || allAnsDataList.Contains(a))
            {
                i--;
                continue;
            }
            else
            {
                allAnsDataList.Add(a);
            }
        }
    }
    protected override IEnumerator setupUI()
    {
        List<int> randomedList = new List<int>();

        // Rejection shuffle of the quantities; it ends because genOtherAns leaves them all
        // distinct.
        do
        {
            int index = UnityEngine.Random.Range(0, allAnsDataList.Count);
            int data = (int)allAnsDataList[index];

            if (randomedList.Contains(data))
            {
                continue;
            }

            randomedList.Add(data);

        } while (randomedList.Count < allAnsDataList.Count);

        imageAnsList = new List<AnsButton>();
        int i = 0;
        foreach (int ans in randomedList)
        {
            GameObject g = GameObject.Instantiate(imgButtonPrefab);

            AnsButton b = g.GetComponent<AnsButton>();
            if (b != null)
            {
                b.transform.parent = table.transform;
                b.transform.localPosition = new Vector3(i, 0, 0);
                b.transform.localScale = Vector3.one;
                b.OnClicked = ansClicked;

                imageAnsList.Add(b);
                b.setData(ans, AnswerButtonType.Qty);
            }
            else
            {
                GameObject.Destroy(g);
            }

            i++;

        }


        float scaleX = 1f;
        float scaleY = 1f;

        float _ansScrollWidth = scrollView.panel.GetViewSize().x;
        // The size needed for two buttons across plus padding on both sides. E.g. a 300-wide
        // button and 10 padding need 620, so a 500-wide view gives scaleX of about 0.81.
        float _totalAnsWidth = imageAnsList[0].GetComponent<UIWidget>().width * 2 + table.padding.x * 2;
        if (_totalAnsWidth > _ansScrollWidth)
        {
            scaleX = _ansScrollWidth / _totalAnsWidth;
        }

        float _ansScrollHeight = scrollView.panel.GetViewSize().y;
        float _totalAnsHeight = imageAnsList[0].GetComponent<UIWidget>().height * 2 + table.padding.y * 2;
        if (_totalAnsHeight > _ansScrollHeight)
        {
            scaleY = _ansScrollHeight / _totalAnsHeight;
        }

        // One uniform scale, the smaller of the two, keeps the buttons in proportion.
        scaleY = scaleX = Mathf.Min(scaleX, scaleY);

        table.transform.localScale = Vector3.one * scaleY;

        table.Reposition();

        yield return new WaitForEndOfFrame();
        scrollView.ResetPosition();

        yield return new WaitForEndOfFrame();

        imagePool.Clear();

        //add ans keynoun
        imagePool.Add(answerObject);

        float _height = imagePoolContainer.height;
        // Three rows by ceil(12/3)=4 columns by default, or 2 rows by 6 columns when the container
        // is under 400 high.
        int row = 3;
        int column = Mathf.CeilToInt(1f * totalImageLimit / row);

        if (_height < 400)
        {
            row = 2;
            column = Mathf.CeilToInt(1f * totalImageLimit / row);
        }

        // Space per cell after the gaps between rows, capped at 400. E.g. height 600, padding.y 5
        // and 3 rows give (600-20)/3, about 193.
        float _singleHeight = ((_height - imageTable.padding.y * 2 * (row - 1)) / row);
        if (_singleHeight > 400)
        {
            _singleHeight = 400;
        }

        float _width = imagePoolContainer.width;
        float _singleWidth = ((_width - imageTable.padding.x * 2 * (column - 1)) / column);
        if (_singleWidth > 400)
        {
            _singleWidth = 400;
        }

        imageTable.columns = column;

        // Cells are made square using the smaller side.
        _singleHeight = _singleWidth = Mathf.Min(_singleWidth, _singleHeight);

        List<UI2DSprite> imageList = new List<UI2DSprite>();

        Sprite sp = getSpriteByPaths(GameManager.PATH_KEY_NOUN , answerObject.ImageFile);

        if (sp != null)
        {
            // Adds ansQty copies of the answer picture. If its sprite is missing, no copies are
            // added.
            for (int r = 0; r < ansQty; r++)
            {
                UI2DSprite obj = this.create2DSprite(sp);
                imageList.Add(obj);
                
                obj.transform.localScale = Vector3.one;

                obj.height = (int)_singleHeight;
                obj.width = (int)_singleWidth;
            }
        }



        //add other img
        while (imageList.Count < totalImageLimit)
        {

            // Skips nouns in the answer's category so no distractor shares it. The same noun may
            // be drawn again and added to imagePool twice.
            KeyNounData imgData = data.AnsPool[UnityEngine.Random.Range(0 , data.AnsPool.Count)];
            if (imgData.CatagoryID == answerObject.CatagoryID)
            {
                continue;
            }

            imagePool.Add(imgData);

            // Without the +1 used for the answer, randomQtyMax is never drawn here. The clamp
            // keeps the total at the limit, e.g. 10 pictures and a draw of 4 with limit 12 gives
            // 2.
            int qty = UnityEngine.Random.Range(randomQtyMin, randomQtyMax);
            if (imageList.Count + qty > totalImageLimit)
            {
                qty = totalImageLimit - imageList.Count;
            }

            sp = getSpriteByPaths(GameManager.PATH_KEY_NOUN, imgData.ImageFile);

            if (sp != null)
            {
                for (int v = 0; v < qty; v++)
                {
                    UI2DSprite obj = this.create2DSprite(sp);
                    imageList.Add(obj);

                    obj.transform.localScale = Vector3.one;

                    obj.height = (int)_singleHeight;
                    obj.width = (int)_singleWidth;
                }
            }
            else
            {
                GameConfig.Log( "[Error] Image File Not Found (" + GameManager.PATH_KEY_NOUN + imgData.ImageFile + ")");
                continue;
            }
        }

        List<int> addedIndex = new List<int>();

        //add into container;
        int k = 0;
        // Moves the pictures under imageTable in random order by drawing indices not yet used, so
        // the answer copies end up scattered.
        while (k < imageList.Count)
        {
            int index = UnityEngine.Random.Range(0, imageList.Count);

            if (addedIndex.Contains(index))
            {
                continue;
            }

            addedIndex.Add(index);
            UI2DSprite obj = imageList[index];

            obj.transform.parent = imageTable.transform;
            k++;
        }

        yield return new WaitForEndOfFrame();
        imageTable.Reposition();
    }

    private UI2DSprite create2DSprite(Sprite sprite)
    {
        // Widgets start under imagePoolContainer and are reparented to imageTable once shuffled.
        UI2DSprite g = NGUITools.AddWidget<UI2DSprite>(imagePoolContainer.gameObject);
        g.sprite2D = sprite;

        return g;
    }

    protected override string getVariable()
    {
        string s = string.Empty;

        s = answerObject.Plural;

        return s;
    }

    /// <summary>
    /// Takes the first click on an AnsButton while an answer is awaited and checks its data against
    /// ansQty.
    /// </summary>
    protected override void ansClicked(ClickButton sender)
    {
        if (this.isWaittingAns == false)
        {
            return;
        }
        if (sender.GetComponent<AnsButton>() == null)
        {
            return;
        }

        this.isWaittingAns = false;
        this.isTimerStop = true;
        AnsButton _btn = sender.GetComponent<AnsButton>();

        StartCoroutine(this.delayClickResult(this.checkCorrect(_btn.AnsData , this.ansQty), sender.gameObject));
    }
}
