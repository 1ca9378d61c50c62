/// <summary>
/// Declares serializable enumerations for the states, modes, screens and layout options that the
/// program switches on, such as the Mode and ViewType values that SearchScript reads.
/// BloodFlowState takes implicit values 0 to 4, and the other enumerations give their values
/// explicitly.
/// </summary>
[System.Serializable]
public enum BloodFlowState
{
	Blue,
	DelayAfterBlue,
	RedStart,
	RedMain,
	DelayAfterRed
}
[System.Serializable]
public enum Scene
{
     Explore = 0,
     HeartFacts = 1
}

[System.Serializable]
public enum QuizType
{
	Locate = 0, 
	MCQEasy = 1,
	MCQMedium = 2,
	MCQDifficult = 3
}

[System.Serializable]
public enum Mode
{
	Explore = 0,
	Quiz = 1,
	MCQ = 2
}
[System.Serializable]
public enum ViewType
{
    Exterior = 0,
    Interior = 1
}
[System.Serializable]
public enum QuizState
{
	Question = 0, 
	Confirmation = 1,
	Answer = 2
}
[System.Serializable]
public enum MCQState
{
	/// <summary>
	/// Uses the same three values in the same order as QuizState, so the two convert to each other
	/// by number.
	/// </summary>
	Question = 0, 
	Confirmation = 1,
	Answer = 2
}
[System.Serializable]
public enum MenuState
{
     Down = 0,
	 Up = 1,
	 Left = 2,
	 Right = 3,
     /// <summary>
     /// Each moving state is its resting state plus 4, so MovingDown = Down + 4 and MovingRight =
     /// Right + 4.
     /// </summary>
     MovingDown = 4,
     MovingUp = 5,
 	 MovingLeft = 6,
 	 MovingRight = 7
}
[System.Serializable]
public enum MenuScreen
{
	 Information = 0,
     Feedback = 1,
     Disclaimer = 2
}
[System.Serializable]
public enum ButtonState
{
	 Up = 0,
     Down = 1
}
[System.Serializable]
public enum ColumnType
{
	Left = 0,
	Right = 1,
	Full = 2
}
[System.Serializable]
public enum ContentType
{
	Text = 0,
	Image = 1,
	Figure = 2,
	Title1 = 3,
	Title2 = 4
}
[System.Serializable]
public enum ButtonPosition
{
     Top=0,
     Middle=1,
     Bottom=2
}
