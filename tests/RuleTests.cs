/*
 * Calls the scripts' parsers, layout and branch methods directly, with small hand-written inputs
 * as well as the shipped text resources, then checks the stored results. Private reads non-public
 * instance fields by reflection so that parsed data can be inspected.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on: the readers, the layout and the branches.</summary>
public class RuleTests
{
	/// <summary>
	/// GetField returns null for a missing field, which makes GetValue throw a
	/// NullReferenceException. A field of another type throws on the cast.
	/// </summary>
	static T Private<T>(object owner, string field)
	{
		return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
	}

	[Fact]
	public void ReadQuestionsDropsBlankLinesAndStoresTheAnswerZeroBased()
	{
		MCQScript mcq = new GameObject("Quiz").AddComponent<MCQScript>();
		// The blank line is dropped and answers are trimmed. The 1-based " 2 " is stored as index
		// 1, and the line holding * ends the first question.
		mcq.ReadQuestions("Which?\r\r A \rB\r 2 \r*\rWhat?\rC\rD\rE\r1");
		Question[] questions = Private<Question[]>(mcq, "questions");
		Assert.Equal(new[] { "A", "B" }, questions[0].answers);
		Assert.Equal(1, questions[0].correctAnswer);
		Assert.Equal("What?", questions[1].question);
		Assert.Equal(0, questions[1].correctAnswer);
		foreach (string file in new[] { "MCQEasy", "MCQMedium", "MCQDifficult" })
		{
			mcq.ReadQuestions(((TextAsset)Resources.Load("Text/" + file)).text);
			questions = Private<Question[]>(mcq, "questions");
			// Each shipped quiz file must give 3 questions of 3 or 4 answers, with the right
			// answer a valid index.
			Assert.Equal(3, questions.Length);
			Assert.All(questions, q => Assert.InRange(q.correctAnswer, 0, q.answers.Length - 1));
			Assert.All(questions, q => Assert.InRange(q.answers.Length, 3, 4));
		}
	}

	[Fact]
	public void ReadTextFileTakesTheTextsBetweenPairsOfAts()
	{
		Player.Start();
		HeartController heart = App.Script<HeartController>();
		// Text outside the pairs of @ ("A", "B") is dropped. Spaces next to the @ are trimmed, but
		// the \r\r inside a pair is kept.
		Assert.Equal(new[] { "one", "two\r\rthree" }, heart.ReadTextFile("A\r@ one @\rB\r@two\r\rthree@\r"));
		// The shipped files give 20 exterior labels and 10 interior labels.
		Assert.Equal(20, heart.ReadTextFile(((TextAsset)Resources.Load("Text/ExteriorLabels")).text).Length);
		Assert.Equal(10, heart.ReadTextFile(((TextAsset)Resources.Load("Text/InteriorLabels")).text).Length);
	}

	[Fact]
	public void ContentLaysOutColumnsAndCentresImages()
	{
		Content content = new Content();
		content.SetColumnType(ColumnType.Full, 600);
		content.AddContent("title", 20, ContentType.Title2);
		content.SetColumnType(ColumnType.Left, 200);
		content.AddContent("left", 50, ContentType.Text);
		content.SetColumnType(ColumnType.Right, 400);
		content.AddContent("right", 30, ContentType.Text);
		content.SetColumnType(ColumnType.Full, 600);
		content.AddContent(new Texture2D(100, 40), 40, ContentType.Image);
		ContentItem[] items = content.items.Cast<ContentItem>().ToArray();
		// The title takes 20, so both columns start at y 20: the left one at x 0, the right one at
		// x 200 with width 400.
		Assert.Equal(new Vector2(0, 20), items[1].position);
		Assert.Equal(new Vector2(200, 20), items[2].position);
		Assert.Equal(400, items[2].width);
		// Switching back to Full adds the taller column, 50, so the image sits at y 70 and is
		// centred at (600 - 100) / 2 = 250.
		Assert.Equal(new Vector2(250, 70), items[3].position);
		content.SetColumnType(ColumnType.Full, 600);
		// 20 + 50 + 40 = 110.
		Assert.Equal(110, content.totalHeight);
		content.SetColumnType(ColumnType.Left, 300);
		content.AddContent("short", 10, ContentType.Text);
		content.SetColumnType(ColumnType.Right, 300);
		content.AddContent("tall", 60, ContentType.Text);
		content.AddColumnHeight();
		// AddColumnHeight adds the taller of the two columns, 60, so 110 + 60 = 170.
		Assert.Equal(170, content.totalHeight);
	}

	[Fact]
	public void HeartFactsSplitsSectionsIntoTitledColumnsListsAndImages()
	{
		Player.Start();
		Engine.LoadLevel((int)Scene.HeartFacts);
		Content[] sections = Private<Content[]>(App.Script<HeartFactsScript>(), "content");
		Assert.Equal(new[] { "The Heart", "Blood Flow", "Heartbeat" }, sections.Select(s => s.name));
		ContentItem[] heart = sections[0].items.Cast<ContentItem>().ToArray();
		Assert.Equal(new[] { ContentType.Title2, ContentType.Text, ContentType.Text, ContentType.Text, ContentType.Image, ContentType.Figure },
			heart.Select(i => i.type));
		// Items 2 and 3 sit side by side as columns at x 0 and x 300, and the image is at x 192.
		Assert.Equal(new[] { 0f, 0f, 300f, 192f }, heart.Skip(1).Take(4).Select(i => i.position.x));
		Assert.Equal(384, heart[3].width);
		Assert.Equal(heart[2].position.y, heart[3].position.y);
		// Four items of the Blood Flow section start with a digit, which are the numbered steps.
		Assert.Equal(4, sections[1].items.Cast<ContentItem>().Count(i => char.IsDigit(((string)i.@object)[0])));
	}

	[Fact]
	public void InfoScreenSplitsParagraphsTitlesAndNumberedLists()
	{
		App.Start();
		App.Script<InfoScript>().DisplayInfoScreen("Title", "<title2>Sub\r\rOne paragraph.\r\r1. first\r2. second");
		Player.Wait(30);
		GUIRecord title = App.Drawn("Sub"), paragraph = App.Drawn("One paragraph."), first = App.Drawn("1. first");
		Assert.Equal("contentTitle2Style", title.style);
		// Spacing worked out: title to paragraph 25, paragraph to the first numbered item 40, and
		// between numbered items 20.
		Assert.Equal(25, paragraph.rect.y - title.rect.y);
		Assert.Equal(40, first.rect.y - paragraph.rect.y);
		Assert.Equal(20, App.Drawn("2. second").rect.y - first.rect.y);
	}

	[Fact]
	public void QuizzesEndedWithNoAnswerCloseWithoutADialog()
	{
		App.Start();
		ExploreScript explore = App.Script<ExploreScript>();
		explore.StartQuiz();
		explore.EndQuiz();
		// Ending a locate quiz with no answers goes straight back to Explore mode.
		Assert.Equal(Mode.Explore, explore.currentMode);
		explore.StartMCQ(QuizType.MCQEasy);
		MCQScript mcq = App.Script<MCQScript>();
		mcq.EndQuiz();
		Player.Wait(1);
		Assert.False(mcq.enabled);
		Assert.Equal(Mode.Explore, explore.currentMode);
		Assert.True(App.Drawn("heartbeatButtonStyle").enabled);
		// No alert dialog is created when no question was answered.
		Assert.Null(App.Script<AlertScript>());
	}

	[Fact]
	public void MultipleChoiceQuizRunsOutOfQuestions()
	{
		App.Start();
		App.Script<ExploreScript>().StartMCQ(QuizType.MCQDifficult);
		Player.Wait(1);
		// The difficult file holds 3 questions, so the third Next runs out and ends the quiz with
		// 3 answered.
		for (int i = 0; i < 3; i++)
		{
			App.Press("topListButtonStyle");
			App.Press("yesButtonStyle");
			App.Press("nextQuestionButtonStyle");
		}
		Player.Wait(20);
		Assert.Contains(Engine.drawn, d => d.text.StartsWith("There are no more questions\n\nQuestions Answered: 3\n"));
	}

	[Fact]
	public void ZoomStopsAtItsLimitAndAScrollDoesNotSelectARow()
	{
		App.Start();
		Player.Drag(700, 600, 900, 600, "z");
		Player.Drag(700, 600, 900, 600, "z");
		// The second zoom drag stops at the limit, so the distance does not drop below 18.6.
		Assert.InRange(Camera.main.transform.position.magnitude, 18.6f, 22);
		// A flick of 30 pixels in one frame at the top of the list, released on the row it pressed.
		Player.MoveTo(150, 600);
		// The mouse is held for exactly one frame, then moved 30 pixels and released, which must
		// scroll and not open the row's info.
		Input.mouseHeld = true;
		Engine.Frame();
		Player.MoveTo(150, 630);
		Input.mouseHeld = false;
		Engine.Frame();
		Assert.False(App.Script<InfoScript>().enabled);
		float rowBefore = App.Drawn("Right Atrium").rect.y;
		// A real upward drag of 300 pixels scrolls the list, so the row is drawn higher than
		// before.
		Player.Drag(150, 600, 150, 300, null);
		Assert.True(App.Drawn("Right Atrium").rect.y < rowBefore);
	}

	[Fact]
	public void LoadingTextNamesTheNextScene()
	{
		// The controller is created directly, without Player.Start, so only StartTransition runs.
		AppController controller = new GameObject("AppController").AddComponent<AppController>();
		controller.StartTransition(Scene.Explore);
		Assert.Equal("Loading Heart...", controller.loadingText);
		controller.StartTransition(Scene.HeartFacts);
		Assert.Equal("Loading Heart Info...", controller.loadingText);
		controller.StartTransition((Scene)2);
		// A scene number with no text of its own falls back to "Loading...".
		Assert.Equal("Loading...", controller.loadingText);
	}
}
