// The start: plays the Unity player's part. It loads level GamePlay, runs one frame, then reads one
// command a line from standard input until its end or until the game quits.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		UnityPlayer.LoadLevel("GamePlay");
		UnityPlayer.Frame();
		string line;
		// The quit flag is checked before reading, so no further line is consumed once the game
		// quits; a null line means input has ended.
		while (!UnityPlayer.isQuitting && (line = Console.ReadLine()) != null)
		{
			// Splits at the first space only: "tap UI/a b" gives the command "tap" and the
			// argument "UI/a b", and a blank line gives the empty command, which is ignored.
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "tap":
					if (!UnityPlayer.Tap(arg))
						Console.Error.WriteLine("no active button at " + arg);
					break;
				case "key":
					// Case is ignored, so "key escape" gives KeyCode.Escape; an unknown name
					// throws, and nothing here catches it.
					UnityPlayer.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
					break;
				case "hold":
					UnityPlayer.Hold(Number(arg));
					break;
				case "drag":
					UnityPlayer.Drag(Number(arg));
					break;
				case "hit":
					UnityPlayer.Hit("MyCharacter", arg);
					break;
				case "wait":
					UnityPlayer.RunSeconds(Number(arg));
					break;
				case "background":
					UnityPlayer.Background();
					break;
				case "dialog":
					// Only the exact word yes accepts; anything else, including Yes, declines.
					if (!UnityPlayer.Dialog(arg == "yes"))
						Console.Error.WriteLine("no dialog is open");
					break;
				case "net":
					// Any argument other than lan or carrier, including none or nothing, means no
					// network.
					UnityPlayer.Net(arg == "lan" ? NetworkReachability.ReachableViaLocalAreaNetwork
						: arg == "carrier" ? NetworkReachability.ReachableViaCarrierDataNetwork : NetworkReachability.NotReachable);
					break;
				case "show":
					Console.WriteLine(Globals.eGameState);
					foreach (string shown in UnityPlayer.Show())
						Console.WriteLine(shown);
					break;
				case "":
					break;
				default:
					Console.Error.WriteLine("commands: tap PATH, key NAME, hold SECONDS, drag DX, hit TAG, wait SECONDS, background, dialog yes|no, net lan|carrier|none, show");
					break;
			}
		}
	}

	/// <summary>
	/// Invariant culture, so 0.5 reads as a half whatever the machine's locale; an empty or
	/// non-numeric argument throws.
	/// </summary>
	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}
