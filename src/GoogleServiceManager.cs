/*
 * On Start, sets up Google Play Games with its default configuration, activates it for Unity's
 * Social API, then starts local user sign-in.
 */
using UnityEngine;

//Googleとの外部通信を役割とするクラス
public class GoogleServiceManager : MonoBehaviour {

	//============ 関数 ============
	void Start () {
		var config = GooglePlayGames.BasicApi.PlayGamesClientConfiguration.DefaultConfiguration;
		GooglePlayGames.PlayGamesPlatform.InitializeInstance (config);		
		GooglePlayGames.PlayGamesPlatform.Activate ();

		// サインイン処理
		Social.localUser.Authenticate( (bool success) => {
			if ( success ) {

			}
		});
	}
}
