/*
 * Builds a "where is it" question: it picks a key noun that has location images and one of its
 * locations as the correct answer, then offers that location among several other location images.
 * randomAns chooses the noun and location and records it, genOtherAns fills allAnsDataList with
 * the distractors followed by the correct location, and setupUI shuffles that list into
 * PictureFrame buttons and shows the noun's picture. ansClicked compares location names, so
 * setupUI needs randomAns and genOtherAns to have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Question3Object : QuestionObject
{
    [SerializeField]
    private UIScrollView scrollView;
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private UI2DSprite questionImage;
    private string questionImageName;
    private ImageLocationData ansLocationData;

    [SerializeField]
    private int numberOfAns = 4;

    #region Unity function
    private void Start()
    {
    }
    private void Update()
    {
    }
    #endregion

    /// <summary>
    /// Picks the answer noun and the location to ask about, and re-rolls whenever the records
    /// already hold this question type with the same noun.
    /// </summary>
    protected override void randomAns(QuestionTypeData data, List<QuestionRecord> recordList)
    {
        // Try up to 20 random picks for an answer that has a location image. After 20 misses the
        // answer is drawn from the nouns that have one.
        int i = 0;
        do
        {
            i++;
            int index = UnityEngine.Random.Range(0, data.AnsPool.Count);
            answerObject = data.AnsPool[index];
        } while (!answerObject.HaveLocationImage && i < 20);
        if (!answerObject.HaveLocationImage)
        {
            List<KeyNounData> located = data.AnsPool.FindAll(k => k.HaveLocationImage);
            answerObject = located[UnityEngine.Random.Range(0, located.Count)];
        }

        for (int j = 0; j < recordList.Count; j++)
        {
            // A repeat of type and noun re-enters randomAns and returns, so saveRecord and the
            // location pick below only run for a pair not already in the records.
            if (recordList[j].Type == data.Type && answerObject == recordList[j].Ans)
            {
                GameConfig.Log("Same Question & Ans, Re-Random Ans");
                randomAns(data, recordList);
                return;
            }
        }

        saveRecord(recordList);


        // The location is drawn after the record is saved, so records track the noun, not which of
        // its locations was used.
        ansLocationData = randomLocation(answerObject);
    }
    /// <summary>
    /// Returns one entry of the noun's LocationList; the integer Random.Range excludes its upper
    /// bound, so the index stays within 0 to Count-1.
    /// </summary>
    public ImageLocationData randomLocation(KeyNounData catagoryData)
    {
        int locateIndex = UnityEngine.Random.Range(0, catagoryData.LocationList.Count);

        return catagoryData.LocationList[locateIndex];
    }
    /// <summary>
    /// Builds numOfAns-1 distractor locations plus the correct one, which always ends up last until
    /// setupUI shuffles.
    /// </summary>
    protected override void genOtherAns()
    {
        allAnsDataList.Clear();

        List<ImageLocationData> dataList = DataMapping.ImageLocationMapping;

        for (int i = 0; i < numOfAns - 1; i++)
        {
            int otherAnsIndex = UnityEngine.Random.Range(0, dataList.Count);
            IEnumerable<object> check_more = allAnsDataList.Where(k => ((ImageLocationData)k).Name == dataList[otherAnsIndex].Name);
            // A draw is rejected, and the slot retried through i--, if its name matches the
            // correct location or any distractor already taken. Names stay unique, so only the
            // correct location can pass the name check in ansClicked.
            if (allAnsDataList.Contains(dataList[otherAnsIndex]) || dataList[otherAnsIndex].Name == ansLocationData.Name || check_more.Count() > 0)
            {
                i--;
                continue;
            }
            else
            {
                allAnsDataList.Add(dataList[otherAnsIndex]);
            }
        }

        allAnsDataList.Add(ansLocationData);
    }
    protected override IEnumerator setupUI()
    {
        List<ImageLocationData> randomedList = new List<ImageLocationData>();

        // Shuffles by drawing random indices and skipping ones already taken until every entry is
        // placed, which works because genOtherAns leaves no duplicates.
        do
        {
            int index = UnityEngine.Random.Range(0, allAnsDataList.Count);
            ImageLocationData data = allAnsDataList[index] as ImageLocationData;

            if (randomedList.Contains(data))
            {
                continue;
            }

            randomedList.Add(data);

        } while (randomedList.Count < allAnsDataList.Count);

        imageAnsList = new List<AnsButton>();
        int i = 0;
        foreach (ImageLocationData ans in randomedList)
        {
            GameObject g = GameObject.Instantiate(imgButtonPrefab);

            PictureFrame b = g.GetComponent<PictureFrame>();

            if (b != null)
            {
                b.transform.parent = grid.transform;
                b.transform.localPosition = new Vector3(i, 0, 0);
                b.transform.localScale = Vector3.one;
                b.OnClicked = ansClicked;

                imageAnsList.Add(b);
                b.setData(ans,AnswerButtonType.Location);

                // Four cells fill the visible width, e.g. an 800-wide view gives 200 per cell.
                grid.cellWidth = scrollView.panel.GetViewSize().x / 4;
            }
            else
            {
                GameObject.Destroy(g);
            }

            i++;

        }

        grid.repositionNow = true;

        // Waits one frame so the grid has repositioned before its size is measured and the scroll
        // view reset.
        yield return new WaitForEndOfFrame();

        Vector2 size = scrollView.panel.GetViewSize();
        float _scrollHeight = size.y;

        float cellHeight = imageAnsList[0].GetComponent<UIWidget>().height;

        if (_scrollHeight < cellHeight)
        {
            // Shrinks the grid when a button is taller than the view, e.g. a 300-high view and
            // 400-high cell give a scale of 0.75.
            grid.transform.localScale = Vector3.one * _scrollHeight / cellHeight;
        }

        scrollView.ResetPosition();

        yield return new WaitForEndOfFrame();

        //setup question image
        if (questionImage != null)
        {
            Sprite sprite = getSpriteByPaths(GameManager.PATH_KEY_NOUN , answerObject.ImageFile);
            questionImage.sprite2D = sprite;
        }
    }
    protected override string getVariable()
    {
        string s = string.Empty;

        s = answerObject.A_An_The + " " + answerObject.Name;

        return s;
    }

    /// <summary>
    /// Accepts only the first click on a PictureFrame while an answer is awaited, then stops the
    /// timer and shows the result after a delay.
    /// </summary>
    protected override void ansClicked(ClickButton sender)
    {
        if (this.isWaittingAns == false)
        {
            return;
        }
        if (sender.GetComponent<PictureFrame>() == null)
        {
            return;
        }

        this.isWaittingAns = false;
        this.isTimerStop = true;
        PictureFrame _btn = sender.GetComponent<PictureFrame>();

        StartCoroutine(this.delayClickResult(this.checkCorrect((_btn.AnsData as ImageLocationData).Name , ansLocationData.Name), sender.gameObject));
    }
}
