/*
 * Drives the settings screen. Start reads the sound and notification flags from MainManager,
 * applies them through the two setters and restarts the menu BGM. Each setter writes the flag back
 * to MainManager, swaps which black overlay is shown and saves "1" or "0" to PlayerPrefs.
 * MoveHelpDetail slides two help pages, while the move flag blocks new slides until the tween
 * reports completion.
 */
using UnityEngine;

public class Setting : MonoBehaviour {

	MainManager mm;
	[HideInInspector] public bool move;
	int pageIndex;

	// Use this for initialization
	void Start () {
		mm = MainManager.Instance;
		// Going through the setters, rather than toggling only the UI, also reapplies mute and
		// cancels notifications when enabled.
		SetSound(mm.sound);
		SetNotification(mm.notification);

		// BGMスタート
		SoundManager.Instance.StopBGM();
		SoundManager.Instance.StopSE();
		SoundManager.Instance.PlayBGM(SoundManager.bgm.BGM_MENU);
	}

	public void SetSound(bool flag){
		mm.sound = flag;

		// ボタン切り替え
		if(flag){
			// トグル変更
			transform.FindChild("UI/Sound/SoundOn/SoundOnBlack(Image)").gameObject.SetActive(false);
			transform.FindChild("UI/Sound/SoundOff/SoundOffBlack(Image)").gameObject.SetActive(true);

			// ミュートを切る
			SoundManager.Instance.SetMute(false);
			PlayerPrefs.SetString("sound", "1");
			
		}else{
			// トグル変更
			transform.FindChild("UI/Sound/SoundOn/SoundOnBlack(Image)").gameObject.SetActive(true);
			transform.FindChild("UI/Sound/SoundOff/SoundOffBlack(Image)").gameObject.SetActive(false);

			// ミュートにする
			SoundManager.Instance.SetMute(true);
			PlayerPrefs.SetString("sound", "0");
		}
	}

	public void SetNotification(bool flag){
		mm.notification = flag;

		// ボタン切り替え
		if(flag){
			// トグル変更
			transform.FindChild("UI/Notification/NotificationOn/NotificationOnBlack(Image)").gameObject.SetActive(false);
			transform.FindChild("UI/Notification/NotificationOff/NotificationOffBlack(Image)").gameObject.SetActive(true);	

			// 全削除
			mm.CancelLocalNotificationAll();
			PlayerPrefs.SetString("notification", "1");

		}else{
			// トグル変更
			transform.FindChild("UI/Notification/NotificationOn/NotificationOnBlack(Image)").gameObject.SetActive(true);
			transform.FindChild("UI/Notification/NotificationOff/NotificationOffBlack(Image)").gameObject.SetActive(false);

			PlayerPrefs.SetString("notification", "0");
		}
	}

	public void MoveHelpDetail(bool advance){
		if(move) return;

		// Trace with pageIndex 0 moving forward: page 0 starts at x 0 and slides to -1080, page 1
		// starts at 1080 and slides to 0. Moving back, symbol -1 mirrors this: page 0 goes from 0
		// to 1080, page 1 from -1080 to 0.
		int symbol = advance ? 1: -1;
		for(int i=0; i<2;i++){
			int index = (pageIndex + i)%2;

			GameObject page = transform.FindChild("UI/HelpDetail/Page" + index).gameObject;

			// セットしてから移動
			float sx = (1080*i)*symbol;
			float x =  (-1080 + (1080*i))*symbol;
			page.transform.localPosition = new Vector3(sx, 0);
		
			// 座標移動
			iTween.MoveTo(page, iTween.Hash(
				"x", x,
				"time", 0.5f,
				"easetype", iTween.EaseType.easeOutCubic,
				"oncomplete", "OnMoveHelpDetailComplete",
				"oncompletetarget", gameObject
			));
		}

		// Flips between the two pages so the next call starts from the page now in view.
		pageIndex = (pageIndex+1)%2;
		// Both tweens call OnMoveHelpDetailComplete; the first call clears move.
		move = true;
	}

	public void OnMoveHelpDetailComplete(){
		move = false;
	}


	// ヘルプ詳細オープン
	public void OpenHelpDetail(){
		// ストーリー見せる
		SetStory();
	}

	// ストーリーを見せる
	void SetStory(){
		mm.StartSettingStory();

		// Resets the Help panel's scale and stops its TweenScale before this object is
		// deactivated.
		Transform help = transform.FindChild("UI/Help");
		help.localScale = Vector3.one;
		help.GetComponent<TweenScale>().enabled = false;
		gameObject.SetActive(false);
	}
	
	// レビュー表示
	public void OpenEvaluation(){
		Application.OpenURL(MainManager.STORE_TUNAKORO_URL);

		// レビュー表示すれば、以後はレビューダイアログを出さない
		PlayerPrefs.SetInt("isReview", 1);
		if (GameObject.Find("Container").transform.FindChild("Game/Area") != null) {
			var area = GameObject.Find("Container").transform.FindChild("Game/Area").GetComponent<Area>();
			area.isReview = true;
		}
	}

	// ツイッター
	public void OpenTwitter(){
		Application.OpenURL("https://twitter.com/example_account");
	}

	// 開発元ページ
	public void OpenObtenix(){
		Application.OpenURL(MainManager.STORE_OBTENIX_URL);
	}
}
