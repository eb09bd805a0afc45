/*
 * Provides a lazy singleton accessor: the first access finds a T in the scene and caches it for
 * later calls.
 */
using UnityEngine;

/// <summary>
/// 各マネージャにはシングルトンパターン設計の共通処理を実装することが多いので
/// ここに記しておく
/// </summary>
public class BaseManager<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;     // シングルトン対象のインスタンスを格納

	/// <summary>
	/// 簡単にアクセスできるようにgetterを用意
	/// </summary>
	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType(typeof(T));        				// FindObjectを用いて参照を借りてくる

				// When none exists, it logs an error and returns null.
				if ( instance == null ) {
					Debug.LogError("MainManagerをアタッチしているオブジェクトはありません");
				}
			}
			return instance;
		}
	}
}
