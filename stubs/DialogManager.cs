// Stand-in for the phone's native yes/no dialog plug-in: the question goes to standard output and
// the next line of standard input is the answer ("yes" or "y" is yes; anything else, or the end of
// input, is no).
using System;

public class DialogManager
{
	private static DialogManager m_instance = null;

	public static DialogManager Instance {
		get {
			if (m_instance == null) {
				m_instance = new DialogManager ();
			}
			return m_instance;
		}
	}

	public void ShowSelectDialog (string message, Action<bool> callback)
	{
		Console.WriteLine (message);
		string answer = Console.In.ReadLine ();
		answer = answer == null ? "" : answer.Trim ().ToLowerInvariant ();
		callback (answer == "yes" || answer == "y");
	}
}
