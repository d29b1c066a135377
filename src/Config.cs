/*
 * Shared names for the game's scenes and for the social manager prefab, kept as static strings.
 */
using UnityEngine;

public class Config
{
	public static string SceneMenu = "Menu";
	public static string SceneGame = "Game";
	public static string SceneScore = "Score";
	public static string SceneImageLibrary = "ImageLibrary";
	public static string SocialManagerPrefab = "SocialManager";
}
