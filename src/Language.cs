/*
 * Holds English and Chinese string tables keyed by the same ids and returns entries for the system
 * language. init must run before getStr, because both tables are only created there.
 */
using System.Collections.Generic;
using UnityEngine;

public class Language {

	static Dictionary<string,string> lanDictEn;
	static Dictionary<string,string> lanDictCn;

	/// <summary>
	/// Calling init again replaces both tables; adding a duplicate key would throw from
	/// Dictionary.Add.
	/// </summary>
	public static void init(){
		lanDictEn=new Dictionary<string, string>();
		lanDictEn.Add("pixelPlanet","Pixel Planet");
		lanDictEn.Add("startGame","start game");
		lanDictEn.Add("showHighscores","show highscores");
		lanDictEn.Add("imageLibrary","image library");
		lanDictEn.Add("soundon","sound on");
		lanDictEn.Add("soundoff","sound off");
		lanDictEn.Add("pause","pause");
		lanDictEn.Add("continueGame","continue game");
		lanDictEn.Add("restartGame","restart game");
		lanDictEn.Add("exitToMenu","exit to menu");
		lanDictEn.Add("howToPlay","how to play");
		lanDictEn.Add("howToPlay1","1 Rotate the playing field with your finger");
		lanDictEn.Add("howToPlay2","2 Recreate the image in the upper right corner");
		lanDictEn.Add("howToPlay3","3 Produce all image as fast as you can");
		lanDictEn.Add("back","back");
		lanDictEn.Add("found","found");
		lanDictEn.Add("score","score");
		lanDictEn.Add("newHighscore","newHighscore");
		lanDictEn.Add("playAgain","play again");
		lanDictEn.Add("backToMenu","back to menu");

		lanDictCn=new Dictionary<string, string>();
		lanDictCn.Add("pixelPlanet","像素星球");
		lanDictCn.Add("startGame","开始游戏");
		lanDictCn.Add("showHighscores","高分榜");
		lanDictCn.Add("imageLibrary","图片库");
		lanDictCn.Add("soundon","音效开");
		lanDictCn.Add("soundoff","音效关");
		lanDictCn.Add("pause","暂停");
		lanDictCn.Add("continueGame","继续游戏");
		lanDictCn.Add("restartGame","重新开始");
		lanDictCn.Add("exitToMenu","回到主菜单");
		lanDictCn.Add("howToPlay","游戏帮助");
		lanDictCn.Add("howToPlay1","1 通过手指滑动来旋转游戏区域");
		lanDictCn.Add("howToPlay2","2 重新还原右上角显示的图片");
		lanDictCn.Add("howToPlay3","3 尽可能的在最短时间内还原所有的图片");
		lanDictCn.Add("back","返回");
		lanDictCn.Add("found","发现率");
		lanDictCn.Add("score","得分");
		lanDictCn.Add("newHighscore","新的高分记录");
		lanDictCn.Add("playAgain","再玩一次");
		lanDictCn.Add("backToMenu","回到主菜单");
	}

	public static bool isChinese(){
		// Only the Chinese and ChineseSimplified system languages select the Chinese table; every
		// other language uses English.
		return Application.systemLanguage==SystemLanguage.Chinese || Application.systemLanguage==SystemLanguage.ChineseSimplified;
	}

	public static string getStr(string name){
		if(isChinese()){
			if(lanDictCn.ContainsKey(name)){
				return lanDictCn[name];
			}
		}else{
			if(lanDictEn.ContainsKey(name)){
				return lanDictEn[name];
			}
		}
		// Any id missing from the selected table yields the literal "error".
		return "error";
	}

}
