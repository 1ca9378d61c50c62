using UnityEngine;
using System.Collections;

[System.Serializable]
public class StringUtil : MonoBehaviour {

	// returns the number of newlines in a string plus 1
	// useful for getting the number of lines that a string will
	// use in a (label-ish) GUI element
	public static int CountLines(string str)
	{
		// Splits on '\n' alone, so "a\nb\n" counts 3 and an empty string counts 1.
		string[] lines = str.Split('\n');
		return lines.Length;
	}

	// Wrap()
	// separates the string into lines of length lineLength
	// hoping that words will stay together, but we could get words broken into pieces if necessary
	public static string Wrap(string str, int lineLength)
	{
		string returnStr = "";
		// get rid of leading & trailing whitespace
		//
		str = str.Trim();
		// make sure we respect line breaks
		//
		string[] lines = str.Split('\r');
		// we'll separate this into lines of length lineLength, but not inserting any
		// new line characters; eventually each of the original lines may include a number
		// of lines, so we do those wrapped chunks separately, one piece at a time
		//
		for(int i = 0; i < lines.Length; i++)
		{
			lines[i] = lines[i].Trim();
			returnStr += LineWrap(lines[i], lineLength);
			if(i < lines.Length - 1)
				returnStr += "\n"; // append newlines that we removed with the split operation
		}
		return returnStr;
	}

	public static string LineWrap(string str, int lineLength)
	{
		string returnStr = "";
		//separate into words
		//
		string[] words = str.Split(' ');

		int i = 0;
		while(i < words.Length) {
			string line = "";
			while(i < words.Length) {
				string word = words[i];
				// An empty line always takes the next word, so a word longer than lineLength sits
				// alone on its own overlong line and is never cut.
				if(line.Length + word.Length + 1 <= lineLength || line.Length == 0) {
					// Each word carries a trailing space, so every output line ends with one.
					line += word + " ";
					i++;
				}
				else {
					break;
				}
			}
			returnStr += line;
			// hacky:
			// we add a newline (with no whitespace to the right of it) after every line
			// except the last line, which we delimit with a space (" ")
			//
			if(i < words.Length) {
				returnStr += "\n";
			}
			
		}

		return returnStr;
	}
	// Split()
	// this function is required because .Split() doesn't appear
	// to work in secure/release builds in Unity Web Player
	//
	public static string[] Split(string str, string delimiter)
	{
		ArrayList pieces = new ArrayList();
		int curPos = 0;
		int newPos = 0;
		while(true)
		{
			// Each piece ends before the delimiter, and the search resumes right after it; for
			// "a,b" with "," the pieces are "a" and "b".
			newPos = str.IndexOf(delimiter, curPos);
			if(newPos >= 0)
				pieces.Add(str.Substring(curPos, newPos - curPos).Trim());
			else
				pieces.Add(str.Substring(curPos, str.Length - curPos).Trim());

			curPos = newPos + delimiter.Length;
			// The piece after the last delimiter is always added, so a trailing delimiter leaves
			// one empty piece at the end.
			if(newPos < 0)
				break;	
		}
		return (string[])pieces.ToArray(typeof(string));
	}
}
