/*
 * Builds a color question. randomAns picks a colored noun not yet recorded for this question type.
 * genOtherAns adds distractors whose colors all differ from each other and from the answer, then
 * appends the answer. setupUI shuffles the options into color buttons on a table, scales the table
 * so two rows fit, and shows the answer's image at a fixed height. getVariable gives the answer's
 * article and name.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class Question2Object : QuestionObject {
	[SerializeField] private UIScrollView scrollView;
	[SerializeField] private UITable table;
	[SerializeField] private UI2DSprite ansImage;

	[SerializeField] private int numberOfAns = 4;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// When a record already pairs this type with the drawn answer, the whole draw restarts
	/// recursively; that only ends if some colored noun is still unrecorded.
	/// </summary>
	protected override void randomAns(QuestionTypeData data, List<QuestionRecord> recordList) {
		do {
			this.ansIndex = UnityEngine.Random.Range(0, data.AnsPool.Count);
			this.answerObject = data.AnsPool[this.ansIndex];
		} while (!this.answerObject.HaveColor);

		foreach(QuestionRecord record in recordList) {
			if( record.Type == data.Type &&
				this.answerObject == record.Ans  ) {
				GameConfig.Log("Same Question & Ans, Re-Random Ans");
				this.randomAns (data, recordList);
				return;
			}
		}

		saveRecord(recordList);
	}

	protected override void genOtherAns() {
		this.allAnsDataList.Clear ();
		List<string> sameList = new List<string>();
		string ansColor = this.answerObject.ColorString;

		// Stops one short of numOfAns because the answer is appended afterwards; sameList holds
		// colors already used, so enough distinct other colors must exist in the pool.
		while (this.allAnsDataList.Count < this.numOfAns - 1) {
			int randomIndex = UnityEngine.Random.Range (0, this.data.AnsPool.Count);
			KeyNounData thisKeyNoun = this.data.AnsPool [randomIndex];
			if( this.ansIndex != randomIndex &&
				!(thisKeyNoun.ColorString.Equals(ansColor) ) &&
				(thisKeyNoun.HaveColor) &&
				!(sameList.Contains(thisKeyNoun.ColorString))  ) {
				sameList.Add(thisKeyNoun.ColorString);
				this.allAnsDataList.Add(
					thisKeyNoun
				);
			}
		}

		// The answer goes last here, and setupUI's shuffle hides that position.
		this.allAnsDataList.Add (this.answerObject);
	}

	protected override IEnumerator setupUI() {//陣列排序
		List<KeyNounData> randomedList = new List<KeyNounData>();
		do {//陣列排序
			int randomIndex = UnityEngine.Random.Range (0, allAnsDataList.Count);
			KeyNounData thisAns = this.allAnsDataList [randomIndex] as KeyNounData;
			if (!randomedList.Contains (thisAns)) {
				randomedList.Add (thisAns);
			}
		} while(randomedList.Count < this.allAnsDataList.Count);

		this.imageAnsList = new List<AnsButton>();

		int add_mix = 0;
		foreach(KeyNounData thisAns in randomedList) {
			GameObject newAnsButton = Instantiate (imgButtonPrefab);
			AnsButton newAnsBtn = newAnsButton.GetComponent<AnsButton> ();
			if (newAnsBtn != null) {
				newAnsBtn.transform.parent = this.table.transform;
				newAnsBtn.transform.localPosition = new Vector3 (add_mix, 0f, 0f);
				newAnsBtn.transform.localScale = Vector3.one;
				newAnsBtn.OnClicked = new AnsButton.ClickedDelegate (this.ansClicked);
				imageAnsList.Add (newAnsBtn);

				newAnsBtn.setData (thisAns, AnswerButtonType.Color);
			} else {
				Destroy (newAnsButton);
			}
			add_mix ++;
		}

		this.table.Reposition ();
		yield return new WaitForEndOfFrame ();

		Vector2 size = this.scrollView.panel.GetViewSize ();
		float _scrollHeight = size.y;
		// Measures the first button, so at least one button must exist. If two rows plus 30 units
		// of padding exceed the view height, the table is scaled down. For example, cells 200 high
		// in a 350 view give (350 - 30) / 2 / 200 = 0.8.
		float cellHeight = this.imageAnsList [0].GetComponent<UIWidget> ().height * 1f;
		if (_scrollHeight < cellHeight * 2 + 2 * 15) {
			this.table.transform.localScale = Vector3.one * ((_scrollHeight - 2 * 15) / 2f) / cellHeight;
		}

		yield return new WaitForEndOfFrame ();
     	this.scrollView.ResetPosition ();
		yield return new WaitForEndOfFrame();

		if( this.ansImage != null) {
			Sprite sprite = this.getSpriteByPaths (GameManager.PATH_KEY_NOUN, this.answerObject.ImageFile);//取得Texture
			if(sprite != null) {
				this.ansImage.sprite2D = sprite;
				// The image starts at the sprite's native size and is then rescaled to 400 high,
				// keeping its aspect; a 200 x 300 sprite becomes about 266 x 400.
				this.ansImage.width = (int)(sprite.rect.width);
				this.ansImage.height = (int)(sprite.rect.height);
				float ansStandratHeigh = 400;
				float ratioHeigh = ansStandratHeigh / ansImage.height;
				this.ansImage.height = (int)ansStandratHeigh;
				this.ansImage.width = (int) (ansImage.width * ratioHeigh);
				float height = (this.scrollView.panel.GetViewSize().y - 50);
				// If the view height less 50 is under 400, the whole image is shrunk; a 350 view
				// gives 300 / 400 = 0.75.
				if(height < this.ansImage.height) {
					float ratio = height / this.ansImage.height;
					this.ansImage.transform.localScale = Vector3.one * ratio;
				}
			}
		}
	}

	protected override string getVariable() {
		string variable = string.Empty;

		variable = this.answerObject.A_An_The + " " + this.answerObject.Name;

		return variable;
	}
}
