// Stand-in for ZenvirixCMSBinding, the ad/CMS SDK's native (Android) binding: prints the message.
using System;

public static class ZenvirixCMSBinding
{
	public static void sendMessage(string msg)
	{
		Console.WriteLine("ZenvirixCMSBinding: " + msg);
	}
}
