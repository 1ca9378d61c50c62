/*
 * Runs a multiple choice quiz drawn with immediate-mode GUI. StartQuiz picks the question file for
 * the difficulty and has ReadQuestions parse it into Question objects. RestartQuiz then fills a
 * pool of question indices, and SelectRandomQuestion draws and removes one index per question.
 * OnGUI redraws every frame from quizState, which cycles Question, Confirmation, Answer and back.
 * EndQuiz either closes the quiz straight away or shows a score dialog and freezes the controls.
 */
using UnityEngine;
using System;

/*
	This script manages the multiple choice quiz.

	A text file containing the questions is read in, then one at a time
	they are displayed for the user to answer. When a question is selected,
	the question is removed from the pool of available questions so that it's
	not displayed again. When all the questions have been answered, the quiz
	ends.

	Various GUIStyles are defined so that the menu can be customised more
	easily.
*/

[System.Serializable]
public class Question
{
	public string question;
	public string[] answers;
	/// <summary>
	/// Zero-based index into answers, because ReadQuestions subtracts 1 from the number in the
	/// file.
	/// </summary>
	public int correctAnswer;
}

[System.Serializable]
public class MCQScript : MonoBehaviour
{
	QuizType difficulty;
	public TextAsset easyQuestionsTextFile;
	public TextAsset mediumQuestionsTextFile;
	public TextAsset hardQuestionsTextFile;
	public GUIStyle endQuizButtonStyle;
	public Texture toolbarLeft;
	public GUIStyle toolbarStyle;
	public Texture toolbarRight;
	public Texture toolbarBottomLeft;
	public GUIStyle toolbarBottomStyle;
	public Texture toolbarBottomRight;
	public GUIStyle background;
	public GUIStyle transparentBackground;
	public GUIStyle headerStyle;
	string title;

	// Quiz state data
	MCQState quizState;
	/// <summary>
	/// Both are floats so that score/questionCount in EndQuiz is a real division; 3 correct out of
	/// 4 gives 75.00 rather than 0.
	/// </summary>
	float score = 0;
	float questionCount = 0;
	Question[] questions;
	Question currentQuestion;
	
	// Question screen
	public GUIStyle questionBackgroundTop; // The styles are split so that the calculations
	public GUIStyle questionBackgroundMiddle; // involved in creating the background are a
	public GUIStyle questionBackgroundBottom; // bit easier.
	public GUIStyle questionStyle;
	float questionHeight;
	/// <summary>
	/// Holds the indices into questions that have not been shown yet. RestartQuiz fills it with 0
	/// to n-1, and each SelectRandomQuestion removes one, so it is empty after n questions.
	/// </summary>
	UnityScript.Lang.Array availableQuestionNumbers = new UnityScript.Lang.Array();
	/// <summary>
	/// Top of the answer list, derived from the wrapped question height in SelectRandomQuestion.
	/// </summary>
	float answerGroupPosition;

	ButtonPosition buttonPosition;
	public GUIStyle topListButtonStyle;
	public GUIStyle middleListButtonStyle;
	public GUIStyle bottomListButtonStyle;
	public GUIStyle answerButtonStyle;
	/// <summary>
	/// Indexed by (int)ButtonPosition, so each array needs an entry for every Top, Middle and
	/// Bottom value used.
	/// </summary>
	public Texture[] whiteButtonImages, blueButtonImages;

	public GUIStyle toolbarTextStyle;
	public GUIStyle yesButtonStyle;
	public GUIStyle noButtonStyle;
	int selectedAnswerIndex;

	// Answer screen
	bool correct;
	public Texture correctImage;
	public Texture incorrectImage;
	public GUIStyle nextQuestionButtonStyle;
	public GUIStyle restartQuizButtonStyle;
	public GUIStyle resultsButtonStyle;
	public Texture checkmark;

	/// <summary>
	/// Set false by EndQuiz while the score dialog is up, leaving the quiz visible but inert.
	/// </summary>
	bool guiEnabled;

	void Awake()
	{
		guiEnabled = true;
	}

	public void StartQuiz(QuizType newDifficulty)
	{
		difficulty = newDifficulty;
		
		if(difficulty == QuizType.MCQEasy)
			ReadQuestions(easyQuestionsTextFile.text);
		else if(difficulty == QuizType.MCQMedium)
			ReadQuestions(mediumQuestionsTextFile.text);
		else if(difficulty == QuizType.MCQDifficult)
			ReadQuestions(hardQuestionsTextFile.text);

		if (difficulty == QuizType.MCQEasy)
			title = "MCQ (Easy)";
		else if (difficulty == QuizType.MCQMedium)
			title = "MCQ (Medium)";
		else if (difficulty == QuizType.MCQDifficult)
			title = "MCQ (Advanced)";
		
		// This must come after ReadQuestions, because RestartQuiz builds the index pool from
		// questions.Length.
		RestartQuiz();
		
		enabled = true;
		guiEnabled = true;
	}

	void OnGUI()
	{
		GUI.skin.label.padding.top = 0;
		GUI.skin.label.padding.bottom = 0;

		GUI.depth = 0; // Depth required to overcome the menus!

		// Create a dark overlay so that users can't interact with the buttons behind.
		GUI.Label(new Rect(0, 0, 1024, 768), string.Empty, transparentBackground);
		
		GUI.BeginGroup(new Rect(242, 74, 540, 620));

		// Draw the background
		GUI.Label(new Rect(0, 44, 540, 532), string.Empty, background);

		GUI.Label (new Rect (0f, 0f, 8, 64), this.toolbarLeft); // Draw left side of toolbar
		GUI.Label (new Rect (8f, 0f, 524, 64), title, this.toolbarStyle); // Draw middle
		GUI.Label (new Rect (532, 0, 8, 64), toolbarRight); // Draw right

		GUI.Label(new Rect (0f, 576, 8, 64), this.toolbarBottomLeft);
		GUI.Label (new Rect (8f, 576, 524, 64), string.Empty, this.toolbarBottomStyle);
		GUI.Label (new Rect (532, 576, 8, 64), toolbarBottomRight);

		// Applied after the frame and toolbars are drawn, so only the buttons below are disabled.
		GUI.enabled = guiEnabled;

		if(GUI.Button(new Rect(-20, 5, 128, 32), string.Empty, endQuizButtonStyle))
			EndQuiz();

		// In Answer state the Yes click has already incremented questionCount, so the current
		// number is questionCount itself. In any other state it is questionCount + 1, for example
		// "Question 1" before anything is answered.
		GUI.Label(new Rect(40, 60, 200, 20), "Question " + (quizState == MCQState.Answer ? questionCount : (questionCount + 1)) + ":", headerStyle);

		// The background is built from three strips; only the middle strip stretches to
		// questionHeight.
		GUI.Label(new Rect(30, 85, 480, 16), string.Empty, questionBackgroundTop);
		GUI.Label(new Rect(30, 85 + 16, 480, questionHeight), string.Empty, questionBackgroundMiddle);
		GUI.Label(new Rect(30, 85 + 15 + questionHeight, 480, 16), string.Empty, questionBackgroundBottom);
		GUI.Label(new Rect(50, 85 + 17, 440, questionHeight), currentQuestion.question, questionStyle);

		GUI.BeginGroup(new Rect(30, answerGroupPosition, 480, 500));

		GUI.Label(new Rect(10, 0, 200, 20), "Select an answer:", headerStyle);

		if(quizState == MCQState.Question)
			for(int i = 0; i < currentQuestion.answers.Length; i++)
			{
			
				GUIStyle style = null;

				// The first answer gets the top style, the last the bottom style, and all others
				// the middle style. A single answer gets only the top style.
				if(i == 0)
				{
					style = topListButtonStyle;
				}
				else if(i == currentQuestion.answers.Length-1)
				{
					style = bottomListButtonStyle;
				}
				else
				{
					style = middleListButtonStyle;
				}
								
				if(GUI.Button(new Rect(0, 30 + (i*45), 480, 45), currentQuestion.answers[i], style))
				{
					quizState = MCQState.Confirmation;
					selectedAnswerIndex = i;
				}
			}
		else if(quizState == MCQState.Confirmation)
			for(int i = 0; i < currentQuestion.answers.Length; i++)
			{
				if(i == 0)
					buttonPosition = ButtonPosition.Top;
				else if(i == currentQuestion.answers.Length-1)
					buttonPosition = ButtonPosition.Bottom;
				else
					buttonPosition = ButtonPosition.Middle;
				
				// One shared answerButtonStyle is changed before each button, which makes the
				// selected row blue and the others white. Clicking another row here only moves the
				// selection.
				if(i == selectedAnswerIndex)
				{
					answerButtonStyle.normal.background = (Texture2D)blueButtonImages[(int)buttonPosition];
					answerButtonStyle.normal.textColor = Color.white;
				}
				else
				{
					answerButtonStyle.normal.background = (Texture2D)whiteButtonImages[(int)buttonPosition];
					answerButtonStyle.normal.textColor = Color.black;
				}
				
				if(GUI.Button(new Rect(0, 30 + (i*45), 480, 45), currentQuestion.answers[i], answerButtonStyle))
					selectedAnswerIndex = i;
			}
		else if(quizState == MCQState.Answer)
			for(int i = 0; i < currentQuestion.answers.Length; i++)
			{
				if(i == 0)
					buttonPosition = ButtonPosition.Top;
				else if(i == currentQuestion.answers.Length-1)
					buttonPosition = ButtonPosition.Bottom;
				else
					buttonPosition = ButtonPosition.Middle;
				
				if(i == selectedAnswerIndex)
				{
					answerButtonStyle.normal.background = (Texture2D)blueButtonImages[(int)buttonPosition];
					answerButtonStyle.normal.textColor = Color.white;
				}
				else
				{
					answerButtonStyle.normal.background = (Texture2D)whiteButtonImages[(int)buttonPosition];
					answerButtonStyle.normal.textColor = Color.black;
				}
				
				// Labels replace buttons in Answer state, so the choice can no longer change. The
				// checkmark marks correctAnswer whether or not it was picked.
				GUI.Label(new Rect(0, 30 + (i*45), 480, 45), currentQuestion.answers[i], answerButtonStyle);
				if(i == currentQuestion.correctAnswer)
					GUI.Label(new Rect(440, 37 + (i*45), 32, 32), checkmark);
			}	

		GUI.EndGroup();

		GUI.BeginGroup(new Rect(0, 576, 540, 44));

		if(quizState == MCQState.Confirmation)
		{
			GUI.Label(new Rect(140, 14, 110, 80), "Are you sure?", toolbarTextStyle);

			// Yes leaves Confirmation in the same click, so score and questionCount change only
			// once per question.
			if(GUI.Button(new Rect(260, 5, 64, 32), string.Empty, yesButtonStyle))
			{
				quizState = MCQState.Answer;
				correct = (selectedAnswerIndex == currentQuestion.correctAnswer);
				if(correct) score++;
				questionCount++;
			}
			if(GUI.Button(new Rect(330, 5, 64, 32), string.Empty, noButtonStyle))
				quizState = MCQState.Question;
		}
		else if(quizState == MCQState.Answer)
		{
			GUI.Label(new Rect(250, 2, 40, 40), !correct ? incorrectImage : correctImage);

			// When the pool is empty, Next ends the quiz instead, and EndQuiz then prefixes the
			// "no more questions" line.
			if(GUI.Button(new Rect(320, 8, 98, 28), string.Empty, nextQuestionButtonStyle))
			{
				quizState = MCQState.Question;
				if(availableQuestionNumbers.length > 0)
					SelectRandomQuestion();
				else
					EndQuiz();
			}
			GUI.Label(new Rect(160, 15, 80, 20), !correct ? "Incorrect" : "Correct", toolbarTextStyle);

		}

		GUI.EndGroup();

		GUI.EndGroup();
	}
	
	public void RestartQuiz()
	{
		availableQuestionNumbers.Clear();
		for(int i = 0; i < questions.Length; i++)
			availableQuestionNumbers.Add(i);

		score = 0;
		questionCount = 0;
		quizState = MCQState.Question;

		SelectRandomQuestion();
	}
	
	public void SelectRandomQuestion()
	{
		// The integer Random.Range excludes its upper bound, so randomIndex is always a valid
		// position. Removing that position means no question repeats until RestartQuiz.
		int randomIndex = UnityEngine.Random.Range(0, availableQuestionNumbers.length);
		int questionIndex = (int)availableQuestionNumbers[randomIndex];
		currentQuestion = questions[questionIndex];
		availableQuestionNumbers.RemoveAt(randomIndex);

		// Wrapped at 440, the width of the question label in OnGUI.
		questionHeight = questionStyle.CalcHeight(new GUIContent(currentQuestion.question), 440);
		// A question 40 pixels high puts the answer group at 150 + 40 = 190.
		answerGroupPosition = (85 + 65) + questionHeight;
	}
	
	public void ReadQuestions(string str)
	{
		// Questions are separated by '*' and their lines by '\r', and blank lines are dropped. The
		// first line is the question and the last is the 1-based correct number; the lines between
		// are answers. For example, "Q\rA\rB\rC\r2" gives answers A, B, C and correctAnswer 1.
		string[] newQuestionsList = str.Split('*');
		questions = new Question[newQuestionsList.Length];

		for(int i = 0; i < newQuestionsList.Length; i++)
		{
			string[] questionItems = newQuestionsList[i].Split('\r');
			UnityScript.Lang.Array questionParts = new UnityScript.Lang.Array();

			foreach(string item in questionItems)
			{
				string s = item.Trim();
				if(s != String.Empty)
					questionParts.Add(s);
			}

			questions[i] = new Question();
			questions[i].question = (string)questionParts[0];
			questions[i].answers = new string[questionParts.length - 2];
			for(int j = 0; j < questionParts.length-2; j++)
				questions[i].answers[j] = (string)questionParts[j+1];

			string value = (string)questionParts[questionParts.length-1];
			// Convert.ToInt32 throws a FormatException if the last line is not an integer.
			questions[i].correctAnswer = Convert.ToInt32(value) - 1;
		}
	}

	public void EndQuiz()
	{
		// With nothing answered there is no score to show, so the quiz disables itself and reports
		// back through ExploreScript.AlertClosed.
		if (questionCount == 0)
		{
			enabled = false;
			ExploreScript exploreScript = (ExploreScript)GetComponent("ExploreScript");
			exploreScript.AlertClosed();
		}
		else
		{
			// For example, 3 correct of 4 gives "Percentage: 75.00%"; "f2" fixes two decimals.
			string message = "Questions Answered: " + questionCount + "\nScore: " + score + "\n Percentage: " + ((score/questionCount) * 100).ToString("f2") + "%";
			if (availableQuestionNumbers.length == 0)
				message = "There are no more questions\n\n" + message;

			AlertScript.ShowDialog(message);

			// The quiz stays enabled and drawn behind the dialog, but its buttons stop responding.
			guiEnabled = false;
		}
	}
}
