/*
 * Enums shared by the quiz code; QuestionType numbers are explicit and do not follow declaration
 * order, since AskWhere is 3 but listed after RandomImageQty at 4.
 */
using UnityEngine;

public enum QuestionType{
	KeyImage = 1,

	Color = 2,

	RandomImageQty = 4,

	AskWhere =3,

	Eat = 5,

	AskLocationContent = 6,

	BodyPart = 7,

	ImagetoImage = 8,

	Size = 9,

	Alive = 10,

	ColorToKey = 11,

	TravelWhere =12

}

        public enum AnswerType
        {
            Image,Text
        }

        public enum AnswerButtonType
        {
            KeyImage,Location,Color,Qty
        }

        public enum TargetContent
        {
            Animal,Home,People,Transports,Trips
        }

        public enum PageType
        {
            /// <summary>
            /// None is 0, the value an unassigned PageType field holds.
            /// </summary>
            None,
            MainPage,
            QuestionPage,
            ResultPage,
            LeaderBoardPage,
            SettingPage
        }
