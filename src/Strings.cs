/*
 * Shared fixed texts for the win, lose, start and time-out messages.
 */
using UnityEngine;

public static class Strings {
	public static string playerLose = "YOU LOSE";
	public static string playerWin = "YOU WIN";
	public static string go = "GO";
	public static string timeIsOut = "Ended";
}
