/*
 * Runs an image-choice question whose answer is a PeopleKeyNounData, preferably one that has a
 * tool. The base importData calls the three overrides in order: randomAns picks and records the
 * answer, genOtherAns adds wrong choices, and the setupUI coroutine builds the buttons. Wrong
 * choices come from the whole noun table and are kept only when their Tool differs from the
 * answer's. setupUI places the choices in a random order in a scrollable grid and scales the grid
 * to fit the view height. Clicks are judged by the field that matches the question type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Question8Object : QuestionObject {

    [SerializeField] UIScrollView scrollView;
    [SerializeField] UIGrid grid;
    [SerializeField] UI2DSprite questionImage;

    [SerializeField] protected string size;

    public override void importData(QuestionTypeData data, UpdateTimerDelegate OnTimerUpdated, QuestionTimeUpDelegate OnTimeUp, QuestionAnsweredDelegate OnAnswered, List<QuestionRecord> recordList) {

        // Size questions get a random "L" or "S" before the base class picks the answer and starts
        // the timer.
        if (data.Type == QuestionType.Size) {
            ramdomSizeType();
        }

        base.importData(data, OnTimerUpdated, OnTimeUp, OnAnswered, recordList);
    }

    protected override void randomAns(QuestionTypeData data, List<QuestionRecord> recordList) {
        // Up to ten draws look for an entry whose HaveTool is true; after ten draws the last one
        // is kept even if it has no tool. The explicit cast throws on any pool entry that is not
        // PeopleKeyNounData.
        int loop_times = 0;
        do {
            loop_times++;
            answerObject = (PeopleKeyNounData)data.AnsPool[Random.Range(0, data.AnsPool.Count)];
            Debug.Log(loop_times);
        } while (!((PeopleKeyNounData)answerObject).HaveTool && loop_times < 10);

        // A type and answer pair already in the records (compared by reference) causes a fresh
        // draw. That draw adds its own record, so the return here stops a second record from being
        // added.
        foreach (QuestionRecord qr in recordList) {
            if (qr.Type == data.Type && answerObject == qr.Ans) {
                Debug.Log("Same Question & Ans, Re-Random Ans");
                randomAns(data, recordList);
                return;
            }
        }
        QuestionRecord record = new QuestionRecord(data.Type, answerObject);
        recordList.Add(record);
    }

    protected override void genOtherAns() {
        allAnsDataList.Clear();
        // The answer goes in first; setupUI shuffles the order, so its position here doesn't
        // matter.
        allAnsDataList.Add(answerObject);

        // Wrong choices come from the whole noun table, not the question's pool; entries that are
        // not PeopleKeyNounData are skipped.
        List<KeyNounData> ansDataPool = DataMapping.KeyNounnMapping;
        int i = 0;
        // Rejected draws don't advance i, so the loop ends only when numOfAns - 1 qualifying
        // entries are found. For example, numOfAns 4 gives 3 wrong choices plus the answer.
        while (i < numOfAns - 1) {
            int ran = Random.Range(0, ansDataPool.Count);
            // A draw is rejected if it is already chosen, is not people data, or has the same Tool
            // as the answer. That last check keeps any wrong choice from showing the answer's
            // tool.
            if (allAnsDataList.Contains(ansDataPool[ran]) || !(ansDataPool[ran] is PeopleKeyNounData) || (ansDataPool[ran] as PeopleKeyNounData).Tool == (answerObject as PeopleKeyNounData).Tool)
                continue;

            allAnsDataList.Add(ansDataPool[ran]);
            i++;
        }
    }

    protected override IEnumerator setupUI() {
        List<KeyNounData> randomedList = new List<KeyNounData>();

        // Draws random indices until every entry has been collected once. In a do-while, continue
        // jumps to the condition, so a repeated draw is simply retried.
        do { //Random Ans Position
            PeopleKeyNounData ansData = allAnsDataList[Random.Range(0, allAnsDataList.Count)] as PeopleKeyNounData;
            if (randomedList.Contains(ansData))
                continue;
            randomedList.Add(ansData);

        } while (randomedList.Count < allAnsDataList.Count);

        imageAnsList = new List<AnsButton>();
        int i = 0;
        foreach (KeyNounData answer in randomedList) {
            // Each button is parented to the grid at unit scale. Its x position is later replaced
            // by the NGUI grid layout that repositionNow triggers.
            GameObject gameObj = Instantiate(imgButtonPrefab);
            AnsButton ansButton = gameObj.GetComponent<AnsButton>();
            if (ansButton != null) {
                ansButton.transform.parent = grid.transform;
                ansButton.transform.localPosition = new Vector3(i, 0, 0);
                ansButton.transform.localScale = Vector3.one;

                ansButton.OnClicked = ansClicked;
                imageAnsList.Add(ansButton);

                ansButton.setData(answer, AnswerButtonType.KeyImage);

                // A quarter of the visible width means four cells span the view. The same value is
                // written on every pass.
                grid.cellWidth = scrollView.panel.GetViewSize().x / 4;
            }
            else {
                // An instance with no AnsButton is removed, but i still advances.
                Destroy(gameObj);
            }
            i++;
        }

        grid.repositionNow = true;

        // Waits one frame so the grid layout and widget sizes are settled before they are
        // measured.
        yield return new WaitForEndOfFrame();

        Vector2 size = scrollView.panel.GetViewSize();
        float _scrollHeight = size.y;
        // The first button's height stands for every cell, so at least one button must have been
        // made. For example, a view 300 high and cells 400 high give a grid scale of 0.75.
        float cellHeight = imageAnsList[0].GetComponent<UIWidget>().height;
        if (_scrollHeight < cellHeight) {
            grid.transform.localScale = Vector3.one * _scrollHeight / cellHeight;
        }

        scrollView.ResetPosition();

        yield return new WaitForEndOfFrame();

        // The prompt image is the answer's Tool sprite, loaded from PATH_LOCATION plus the tool
        // name.
        if(questionImage != null) {
            Sprite spr = getSpriteByPaths(GameManager.PATH_LOCATION, (answerObject as PeopleKeyNounData).Tool);
            questionImage.sprite2D = spr;
        }
    }

    protected void ramdomSizeType() {
        // Random.value lies in [0, 1], so each size comes up about half the time.
        float ram = Random.value;
        if (ram < 0.5f) {
            size = "L";
        }
        else {
            size = "S";
        }
    }

    protected override string getVariable() {
        string var = string.Empty;
        // Supplies the text that replaces "$V" in the question. Any type other than these two
        // yields an empty string.
        switch (data.Type) {
            case QuestionType.ImagetoImage: //Tool
                Debug.Log("Tool: " + (this.answerObject as PeopleKeyNounData).Tool);
                var = (this.answerObject as PeopleKeyNounData).Tool;
                break;
            case QuestionType.TravelWhere: //TravelWhere
                var = (this.answerObject as TransportKeyNounData).TravelWhere;
                break;
        }

        return var;
    }

    protected override void ansClicked(ClickButton sender) {
        // Only the first click counts. Clearing isWaittingAns blocks later clicks and time-up, and
        // stopping the timer freezes currentTimer for the remaining-time ratio.
        if (isWaittingAns && sender.GetComponent<AnsButton>() != null) {
            isWaittingAns = false;
            isTimerStop = true;

            AnsButton _button = sender.GetComponent<AnsButton>();
            // Each type compares one field of the clicked data with the same field of the answer:
            // Name, Size, IsAlive or TravelWhere. The base checkCorrect then string-compares them.
            // Any other type starts no coroutine, so that click reports no result.
            switch (data.Type) {
                case QuestionType.ImagetoImage:
                    StartCoroutine(delayClickResult(checkCorrect((_button.AnsData as PeopleKeyNounData).Name, answerObject.Name), sender.gameObject));
                    break;
                case QuestionType.Size:
                    StartCoroutine(delayClickResult(checkCorrect((_button.AnsData as KeyNounData).Size, answerObject.Size), sender.gameObject));
                    break;
                case QuestionType.Alive:
                    StartCoroutine(delayClickResult(checkCorrect((_button.AnsData as TripKeyNounData).IsAlive, (answerObject as TripKeyNounData).IsAlive), sender.gameObject));
                    break;
                case QuestionType.TravelWhere:
                    StartCoroutine(delayClickResult(checkCorrect((_button.AnsData as TransportKeyNounData).TravelWhere, (answerObject as TransportKeyNounData).TravelWhere), sender.gameObject));
                    break;
            }
        }
    }
}
