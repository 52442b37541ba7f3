// Stand-in for the phone's share sheet plugin (ShareClass): prints what is shared.
using System;

public static class ShareClass
{
	public static void shareText(string subject, string text)
	{
		Console.WriteLine($"share: {subject} {text}");
	}
}
