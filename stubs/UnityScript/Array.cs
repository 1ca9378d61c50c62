// Stand-in for the UnityScript runtime's dynamic array (UnityScript.Lang.Array): a list of
// objects with Add, Clear, RemoveAt, the indexer and length.
namespace UnityScript.Lang
{
	public class Array : System.Collections.ArrayList
	{
		public int length { get { return Count; } }
	}
}
