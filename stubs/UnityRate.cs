// Stand-in for the store's rating page plug-in: there is no store here, so opening the page writes
// one line to standard output.
using System;

public class UnityRate
{
	public void SendToRating ()
	{
		Console.WriteLine ("The store's rating page was opened.");
	}
}
