/*
 * Holds the platform list, the app and leaderboard ids, and the server base address, which an
 * HTTP_ADDR environment variable can override.
 */
using UnityEngine;

public class ValsaNorConfig
{
	public enum Platform{
		apple,
		amazon,
		google,
		china
	}
	//游戏名
	public const string APP_ID = "com.example.pixelplant";
	public static string HTTP_ADDR = System.Environment.GetEnvironmentVariable("HTTP_ADDR") ?? "http://gamecenter.example/";
	public const string LEADER_BOARD_ID = "com.example.pixelplanet.leaderboard";
}
