/*
 * Shared static settings; each is a public mutable field that any code can reassign.
 */
using UnityEngine;

public class CommonSettings {

	//============ パブリック変数 ============

	// 相撲の生成数
	public static int SUMO_NUM = 20;

	// 相撲の回転量
	public static float SUMO_ROTATE = 90f;

	// インタースティシャルのインターバル
	public static int INTERSTITIAL_RATE = 4;
}
