/*
 * Tag string constants shared by scripts, plus one static, mutable level-name field.
 */
using UnityEngine;


public class Tags {
	public const string player = "Player";
	public const string sciFiSoldier = "SciFiSoldier";
	public const string soulBoss = "SoulBoss";
	public const string ground = "Ground";

    public static string levelNames;
}
