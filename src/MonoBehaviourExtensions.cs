using UnityEngine;

/// <summary>
/// MonoBehaviourクラスを拡張し、便利メソッドを追加できる
/// </summary>
internal static class MonoBehaviourExtensions {
	/// <summary>
	/// 渡された可変長引数を一つの文字列のように扱い、デバッグログを出力する
	/// </summary>
	/// <param name="m">Ext interface to MonoBehaviour.</param>
	public static void trace(this MonoBehaviour m, params string[] str) {
		string output = string.Empty;
		foreach ( string s in str ) {
			// Every piece, including the last, is followed by a space; with no arguments an empty
			// line is logged.
			output += s;
			output += " ";
		}

		Debug.Log(output);
	}
}
