/*
 * Builds an image-choice question in one of five modes: KeyImage, Eat, AskLocationContent,
 * BodyPart or ColorToKey. randomAns picks the correct noun from the data's answer pool, and
 * genOtherAns fills allAnsDataList with distractors that differ from it in the attribute being
 * asked. setupUI shuffles those entries into sized buttons on a grid. getVariable supplies the
 * asked-about text, and ansClicked judges the first click. answerObject and, for location
 * questions, locationAns are kept in fields between these calls, so randomAns must run before the
 * others.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;

public class Question1Object : QuestionObject {
	[SerializeField] private UIScrollView scrollView;
	[SerializeField] private UIGrid grid;

	/// <summary>
	/// Set only by AskLocationContent questions in randomAns; genOtherAns, getVariable and
	/// ansClicked read it for that type.
	/// </summary>
	private ImageLocationData locationAns;

	/// <summary>
	/// How many buttons must fit across the scroll view's width; setupUI divides the width by it.
	/// </summary>
	[SerializeField] private int numberOfImage = 4;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Each non-KeyImage branch redraws uniformly from the pool until the noun has the needed
	/// attribute, so the pool must hold at least one such noun for the loop to finish.
	/// </summary>
	protected override void randomAns(QuestionTypeData data, List<QuestionRecord> recordList) {
		if (data.Type == QuestionType.KeyImage) {
			// Returning here skips the saveRecord call at the end, which only the other types
			// reach.
			base.randomAns (data, recordList);
			return;
		} else if (data.Type == QuestionType.Eat) {
			do {
				int randomIndex = UnityEngine.Random.Range (0, data.AnsPool.Count);
				this.answerObject = data.AnsPool [randomIndex];
			} while(!(this.answerObject as AnimalKeyNounData).HaveEat);
		} else if (data.Type == QuestionType.AskLocationContent) {
			do {
				int randomIndex = UnityEngine.Random.Range (0, data.AnsPool.Count);
				this.answerObject = data.AnsPool [randomIndex];
			} while(!this.answerObject.HaveLocationImage);

			// One of the answer's locations is picked at random, and the question is about that
			// location alone.
			this.locationAns = this.answerObject.LocationList [UnityEngine.Random.Range(0, this.answerObject.LocationList.Count)];
		} else if(data.Type == QuestionType.BodyPart) {
			do {
				int randomIndex = UnityEngine.Random.Range (0, data.AnsPool.Count);
				this.answerObject = data.AnsPool [randomIndex];
			} while(!(this.answerObject as AnimalKeyNounData).HaveBodyPart);
		} else if(data.Type == QuestionType.ColorToKey) {
			do {
				int randomIndex = UnityEngine.Random.Range (0, data.AnsPool.Count);
				this.answerObject = data.AnsPool [randomIndex];
			} while(!this.answerObject.HaveColor);
		}

		saveRecord(recordList);
	}

	protected override void genOtherAns () {
		this.allAnsDataList.Clear ();
		this.allAnsDataList.Add (this.answerObject);

		// Draws keep coming until numOfAns entries exist, so the pool needs enough nouns that pass
		// the type's checks, or the loop cannot end.
		while (this.allAnsDataList.Count < this.numOfAns) {
			IEnumerable<object> sameList = null;

			int randomIndex = UnityEngine.Random.Range (0, this.data.AnsPool.Count);

			KeyNounData otherKeyNoun = this.data.AnsPool [randomIndex];
			switch (this.data.Type) {
			case QuestionType.KeyImage:
				// A draw is rejected if it is the answer's pool index or shares a category with
				// any listed entry, the answer included, so every option has a different category.
				sameList = this.allAnsDataList.Where( k => (k as KeyNounData).CatagoryID == otherKeyNoun.CatagoryID);
				if( !(this.ansIndex == randomIndex || sameList.Count() > 0) ) {
					this.allAnsDataList.Add(
						this.data.AnsPool[randomIndex]
					);
				}

				break;
			case QuestionType.AskLocationContent:
				// Nouns that also have the chosen location are rejected so that only the answer
				// contains it; category uniqueness is enforced as in KeyImage.
				if(otherKeyNoun.HaveLocationImage && !otherKeyNoun.LocationList.Contains(this.locationAns)) {
					sameList = this.allAnsDataList.Where( k => (k as KeyNounData).CatagoryID == otherKeyNoun.CatagoryID);
					if( !(sameList.Count() > 0) ) {
						this.allAnsDataList.Add(
							this.data.AnsPool[randomIndex]
						);
					}
				}
				break;
			case QuestionType.Eat:
				// A distractor with the answer's food would be a second correct answer.
				if((otherKeyNoun as AnimalKeyNounData).HaveEat) {
					// The comparison runs over every listed entry, the answer included, so each
					// food appears at most once among the options.
					sameList = this.allAnsDataList.Where( k => (k as AnimalKeyNounData).Eat == (otherKeyNoun as AnimalKeyNounData).Eat);
					if( !(sameList.Count() > 0) ) {
						this.allAnsDataList.Add(
							this.data.AnsPool[randomIndex]
						);
					}
				}
				break;
			case QuestionType.BodyPart:
				if((otherKeyNoun as AnimalKeyNounData).HaveBodyPart) {
					// As with food, each body part may appear once, so the answer's body part
					// stays unique.
					sameList = this.allAnsDataList.Where( k => (k as AnimalKeyNounData).BodyPart == (otherKeyNoun as AnimalKeyNounData).BodyPart);
					if( !(sameList.Count() > 0) ) {
						this.allAnsDataList.Add(
							this.data.AnsPool[randomIndex]
						);
					}
				}
				break;
			case QuestionType.ColorToKey:
				if(otherKeyNoun.HaveColor && !otherKeyNoun.ColorString.Equals(this.answerObject)) {
					// Matching colors against every listed entry, the answer included, keeps each
					// color unique and the answer's color on the answer alone.
					sameList = this.allAnsDataList.Where( k => (k as KeyNounData).ColorString == otherKeyNoun.ColorString);
					if( !(sameList.Count() > 0) ) {
						this.allAnsDataList.Add(
							this.data.AnsPool[randomIndex]
						);
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Shuffles by drawing random indexes and keeping only unseen entries until all are copied;
	/// this ends only because genOtherAns never lists the same noun twice.
	/// </summary>
	protected override IEnumerator setupUI() {//陣列排序
		//大小調整
		List<KeyNounData> randomedList = new List<KeyNounData>();
		do {//陣列排序
			int randomIndex = UnityEngine.Random.Range (0, allAnsDataList.Count);
			KeyNounData thisAns = this.allAnsDataList [randomIndex] as KeyNounData;
			if (!randomedList.Contains (thisAns)) {
				randomedList.Add (thisAns);
			}
		} while(randomedList.Count < this.allAnsDataList.Count);

		this.imageAnsList = new List<AnsButton>();
		Vector2 size = this.scrollView.panel.GetViewSize ();
		float _scrollHeight = size.y;
		float _scrollWidth = size.x;
		float _singleHeight = _scrollHeight;
		// Subtracts 60-unit gaps between the cells and splits the rest evenly; for example a
		// 1000-wide view with 4 images gives (1000 - 180) / 4 = 205, and the grid cell becomes
		// 265.
		float _singleWidth = (_scrollWidth - 60 * (numberOfImage - 1)) / numberOfImage;
		this.grid.cellWidth = _singleWidth + 60;//大小調整
		// Buttons are square, with their side the smaller of the cell width and the view height; a
		// 300-high view with 205 wide cells gives 205 x 205.
		_singleHeight = _singleWidth = Math.Min (_singleWidth, _singleHeight);

		int add_mix = 0;

		foreach(KeyNounData thisAns in randomedList) {
			GameObject newAnsButton = Instantiate (imgButtonPrefab);
			AnsButton newAnsBtn = newAnsButton.GetComponent<AnsButton> ();
			    if (newAnsBtn != null) {
				    newAnsBtn.transform.parent = grid.transform;
				    // add_mix only gives the buttons distinct start x values of 0, 1, 2 and so on;
				    // their spacing comes from the grid's cellWidth when it repositions.
				    newAnsBtn.transform.localPosition = new Vector3 (add_mix, 0f, 0f);
				    newAnsBtn.transform.localScale = Vector3.one;
				    newAnsBtn.OnClicked = new AnsButton.ClickedDelegate (this.ansClicked);
				    imageAnsList.Add (newAnsBtn);
				
				    // Every type handled here shows its options in the KeyImage button style;
				    // other types would get no data.
				    switch (data.Type) {
				    case QuestionType.AskLocationContent:
				    case QuestionType.BodyPart:
				    case QuestionType.ColorToKey:
				    case QuestionType.Eat:
				    case QuestionType.KeyImage:
					    newAnsBtn.setData (thisAns, AnswerButtonType.KeyImage);
					    break;
				    }
				    newAnsBtn.GetComponent<UIWidget>().height = (int) _singleHeight;
				    newAnsBtn.GetComponent<UIWidget>().width = (int) _singleWidth;
			    } else {
				    // A prefab copy without AnsButton is removed and not added to imageAnsList.
				    Destroy (newAnsButton);
			    }

			add_mix ++;
		}

		Vector3 pos = this.grid.transform.localPosition;
		pos.x = 0f;
		this.grid.transform.localPosition = pos;
		yield return new WaitForEndOfFrame();
		this.grid.Reposition ();
		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Returns empty for any type not listed.
	/// </summary>
	protected override string getVariable() {
		string variable = string.Empty;

		switch (this.data.Type) {
		case QuestionType.KeyImage:
			variable = this.answerObject.A_An_The + " " + this.answerObject.Name;
			break;
		case QuestionType.Eat:
			variable = (this.answerObject as AnimalKeyNounData).Eat;
			break;
		case QuestionType.AskLocationContent:
			variable = this.locationAns.Name;
			break;
		case QuestionType.BodyPart:
			variable = (this.answerObject as AnimalKeyNounData).BodyPart;
			break;
		case QuestionType.ColorToKey:
			variable = this.answerObject.ColorString;
			break;
		}

		return variable;
	}

	/// <summary>
	/// isWaittingAns lets only the first answer click count, and it stops the timer. KeyImage and
	/// ColorToKey compare noun objects, Eat and BodyPart compare strings, and AskLocationContent
	/// passes the clicked noun's location list with locationAns to checkCorrect.
	/// </summary>
	protected override void ansClicked(ClickButton sender) {
		if (this.isWaittingAns&&
			sender.GetComponent<AnsButton> () != null) {
			this.isWaittingAns = false;
			this.isTimerStop = true;

			AnsButton ansBtn = sender.GetComponent<AnsButton>();

			switch(this.data.Type) {
			case QuestionType.KeyImage:
				this.StartCoroutine (this.delayClickResult(this.checkCorrect(ansBtn.AnsData, this.answerObject), sender.gameObject));
				break;
			case QuestionType.Eat:
				this.StartCoroutine (this.delayClickResult(this.checkCorrect((ansBtn.AnsData as AnimalKeyNounData).Eat, (this.answerObject as AnimalKeyNounData).Eat), sender.gameObject));
				break;
			case QuestionType.AskLocationContent:
				this.StartCoroutine (this.delayClickResult(this.checkCorrect((ansBtn.AnsData as KeyNounData).LocationList, this.locationAns), sender.gameObject));
				break;
			case QuestionType.BodyPart:
				this.StartCoroutine (this.delayClickResult(this.checkCorrect((ansBtn.AnsData as AnimalKeyNounData).BodyPart, (this.answerObject as AnimalKeyNounData).BodyPart), sender.gameObject));
				break;
			case QuestionType.ColorToKey:
				this.StartCoroutine (this.delayClickResult(this.checkCorrect(ansBtn.AnsData, this.answerObject), sender.gameObject));
				break;
			}
		}
	}
}
