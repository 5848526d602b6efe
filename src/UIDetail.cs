/*
 * Handles pointer input on detail views in game and collection modes, plus buttons that share an
 * item or story image to a social service. Start caches Area in game or makeGame mode, or
 * Collection in collection mode, and each handler branches on the object's name and the current
 * mode. Return and Touch set pushFlag on down and act on up, closing the view or showing an
 * interstitial; Advance, NonAdvance and Swipe step through goods details. Share buttons build
 * text, prepare an image file and start a coroutine that updates counters, opens SocialConnector
 * and sends a WWW request.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class UIDetail : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IDragHandler {

	MainManager mm;
	Area area;
	Collection collection;
	bool pushFlag = false;
	/// <summary>
	/// Static, so it is shared by all instances; it indexes collectionGoodsList and names the
	/// screenshot file.
	/// </summary>
	public static int itemIndex;
	/// <summary>
	/// Static and zero-based; the title list is indexed with it, while file and resource names use
	/// chapter+1.
	/// </summary>
	public static int chapter;
	/// <summary>
	/// Has no initializer, so it is 0; the three types are 0, 1 and 2 and are matched against the
	/// socialType argument.
	/// </summary>
	int SOCIAL_TYPE_TWITTER;
	int SOCIAL_TYPE_FACEBOOK = 1;
	int SOCIAL_TYPE_LINE = 2;
	/// <summary>
	/// Set just before a share coroutine starts and read after its 0.5 s wait, so a second share
	/// press within that time replaces the value for both requests.
	/// </summary>
	string wwwText;

	void Start () {
		mm = MainManager.Instance;
		// makeGame mode caches Area, but the handlers below act only in game or collection mode,
		// so in makeGame these buttons do nothing.
		if (mm.GetMode () == MainManager.Mode.game) {
			if (GameObject.Find ("Area")) {
				area = GameObject.Find ("Area").GetComponent<Area> ();
			}
		} else if (mm.GetMode () == MainManager.Mode.makeGame) {
			if (GameObject.Find ("Area")) {
				area = GameObject.Find ("Area").GetComponent<Area> ();
			}
		} else if(mm.GetMode () == MainManager.Mode.collection) {
			if (GameObject.Find ("Collection")) {
				collection = GameObject.Find ("Collection").GetComponent<Collection> ();
			}
		}
	}

	public void OnPointerDown(PointerEventData eventData){
		if (gameObject.name == "Return") {
			if (mm.GetMode () == MainManager.Mode.game) {
				if(area){
					pushFlag = true;
				}
			} else if (mm.GetMode () == MainManager.Mode.collection && collection) {
				if(collection.GetMode() == Collection.Mode.detailGoods){
					pushFlag = true;
				} else if(collection.GetMode() == Collection.Mode.detailBook){
					pushFlag = true;
				}
			}
		}
		else if (gameObject.name == "Touch") {
			if (mm.GetMode () == MainManager.Mode.game) {
				pushFlag = true;
			} else if (mm.GetMode () == MainManager.Mode.collection && collection.GetMode() == Collection.Mode.detailBook) {
				pushFlag = true;
			}
		}
		else if (gameObject.name == "Advance") {
			//戻るボタン
			if (mm.GetMode () == MainManager.Mode.collection && collection && collection.GetMode() == Collection.Mode.detailGoods) {
				// Advance passes true and NonAdvance false; OnDrag uses the same pair for left and
				// right drags.
				collection.MoveDetailGoods(true);
				SoundManager.Instance.PlaySE(SoundManager.se.SE_CONVEYOR_ACCESS);
			}
		}
		else if (gameObject.name == "NonAdvance") {
			//進むボタン
			if (mm.GetMode () == MainManager.Mode.collection && collection && collection.GetMode() == Collection.Mode.detailGoods) {
				collection.MoveDetailGoods(false);
				SoundManager.Instance.PlaySE(SoundManager.se.SE_CONVEYOR_ACCESS);
			}
		}
		else if (gameObject.name == "Twitter(Image)") {
			//同期ツイート
			string text = SocialTextItem(SOCIAL_TYPE_TWITTER);
			// The file name depends only on itemIndex, so sharing the same item again overwrites
			// the file. The capture finishes after this frame, so the file is read only after
			// Share's 0.5 s wait.
			string imageName = "itemScreenShot" + itemIndex + ".png";
			string textureUrl = Application.persistentDataPath + "/" + imageName;
			Application.CaptureScreenshot (imageName);
			wwwText = "twitter,item" + itemIndex;
			StartCoroutine (Share(SOCIAL_TYPE_TWITTER, text, textureUrl));
		}
		else if (gameObject.name == "Facebook(Image)") {
			//同期ツイート
			string text = SocialTextItem(SOCIAL_TYPE_FACEBOOK);
			string imageName = "itemScreenShot" + itemIndex + ".png";
			string textureUrl = Application.persistentDataPath + "/" + imageName;
			Application.CaptureScreenshot (imageName);
			wwwText = "facebook,item" + itemIndex;
			StartCoroutine (Share(SOCIAL_TYPE_FACEBOOK, text, textureUrl));
		}
		else if (gameObject.name == "Line(Image)") {
			//同期ツイート
			string text = SocialTextItem(SOCIAL_TYPE_LINE);
			string imageName = "itemScreenShot" + itemIndex + ".png";
			string textureUrl = Application.persistentDataPath + "/" + imageName;
			Application.CaptureScreenshot (imageName);
			wwwText = "line,item" + itemIndex;
			StartCoroutine (Share(SOCIAL_TYPE_LINE, text, textureUrl));
		}
		else if (gameObject.name == "TwitterStory(Image)") {
			//同期ツイート
			string text = SocialTextStory(SOCIAL_TYPE_TWITTER);
			string textureUrl = Application.persistentDataPath + "/sns_story_" + (chapter + 1) + ".png";
			// Loads the story image from Resources with a two-digit suffix (chapter 0 loads
			// sns_story_01) and writes it as PNG under an unpadded name (sns_story_1.png);
			// EncodeToPNG needs the texture to be readable.
			Texture2D texture = Resources.Load<Texture2D>("Texture/sns_story_" + (chapter + 1).ToString().PadLeft(2, '0'));
			System.IO.File.WriteAllBytes(textureUrl, texture.EncodeToPNG()); 
			wwwText = "twitter,story" + (chapter + 1);
			StartCoroutine (ShareStory(SOCIAL_TYPE_TWITTER, text, textureUrl));
		}
		else if (gameObject.name == "FacebookStory(Image)") {
			//同期ツイート
			string text = SocialTextStory(SOCIAL_TYPE_FACEBOOK);
			string textureUrl = Application.persistentDataPath + "/sns_story_" + (chapter + 1) + ".png";
			Texture2D texture = Resources.Load<Texture2D>("Texture/sns_story_" + (chapter + 1).ToString().PadLeft(2, '0'));
			System.IO.File.WriteAllBytes(textureUrl, texture.EncodeToPNG()); 
			wwwText = "facebook,story" + (chapter + 1);
			StartCoroutine (ShareStory(SOCIAL_TYPE_FACEBOOK, text, textureUrl));
		}
		else if (gameObject.name == "LineStory(Image)") {
			//同期ツイート
			string text = SocialTextStory(SOCIAL_TYPE_LINE);
			string textureUrl = Application.persistentDataPath + "/sns_story_" + (chapter + 1) + ".png";
			Texture2D texture = Resources.Load<Texture2D>("Texture/sns_story_" + (chapter + 1).ToString().PadLeft(2, '0'));
			System.IO.File.WriteAllBytes(textureUrl, texture.EncodeToPNG()); 
			wwwText = "line,story" + (chapter + 1);
			StartCoroutine (ShareStory(SOCIAL_TYPE_LINE, text, textureUrl));
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (gameObject.name == "Return") {
			if (mm.GetMode () == MainManager.Mode.game) {
				if(area && pushFlag){
					// In game mode, if Area reports that the detail should appear, AppearDetail is
					// called; otherwise the interstitial for the game detail is shown with the
					// decision sound.
					if(area.IsAppearDetail()){
						area.AppearDetail();
					} else {
						mm.ShowAdvertisingInterstitial(MainManager.INTERSTITIAL_PLACE_GAME_DETAIL);
						SoundManager.Instance.PlaySE(SoundManager.se.SE_DECISION);
					}
				}
			} else if (mm.GetMode () == MainManager.Mode.collection && collection) {
				if(collection.GetMode() == Collection.Mode.detailGoods){
					if(pushFlag){
						// The detail panel is hidden before the interstitial call.
						collection.transform.FindChild("UI/DetailGoods").gameObject.SetActive(false);
						mm.ShowAdvertisingInterstitial(MainManager.INTERSTITIAL_PLACE_COLLECTION_DETAIL);
						SoundManager.Instance.PlaySE(SoundManager.se.SE_DECISION);
					}
				} else if(collection.GetMode() == Collection.Mode.detailBook){
					if(pushFlag){
						collection.transform.FindChild("UI/DetailBook").gameObject.SetActive(false);
						mm.ShowAdvertisingInterstitial(MainManager.INTERSTITIAL_PLACE_COLLECTION_DETAIL_BOOK);
						SoundManager.Instance.PlaySE(SoundManager.se.SE_DECISION);
					}
				}
			}
		}
		else if (gameObject.name == "Touch") {
			if (mm.GetMode () == MainManager.Mode.game) {
				if(area && pushFlag){
					// A true result means the book moved on to its next page and nothing else
					// happens; only a false result falls through to the same close logic as
					// Return.
					if(!area.SetDetailBookNext()){
						if(area.IsAppearDetail()){
							area.AppearDetail();
						} else {
							mm.ShowAdvertisingInterstitial(MainManager.INTERSTITIAL_PLACE_GAME_DETAIL);
							SoundManager.Instance.PlaySE(SoundManager.se.SE_DECISION);
						}
					}
				}
			} else if (mm.GetMode () == MainManager.Mode.collection && collection && collection.GetMode() == Collection.Mode.detailBook && pushFlag) {
				// Same rule in collection mode: when no next page is reported, the book panel is
				// hidden and the interstitial is shown.
				if(!collection.SetDetailBookNext()){
					collection.transform.FindChild("UI/DetailBook").gameObject.SetActive(false);
					mm.ShowAdvertisingInterstitial(MainManager.INTERSTITIAL_PLACE_COLLECTION_DETAIL_BOOK);
					SoundManager.Instance.PlaySE(SoundManager.se.SE_DECISION);
				}
			}
		}
	}
	public void OnPointerExit(PointerEventData eventData)
	{
		if (gameObject.name == "Return") {
			if (mm.GetMode () == MainManager.Mode.game) {
				if(area){
					pushFlag = false;
				}
			} else if (mm.GetMode () == MainManager.Mode.collection && collection) {
				if(collection.GetMode() == Collection.Mode.detailGoods){
					pushFlag = false;
				} else if(collection.GetMode() == Collection.Mode.detailBook){
					pushFlag = false;
				}
			}
		}
		else if (gameObject.name == "Touch") {
			// Touch is cleared on exit under the same mode checks used when it was set.
			if (mm.GetMode () == MainManager.Mode.game) {
				if(area){
					pushFlag = false;
				}
			} else if (mm.GetMode () == MainManager.Mode.collection && collection.GetMode() == Collection.Mode.detailBook) {
				pushFlag = false;
			}
		}
	}
	public void OnDrag(PointerEventData eventData)
	{
		if (gameObject.name == "Swipe(Image)") {
			if (mm.GetMode () == MainManager.Mode.collection && collection && collection.GetMode() == Collection.Mode.detailGoods) {
				// Fires on each drag event whose horizontal delta passes 0.5 in either direction,
				// so one long swipe can step several items; a leftward drag (negative delta) moves
				// like Advance.
				if (eventData.delta.x <= -0.5f) {
					collection.MoveDetailGoods(true);
					SoundManager.Instance.PlaySE(SoundManager.se.SE_CONVEYOR_ACCESS);
				} else if (eventData.delta.x >= 0.5f) {
					collection.MoveDetailGoods(false);
					SoundManager.Instance.PlaySE(SoundManager.se.SE_CONVEYOR_ACCESS);
				}
			}
		}
	}

	//テキストフォーマット取得(アイテム時)
	string SocialTextItem(int socialType){
		// Takes the current item's name field and puts it in place of the SettingData placeholder
		// in the template chosen by socialType.
		string itemName = SettingData.collectionGoodsList [itemIndex] ["name"].ToString();

		string text = null;
		if (socialType == SOCIAL_TYPE_TWITTER) {
			text = SettingData.socialItemTwitterText;
		}
		else if (socialType == SOCIAL_TYPE_FACEBOOK) {
			text = SettingData.socialItemTwitterText;
		}
		else if (socialType == SOCIAL_TYPE_LINE) {
			text = SettingData.socialItemLineText;
		}
		// Replace changes every occurrence of the placeholder, not only the first.
		text = text.Replace (SettingData.socialItemName, itemName);
	
		return text;
	}

	//テキストフォーマット取得(ストーリー時)
	string SocialTextStory(int socialType){
		// The title is taken from the list at the zero-based chapter and put in place of the title
		// placeholder below.
		string storyTitle = SettingData.socialStoryTitleList [chapter];

		string text = null;
		if (socialType == SOCIAL_TYPE_TWITTER) {
			text = SettingData.socialStoryTwitterText;
		}
		else if (socialType == SOCIAL_TYPE_FACEBOOK) {
			text = SettingData.socialStoryTwitterText;
		}
		else if (socialType == SOCIAL_TYPE_LINE) {
			text = SettingData.socialStoryLineText;
		}
		text = text.Replace (SettingData.socialStoryTitle, storyTitle);

		return text;
	}

	//同期処理　（アプリ本体）
	IEnumerator Share(int socialType, string text, string textureUrl)
	{
		// Gives the screenshot requested in OnPointerDown time to be written before textureUrl is
		// passed to the share call.
		yield return new WaitForSeconds(0.5f);
		try {
			// The counters change before the share call, so they count share attempts, not
			// completed posts.
			PlayerPrefs.SetInt ("shareNum", PlayerPrefs.GetInt ("shareNum") + 1);
			PlayerPrefs.SetString("shareDate", System.DateTime.Now.ToString ());
			// postingShare goes from 1 to 2 only in game mode, and the new value is saved.
			if(mm.GetMode () == MainManager.Mode.game && area && area.postingShare == 1){
				area.postingShare = 2;
				PlayerPrefs.SetInt("postingShare", area.postingShare);
			}

			if (socialType == SOCIAL_TYPE_TWITTER) {
				//ツイッター起動
				SocialConnector.Share (text, textureUrl, SocialConnector.ServiceType.TWITTER);
			} else if (socialType == SOCIAL_TYPE_FACEBOOK) {
				//フェイスブック起動
				SocialConnector.Share (text, textureUrl, SocialConnector.ServiceType.FACEBOOK);
			} else if (socialType == SOCIAL_TYPE_LINE) {
				//ライン起動
				SocialConnector.Share (text, textureUrl, SocialConnector.ServiceType.LINE);
			}

			//WWW
			string url = "http://social-counter.example/tunakoro/tunakoro_social.cgi?type=" + wwwText;
			// The request is stored on MainManager and not awaited here. Any exception in this
			// block is swallowed, and the steps after it in the block are skipped.
			mm.www = new WWW(url);
		}catch {
		}
	}

	//同期処理　（アプリ本体）
	IEnumerator ShareStory(int socialType, string text, string textureUrl)
	{
		yield return new WaitForSeconds(0.5f);
		try {
			PlayerPrefs.SetInt ("shareNum", PlayerPrefs.GetInt ("shareNum") + 1);
			PlayerPrefs.SetString("shareDate", System.DateTime.Now.ToString ());
			// Reward rule: in epiStory mode, if social<chapter> equals the current round, it
			// becomes round+1 and 50000 money is added and saved. Example: chapter 1, round 2 with
			// social1 at 2 pays and sets social1 to 3, so a repeat share finds 3, not 2, and pays
			// nothing.
			if (mm.GetMode () == MainManager.Mode.epiStory && PlayerPrefs.GetInt ("social" + mm.chapter) == mm.round) {
				PlayerPrefs.SetInt ("social" + mm.chapter, mm.round + 1);
				mm.money += 50000;
				PlayerPrefs.SetInt ("money", mm.money);
			}
			if (socialType == SOCIAL_TYPE_TWITTER) {
				//ツイッター起動
				SocialConnector.Share (text, textureUrl, SocialConnector.ServiceType.TWITTER);
			} else if (socialType == SOCIAL_TYPE_FACEBOOK) {
				//フェイスブック起動
				SocialConnector.Share (text, textureUrl, SocialConnector.ServiceType.FACEBOOK);
			} else if (socialType == SOCIAL_TYPE_LINE) {
				//ライン起動
				SocialConnector.Share (text, textureUrl, SocialConnector.ServiceType.LINE);
			}
			//WWW
			string url = "http://social-counter.example/tunakoro/tunakoro_social.cgi?type=" + wwwText;
			// As in Share, the request goes out only if the steps above threw nothing.
			mm.www = new WWW(url);
		}catch {
		}
	}
}
