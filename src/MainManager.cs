/*
 * Drives the whole game from one Unity component: a frame-by-frame screen state machine, saved
 * progress in PlayerPrefs, advertising, local notifications and a start-up data request. Update
 * runs the ad and video bookkeeping first, then a block for the current Mode, where count says how
 * many frames have passed since the last SetMode. Other screens reach it through Instance and hand
 * control back through the End* methods. Ad callbacks only set state fields; UpdateInterstitial
 * and UpdateMovie act on them on later frames, and EndInterstitial and EndMovie pick the next
 * screen from the place or type saved when the ad was requested. Start must run first, because it
 * fills the cameras, the container, the saved chapter, money and round, and the ad objects that
 * the other methods use.
 */
using UnityEngine;
using System.Collections;
using System;

using GoogleMobileAds.Api;

/// <summary>
/// Kept as one scene component. Screens are prefabs created under container, and the fields title,
/// game, story, collection, setting, shop and loading hold them so that later modes can reactivate
/// or destroy them.
/// </summary>
public class MainManager : MonoBehaviour {

	//-----------------------------------
	//const
	//-----------------------------------
	[HideInInspector]
	public const int MAX_CHAPTER = 9;
	[HideInInspector]
	public const int MAX_MONEY = 999999999;

	[HideInInspector]
	public const string STORE_OBTENIX_URL = "https://play.google.com/store/apps/developer?id=Obtenix+inc.";
	[HideInInspector]
	public const string STORE_TUNAKORO_URL = "https://play.google.com/store/apps/details?id=com.obtenix.tunakoro";
	[HideInInspector]
	public const string STORE_AMASAN_URL = "https://play.google.com/store/apps/details?id=com.obtenix.amasan";
	[HideInInspector]
	public const string STORE_MAOUDARUI_URL = "https://play.google.com/store/apps/details?id=com.obtenix.maoudarui";
	[HideInInspector]
	public const string STORE_HIYOKOGOURMET_URL = "https://play.google.com/store/apps/details?id=com.obtenix.hiyokogourmet";
	[HideInInspector]
	public const string STORE_NEKONOONGAESHI_URL = "https://play.google.com/store/apps/details?id=com.obtenix.nekonoongaeshi";
	[HideInInspector]
	public const string STORE_HERABUNA_URL = "https://play.google.com/store/apps/details?id=air.com.obtenix.herabuna";
	[HideInInspector]
	public const string STORE_KARAAGE_URL = "https://play.google.com/store/apps/details?id=air.com.obtenix.karaage";
	[HideInInspector]
	public const string TWITTER_MAOUDARUI_URL = "https://twitter.com/tunakoro";
	[HideInInspector]
	public const bool ANDROID_AMAZON = false;

	[HideInInspector]
	public const string IMOBILE_ICON_PID = "YOUR_IMOBILE_PID";
	[HideInInspector]
	public const string IMOBILE_ICON_MID = "YOUR_IMOBILE_MID";
	[HideInInspector]
	public const string IMOBILE_ICON_SID = "YOUR_IMOBILE_SID";

	[HideInInspector]
	public const string ADMOB_BANNER_ID = "YOUR_ADMOB_BANNER_UNIT_ID";

	[HideInInspector]
	public const string ADMOB_INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	[HideInInspector]
	public const string ADSTIR_MOVIE_MEDIA_ID = "YOUR_ADSTIR_MEDIA_ID";
	[HideInInspector]
	public const int ADSTIR_MOVIE_SPOT_NO = 1;



	//-----------------------------------
	//enum
	//-----------------------------------
	[HideInInspector]
	public enum Mode{
		title = 0, makeGame, proStory, game, epiStory, collection, setting, shop, none, debug
	};

	[HideInInspector]
	public const int INTERSTITIAL_PLACE_GAME_DETAIL = 1;
	[HideInInspector]
	public const int INTERSTITIAL_PLACE_COLLECTION_DETAIL = 2;
	[HideInInspector]
	public const int INTERSTITIAL_PLACE_GAME_STORY = 3;
	[HideInInspector]
	public const int INTERSTITIAL_PLACE_COLLECTION_STORY = 4;
	[HideInInspector]
	public const int INTERSTITIAL_PLACE_DID_BECOME_ACTIVE = 5;
	[HideInInspector]
	public const int INTERSTITIAL_PLACE_SETTING = 6;
	[HideInInspector]
	public const int INTERSTITIAL_PLACE_EPI_STORY = 7;
	[HideInInspector]
	public const int INTERSTITIAL_PLACE_COLLECTION = 8;
	[HideInInspector]
	public const int INTERSTITIAL_PLACE_COLLECTION_DETAIL_MOVE = 9;
	[HideInInspector]
	public const int INTERSTITIAL_PLACE_COLLECTION_DETAIL_BOOK = 10;

	[HideInInspector]
	public const int MOVIE_TYPE_NONE = 0;
	[HideInInspector]
	public const int MOVIE_TYPE_FEVER = 1;
	[HideInInspector]
	public const int MOVIE_TYPE_WARP = 2;

	/// <summary>
	/// Five minutes in seconds. It is compared both with the whole seconds away from the app on
	/// resume and with the Area push time on pause, to decide whether to show an interstitial or
	/// schedule a notification.
	/// </summary>
	[HideInInspector]
	public const float KEEP_MAX_SCREEN_TIME = 300.0f;
	private const float IOS_PAYMENT_STORE_RELOAD_TIME_MAX = 30.0f;
	/// <summary>
	/// Shared retry period: every 30 seconds an unloaded interstitial is rebuilt, and, while
	/// online, a video in the none state is requested again.
	/// </summary>
	private const float ADVERTISING_RELOAD_TIME_MAX = 30.0f;
	/// <summary>
	/// Cooldown after an interstitial closes. While it runs down, ShowAdvertisingInterstitial skips
	/// the ad and goes straight to EndInterstitial.
	/// </summary>
	private const float ADVERTISING_INTERSTITIAL_NON_MAX_TIME = 20.0f;

	/// <summary>
	/// Interstitial flow: OPEN_WAIT when Show is called, OPENED on the SDK open event, CLOSE on the
	/// close event. UpdateInterstitial turns CLOSE or OPEN_CANCEL back into NONE and runs the close
	/// handling.
	/// </summary>
	[HideInInspector]
	public const int INTERSTITIAL_SHOW_STATE_NONE = 0;
	[HideInInspector]
	public const int INTERSTITIAL_SHOW_STATE_OPEN_WAIT = 1;
	[HideInInspector]
	public const int INTERSTITIAL_SHOW_STATE_OPENED = 2;
	[HideInInspector]
	public const int INTERSTITIAL_SHOW_STATE_OPEN_CANCEL = 3;
	[HideInInspector]
	public const int INTERSTITIAL_SHOW_STATE_CLOSE = 4;

	/// <summary>
	/// Video flow: NONE, then LOADED on the load callback, then OPEN_WAIT when shown. WaitOpen
	/// makes that OPEN_CANCEL after 3 seconds, or the close callback makes it CLOSE. UpdateMovie
	/// returns both of those to NONE.
	/// </summary>
	[HideInInspector]
	public const int MOVIE_STATE_NONE = 0;
	[HideInInspector]
	public const int MOVIE_STATE_LOADED = 1;
	[HideInInspector]
	public const int MOVIE_STATE_OPEN_WAIT = 2;
	[HideInInspector]
	public const int MOVIE_STATE_OPENED = 3;
	[HideInInspector]
	public const int MOVIE_STATE_OPEN_CANCEL = 4;
	[HideInInspector]
	public const int MOVIE_STATE_CLOSE = 5;

	[HideInInspector]
	public const int RETURN_LEADER_NONE = 0;
	[HideInInspector]
	public const int RETURN_LEADER_REVIEW = 1;
	[HideInInspector]
	public const int RETURN_LEADER_MOVIE = 2;

	[HideInInspector]
	public const string MAIN_DATA_URL = "http://data.example/tunakoro/tunakoro_main.cgi";
	[HideInInspector]
	public const string SHOP_DATA_URL = "http://data.example/tunakoro/tunakoro_shop.cgi";
	[HideInInspector]
	public const string SOCIAL_DATA_URL = "http://data.example/tunakoro/tunakoro_social.cgi";
	[HideInInspector]
	public const string STORE_SHORT_URL = "http://goo.gl/CAhUiU";

	//-----------------------------------
	//val
	//-----------------------------------
	[HideInInspector]
	public int chapter, money, round;
	[HideInInspector]
	public Camera mainCamera, subOrthCamera, subOrth2Camera, subPersCamera, subPers2Camera;
	[HideInInspector]
	public bool sound, notification;
	[HideInInspector]
	public GameObject container;

	/// <summary>
	/// Current screen. Update's blocks check it in order, so a SetMode made inside an earlier block
	/// lets a later block run in the same frame.
	/// </summary>
	private Mode mode;
	/// <summary>
	/// Frames since the last SetMode. SetMode zeroes it and the end of Update increments it, so
	/// each mode's count == 0 branch is its first-frame setup.
	/// </summary>
	private int count;
	private float time;
	/// <summary>
	/// Mode before the last SetMode. makeGame and game read it to choose between first launch,
	/// returning from a story and returning from a menu.
	/// </summary>
	private Mode preMode;
	private GameObject title, game, dumGame, story, collection, setting, shop, loading;
	private GameObject resourceSprite;
	[HideInInspector]
	public int interstitial_place, movie_type;
	/// <summary>
	/// Set when the app is paused and read on resume to measure the time spent away.
	/// </summary>
	[HideInInspector]
	public DateTime keepScreenTime;
	[HideInInspector]
	public DateTime startTime;
	private float iosPaymentStoreTime;
	private float interstitialReloadTime;
	private float movieReloadTime;
	/// <summary>
	/// Seconds left of the post-close cooldown. UpdateInterstitial clamps it to exactly 0, which
	/// the show check requires.
	/// </summary>
	private float advertisingInterstitialNonTime;
	InterstitialAd interstitial;
	/// <summary>
	/// Set by the SDK failure event and cleared in UpdateInterstitial, which then destroys the
	/// interstitial so the next reload tick builds a new one.
	/// </summary>
	private bool isAdInterstitialFailedToLoad;
	[HideInInspector]
	public int interstitialShowState;
	[HideInInspector]
	public int movieState;
	private int loadingNum;
	private float loadingTime;
	[HideInInspector]
	public int returnLeader;
	/// <summary>
	/// returnMovie and returnMovieWarp are set by EndMovie. While either is true, resuming the app
	/// shows no interstitial.
	/// </summary>
	[HideInInspector]
	public bool isCombothrough, returnMovie, returnMovieWarp;

	[HideInInspector]
	public WWW www;

	[HideInInspector]
	public int debugNum;

	/// <summary>
	/// View handles returned by the icon SDK in SetAdvertisingIcon, used later to toggle
	/// visibility.
	/// </summary>
	private int adViewId0;
	private int adViewId1;

	private bool isDeviceAdvertiseInterstitial = true;

	//access: Instance.value (get)
	private static MainManager instance;
	/// <summary>
	/// Looked up on first access by the scene object name "MainManager" and cached. A scene without
	/// that object makes GetComponent fail on a null reference.
	/// </summary>
	public static MainManager Instance {
		get {
			if (instance == null) {
				instance = GameObject.Find ("MainManager").GetComponent<MainManager> ();
			}
			return instance;
		}
	}

	//-----------------------------------
	//framework
	//-----------------------------------
	// Use this for initialization
	void Start () {
		// Initialises everything in a fixed order: frame rate and tween defaults, the five cameras
		// and container found by name, saved progress, settings, notifications, ads, billing, and
		// the news request.
		Application.targetFrameRate = 60;
		iTween.Defaults.isLocal = true;
		startTime = DateTime.Now;

		// Update's title block creates the title screen on the next frame, because count is still
		// 0.
		mode = Mode.title;

		mainCamera = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		subOrthCamera = GameObject.Find ("SubOrth Camera").GetComponent<Camera> ();
		subOrth2Camera = GameObject.Find ("SubOrth2 Camera").GetComponent<Camera> ();
		subPersCamera = GameObject.Find ("SubPers Camera").GetComponent<Camera> ();
		subPers2Camera = GameObject.Find ("SubPers2 Camera").GetComponent<Camera> ();

		container = GameObject.Find ("Container");

		// Missing keys read as 0, so a fresh install starts at chapter 0, round 0 with no money.
		chapter = PlayerPrefs.GetInt ("chapter");
		money = PlayerPrefs.GetInt ("money");
		round = PlayerPrefs.GetInt ("round");

		// An empty or missing value means on. "1" means on and any other stored text means off.
		// AllReset writes empty strings so that the defaults apply again.
		string sound_str = PlayerPrefs.GetString ("sound");
		if (String.IsNullOrEmpty(sound_str)) {
			sound = true;
		} else {
			sound = sound_str == "1";
		}

		string notification_str = PlayerPrefs.GetString ("notification");
		if (String.IsNullOrEmpty(notification_str)) {
			notification = true;
		} else {
			notification = notification_str == "1";
		}

		//通知初期化
		SA_Singleton<GoogleCloudMessageService>.instance.InitOneSignalNotifications();
		// Clears notifications scheduled at the last pause, since the app is now open.
		SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications ();

		//広告初期化
		StartAdvertisingInterstitial ();
		// Both ad kinds start loading here. The banner and icon ads are created and hidden
		// straight away, and modes reveal them later.
		StartAdvertisingMovie ();
		SetAdvertisingBanner ();
		SetVisibilityAdvertisingBanner (false);
		SetAdvertisingIcon ();
		SetVisibilityAdvertisingIcon (false);
		
		//課金初期化
		GameBillingManager.init ();

        //ニュース取得
        string url = MAIN_DATA_URL + "?chapter=" + chapter + "&OS=" + SystemInfo.operatingSystem.Replace (" ", "*") + "&device=" + SystemInfo.deviceModel.Replace (" ", "*");

        // The request is started here and www is public, so the result is read elsewhere. The
        // parameters are joined with "&" and spaces become "*".
        www = new WWW (url);

        isDeviceAdvertiseInterstitial = IsDeviceAdvertiseInterstitial();
	}

	//Update
	void Update () {

		// Ad state machines advance before the mode blocks, so any SetMode they make through
		// EndInterstitial or EndMovie is handled by the blocks in this same frame.
		UpdateInterstitial ();
		UpdateMovie ();

		//debug
		if (mode == Mode.debug) {
			// Debug screen: shows its UI once. debugNum, set from outside, then either starts play
			// (1) or reloads the first scene (2).
			if (count == 0) {
				debugNum = 0;
				GameObject.Find("TestDebug").transform.FindChild("UI/Main").gameObject.SetActive(true);
				game.SetActive (false);				
			}
			if (debugNum == 1) {
				GameObject.Find("TestDebug").transform.FindChild("UI/Main").gameObject.SetActive(false);
				SetMode (Mode.game);
				Area.Instance.SetMode (Area.Mode.play);
			}
			if (debugNum == 2) {
				Application.LoadLevel(0);
			}
		}

		//In Title
		if (mode == Mode.title) {
			// First title frame: resets the timer and creates the title. Later frames create the
			// loading overlay (frame 1) and set up sound (frame 2).
			if (count == 0) {
				time = 0;
				title = MainInstantiate ("Prefab/Title");
			} else {
				// Only counted from the second frame. Because the loading prefab is created at
				// count 1, it exists before EndTitle can pick makeGame, whose blocks use it.
				time += Time.deltaTime;

				if (count == 1) {
					loading = MainInstantiate ("Prefab/Loading");
					loading.SetActive (false);
				} else if (count == 2) {
					SoundManager.Instance.Init ();
					SoundManager.Instance.SetMute (!sound);
				}

				//すぐに終わらせるとバグる
				if (time >= 3.0f) {
					// After 3 seconds the shared sprite resources are created and EndTitle picks
					// the next mode. The makeGame and epiStory blocks come later in Update, so
					// they start in this same frame.
					resourceSprite = MainInstantiate("Prefab/ResourceSprite");
					EndTitle();
				}
			}
		}

		//ゲーム生成前
		if (mode == Mode.makeGame) {
			// Frame 0 shows the loading overlay unless coming from the title and tears down any
			// existing game and menus. Frame 1 turns off the cameras and builds the game. Frame 2
			// removes the title or prologue story, hides loading and enters game mode.
			if (count == 0) {
				//初回起動でなければローディング表示
				if (preMode != Mode.title) {
					// The loading prefab is created during the title's second frame, so any
					// makeGame reached later finds it.
					loading.SetActive (true);
				}

				//ゲーム生成
				if (game != null) {
					// Stops every running tween before the objects they animate are destroyed.
					iTween.Stop ();
					MainDestroy (game);
					MainDestroy (setting);
					MainDestroy (collection);
					MainDestroy (shop);
					MainDestroy (story);
				}
			} else if (count == 1) {
				EnableCamera (false);
				game = MainInstantiate("Prefab/Game");
			} else if (count == 2) {
				//初回起動の場合はタイトルを削除
				if (preMode == Mode.title) {
					// On first launch EndTitle leaves the title alive for makeGame, so the title
					// stays on screen until the new game exists.
					MainDestroy (title);
				} else if (preMode == Mode.proStory) {
					//ストーリー終了時
					MainDestroy (story);
				}

				//ローディング終了
				loading.SetActive (false);

				// The game block below runs in this same frame with count 0, so the Area is set to
				// ready with no gap.
				SetMode (Mode.game);
			}
		}

		//ストーリーチャプター開始時
		if (mode == Mode.proStory) {
			// Created on frame 1, not 0. The cameras go off, the story plays, and OnCamera turns
			// the cameras back on 0.05 seconds later. Unused assets are released afterwards.
			if (count == 1) {
				EnableCamera (false);
				story = MainInstantiate ("Prefab/Story");
				story.GetComponent<Story> ().Init (chapter, false);
				story.GetComponent<Story> ().SetMode (Story.Mode.play);
				StartCoroutine (OnCamera());
				GC.Collect();
				Resources.UnloadUnusedAssets();
			}
		}

		//In Game
		if (mode == Mode.game) {
			// Coming from makeGame puts the Area in ready. Coming back from a menu resumes play,
			// restarts the BGM and shows the icon ad. GC and asset unloading run on both of the
			// first two frames.
			if (count == 0) {
				EnableCamera (true);
				
				game.SetActive (true);
				
				// Coming from debug or epiStory, neither branch runs, so the Area keeps whatever
				// mode it already has.
				if (preMode == Mode.makeGame) {
					//かんとくおばちゃん視点
					Area area = game.transform.FindChild("Area").GetComponent<Area>();
					area.SetMode (Area.Mode.ready);
				} else if (preMode == Mode.collection || preMode == Mode.setting || preMode == Mode.shop) {
					//ノーマル視点
					Area area = game.transform.FindChild("Area").GetComponent<Area>();
					area.SetMode(Area.Mode.play);
					area.PlayRestartBgmSound();

					SetVisibilityAdvertisingIcon (true);
				}

				GC.Collect();
				Resources.UnloadUnusedAssets();
			} else if (count == 1) {
				GC.Collect();
				Resources.UnloadUnusedAssets();
			}
		}

		//エピローグストーリー開始時(ゲーム失敗時)
		if (mode == Mode.epiStory) {
			// Reached after the chapter's game is over. The epilogue story replaces the game,
			// which is destroyed here rather than hidden.
			if (count == 0) {
				EnableCamera (false);
				story = MainInstantiate ("Prefab/Story");
				story.GetComponent<Story> ().Init (chapter, true);
				story.GetComponent<Story> ().SetMode (Story.Mode.play);
				StartCoroutine (OnCamera());
				MainDestroy(game);
				GC.Collect();
				Resources.UnloadUnusedAssets();
			}
		}

		//yタウンページ
		if (mode == Mode.collection) {
			// The collection, setting and shop blocks share a pattern. Frame 0 creates the screen
			// with zero x-scale and hides the icon ad. Frame 1 gives it full scale and deactivates
			// the game, which stays built underneath for the End*ToGame methods.
			if (count == 0) {
				collection = MainInstantiate("Prefab/Collection");
				collection.transform.FindChild ("UI").GetComponent<Canvas> ().worldCamera	= mainCamera;
				collection.transform.localScale = new Vector3 (0, 1, 1);

				SetVisibilityAdvertisingIcon (false);
			} else if (count == 1) {
				collection.transform.localScale = Vector3.one;
				game.SetActive (false);

				GC.Collect();
				Resources.UnloadUnusedAssets();
			}
		}

		//突撃隣のトンから
		if (mode == Mode.setting) {
			if (count == 0) {
				setting = MainInstantiate("Prefab/Setting");
				setting.transform.FindChild ("UI").GetComponent<Canvas> ().worldCamera = mainCamera;
				setting.transform.localScale = new Vector3 (0, 1, 1);

				SetVisibilityAdvertisingIcon (false);
			} else if (count == 1) {
				setting.transform.localScale = Vector3.one;
				game.SetActive (false);

				GC.Collect();
				Resources.UnloadUnusedAssets();
			}

		}
		//食材貯金箱
		if (mode == Mode.shop) {
			if (count == 0) {
				shop = MainInstantiate("Prefab/Shop");
				shop.transform.FindChild ("UI").GetComponent<Canvas> ().worldCamera = mainCamera;
				shop.transform.localScale = new Vector3 (0, 1, 1);
				
				SetVisibilityAdvertisingIcon (false);
			} else if (count == 1) {
				shop.transform.localScale = Vector3.one;
				game.SetActive (false);
				
				GC.Collect();
				Resources.UnloadUnusedAssets();
			}
		}

		// Animates the loading dots while the overlay is visible. Every 0.2 seconds loadingNum
		// goes 0,1,2,3,0 and dot i shows when i < loadingNum, so 0, 1, 2, then 3 dots appear.
		if (loading && loading.activeSelf) {
			loadingTime -= Time.deltaTime;
			if (loadingTime <= 0.0f) {
				loadingTime = 0.2f;

				loadingNum = (loadingNum + 1) % 4;
				for (int i = 0; i < 3; i++) {
					loading.transform.FindChild ("UI/LoadingDot" + i + "(Text)").gameObject.SetActive (i < loadingNum);
				}
			}
		}

		// Incremented even when a block above called SetMode, so a mode whose block came earlier
		// in Update sees count 1 on its next frame.
		count ++;
	}

	public Mode GetMode () {
		return mode;
	}

	/// <summary>
	/// Records the previous mode and restarts the frame counter, so the new mode's count == 0 setup
	/// runs in the next block that checks it in this Update, or on the next frame.
	/// </summary>
	public void SetMode (Mode mode) {
		preMode = this.mode;
		this.mode = mode;
		count = 0;
	}

	//ゲームオブジェクト生成
	public GameObject MainInstantiate (string resourcePass) {
		// Loads the prefab by Resources path and returns null if it is missing, so callers that
		// chain GetComponent need the path to exist.
		GameObject preObj = (GameObject) Resources.Load (resourcePass);
		if (preObj != null) {
			GameObject obj = Instantiate (preObj) as GameObject;
			obj.transform.SetParent (container.transform);
			// Copying the prefab name removes Unity's "(Clone)" suffix, so "Prefab/Title" gives an
			// object named "Title" that name lookups can find.
			obj.name = preObj.name;
			return obj;
		}
		return null;
	}

	//ゲームオブジェクト削除
	public void MainDestroy (GameObject obj) {
		// Null is accepted, so teardown can call this on screens that were never created.
		if (obj != null) {
			Destroy (obj);
		}
	}

	//スマートフォンか
	public bool IsSmartphone () {
		// True only for the Android and iOS players. The editor and desktop builds return false.
		if (Application.platform == RuntimePlatform.Android) {
			return true;
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return true;
		}
		return false;
	}

	//タイトル終了し遷移(ストーリー、ゲーム、エピローグ)
	public void EndTitle () {
		// Progress keys hold the round number plus one once a step is done, so "> round" means
		// done in this round. Example: round 0 with proStory3 = 1 and game3 = 0 goes to makeGame.
		bool isStory = PlayerPrefs.GetInt ("proStory" + chapter) > round;
		if (isStory) {
			// Prologue and game both done means only the epilogue is left. The title is destroyed
			// here, because only the makeGame path removes it later.
			bool isGame = PlayerPrefs.GetInt ("game" + chapter) > round;
			if (isGame) {
				MainDestroy (title);
				SetMode (Mode.epiStory);
			} else {
				SetMode (Mode.makeGame);
			}
		} else {
			MainDestroy (title);
			SetMode (Mode.proStory);
		}
	}

	//設定終了ゲーム遷移
	public void EndSettingToGame () {
		// Destroys the menu and shows the game again. The game block, seeing preMode setting,
		// resumes play and restarts the BGM.
		MainDestroy (setting);
		game.SetActive (true);
		SetMode (Mode.game);
	}

	//yタウンページ終了ゲーム遷移
	public void EndCollectionToGame () {
		MainDestroy (collection);
		game.SetActive (true);
		SetMode (Mode.game);
	}

	//食材貯金箱終了ゲーム遷移
	public void EndShopToGame () {
		MainDestroy (shop);
		game.SetActive (true);
		SetMode (Mode.game);
	}

	
	//ストーリー、エピローグ終了時遷移
	public void EndProStory () {
		// Marks the prologue as seen for this round, so EndTitle skips it next time.
		PlayerPrefs.SetInt ("proStory" + chapter, round + 1);
		SetMode (Mode.makeGame);
	}

	/// <summary>
	/// Marks the epilogue, moves to the next chapter and clears per-run progress. The story is
	/// destroyed first, because proStory creates a new one.
	/// </summary>
	public void EndEpiStory () {
		PlayerPrefs.SetInt ("epiStory" + chapter, round + 1);
		MainDestroy (story);

		//新しいチャプターにする
		if (chapter == MAX_CHAPTER) {
			// Wrap-around: after chapter 9 play goes back to chapter 0 in round + 1. Keys saved as
			// 1 in round 0 are then no longer greater than round, so every story plays again.
			chapter = 0;
			round ++;
			PlayerPrefs.SetInt ("round", round);
		} else {
			chapter ++;
		}
		// Saved whether or not the chapter wrapped. round is saved only on wrap, the only place it
		// changes.
		PlayerPrefs.SetInt ("chapter", chapter);

		SetMode (Mode.proStory);
		ResetGame ();
	}

	//ストーリー(s、e)キャラクター貯金箱
	public void StartCollectionStory (int chapter, bool epi) {
		// Plays a chosen chapter's prologue (epi false) or epilogue (epi true) over the collection
		// screen without changing mode. EndCollectionStory undoes it.
		EnableCamera (false);
		story = MainInstantiate ("Prefab/Story");
		story.GetComponent<Story> ().Init (chapter, epi);
		story.GetComponent<Story> ().SetMode (Story.Mode.play);
		StartCoroutine (OnCamera());
	}

	/// <summary>
	/// Reactivates the collection and swaps any story audio for the menu BGM.
	/// </summary>
	public void EndCollectionStory () {
		MainDestroy (story);
		collection.SetActive (true);
		
		SoundManager.Instance.StopBGM ();
		SoundManager.Instance.StopSE ();
		SoundManager.Instance.PlayBGM (SoundManager.bgm.BGM_MENU);
	}

	//ストーリー(s、e)設定いまから
	public void StartSettingStory () {
		EnableCamera (false);
		story = MainInstantiate ("Prefab/Story");
		story.GetComponent<Story> ().InitSettingManual ();
		story.GetComponent<Story> ().SetMode (Story.Mode.play);
		StartCoroutine (OnCamera());
	}

	/// <summary>
	/// Counterpart to StartSettingStory: removes the manual story, reactivates the setting screen
	/// and restores the menu BGM.
	/// </summary>
	public void EndSettingStory () {
		MainDestroy (story);
		setting.SetActive (true);

		SoundManager.Instance.StopBGM ();
		SoundManager.Instance.StopSE ();
		SoundManager.Instance.PlayBGM (SoundManager.bgm.BGM_MENU);
	}

	/// <summary>
	/// The cameras stay off for 0.05 seconds after a story is created, then come back on.
	/// </summary>
	private IEnumerator OnCamera () {
		yield return new WaitForSeconds(0.05f);
		EnableCamera (true);
	}

	//新しいゲーム初期化(メーター、おおもの、ais)
	public void ResetGame () {
		// Clears only the in-run values. Chapter, round, money and upgrade levels are kept.
		PlayerPrefs.SetFloat ("meter", 0.0f);
		PlayerPrefs.SetInt ("lastBaggage", 0);
		PlayerPrefs.SetString ("dropList", string.Empty);
		PlayerPrefs.SetFloat ("nextBaggageMeter", 0.0f);
		PlayerPrefs.SetFloat ("feverTime", 0.0f);
		PlayerPrefs.SetString ("lotterySaleLastTime", string.Empty);
		PlayerPrefs.SetInt ("combo", 0);
	}

	//カメラのオンオフ
	public void EnableCamera (bool enable) {
		// All five scene cameras are toggled together.
		mainCamera.enabled = enable;
		subPersCamera.enabled = enable;
		subPers2Camera.enabled = enable;
		subOrthCamera.enabled = enable;
		subOrth2Camera.enabled = enable;
	}

	//スクリーンを離れた場合
	void OnApplicationPause (bool pauseStatus) {
		// Pausing stores the time, pauses the game if it is in play, and may schedule a
		// notification. Resuming cancels notifications and may show an interstitial.
		if (pauseStatus) {
			keepScreenTime = DateTime.Now;

			// area.S() is called only when the current mode is game.
			if (mode == Mode.game && game) {
				//ゲームモードのポーズ
				Area area = game.transform.FindChild ("Area").GetComponent<Area>();
				if (area) {
					area.S();
				}
			}

			if (notification && game) {
				Area area = game.transform.FindChild ("Area").GetComponent<Area>();
				if (area) {
					//ローカル通知
					int pushTime = area.GetPushTime();
					// 0 means nothing to notify. In game mode active play always notifies. Other
					// game states and the menus notify only when pushTime is at least 300.
					if (pushTime != 0) {
						bool isPush = false;
						switch (mode) {
						case Mode.game:
							if (area.GetMode() == Area.Mode.play) {
								isPush = true;
							} else if (pushTime >= KEEP_MAX_SCREEN_TIME) {
								//ゲームモードのポーズ以外で、表示から5分以上だったら通知
								isPush = true;
							}
							break;
						case Mode.collection:
						case Mode.setting:
						case Mode.shop:
							if (pushTime >= KEEP_MAX_SCREEN_TIME) {
								//ゲームモードのポーズ以外で、表示から5分以上だったら通知
								isPush = true;
							}
							break;
						}
						if (isPush) {
							ScheduleLocalNotification(pushTime);
						}
					}
				}
			}
		} else {
			bool isFade = false;
			// Returning from a rewarded video shows no interstitial, since EndMovie already set
			// makeGame.
			if (returnMovie || returnMovieWarp) {

			} else {
				//広告タイミング
				switch (mode) {
				case Mode.game:
					Area area = game.transform.FindChild ("Area").GetComponent<Area>();
					// An Area in play is paused and gets an ad. Otherwise an ad needs 300 seconds
					// or more away. Example: 301 seconds away in the shop shows one, 120 does not.
					if (area.GetMode () == Area.Mode.play) {
						//ゲームモードのポーズ
						isFade = true;
						area.SetMode(Area.Mode.pause);
					} else if ((DateTime.Now - keepScreenTime).TotalSeconds >= KEEP_MAX_SCREEN_TIME) {
						//ゲームモードのポーズ以外で、表示から5分以上だったら広告
						isFade = true;
					}
					break;
				case Mode.collection:
				case Mode.setting:
				case Mode.shop:
					// Menus show an ad only after a five-minute absence.
					if ((DateTime.Now - keepScreenTime).TotalSeconds >= KEEP_MAX_SCREEN_TIME) {
						//ゲームモードのポーズ以外で、表示から5分以上だったら広告
						isFade = true;
					}
					break;
				}
			}

			//ローカル通知キャンセル
			SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications ();

			// Whether or not the ad can be shown, EndInterstitial for this place calls
			// SetMode(makeGame), so the game is rebuilt after it.
			if (isFade) {
				ShowAdvertisingInterstitial (INTERSTITIAL_PLACE_DID_BECOME_ACTIVE);
			}
		}
	}

	//公開時、全ての値初期化
	public void AllReset() {
		// Writes a fresh save: every progress, purchase, tutorial and lottery key, then the cached
		// fields, so play restarts at chapter 0, round 0.
		PlayerPrefs.SetInt ("chapter", 0);
		PlayerPrefs.SetInt ("money", 0);
		PlayerPrefs.SetFloat ("meter", 0.0f);
		PlayerPrefs.SetInt ("motorLevel", 0);
		PlayerPrefs.SetInt ("oilLevel", 0);
		PlayerPrefs.SetInt ("cageLevel", 0);
		PlayerPrefs.SetInt ("lastBaggage", 0);
		PlayerPrefs.SetString ("dropList", string.Empty);
		// Chapters run 0 to MAX_CHAPTER inclusive, so SettingData.collectionBooksList needs at
		// least 10 entries.
		for (int i = 0; i <= MAX_CHAPTER; i++) {
			PlayerPrefs.SetInt ("proStory" + i, 0);
			PlayerPrefs.SetInt ("game" + i, 0);
			PlayerPrefs.SetInt ("epiStory" + i, 0);
			PlayerPrefs.SetInt ("social" + i, 0);
			for (int j = 0; j < SettingData.collectionBooksList[i].Length; j++) {
				// Book keys combine chapter and index as chapter*100+index, e.g. chapter 3, book 7
				// gives 307. The keys stay distinct only while a chapter has fewer than 100 books.
				int bookNo = i * 100 + j;
				PlayerPrefs.SetInt ("book" + bookNo, 0);
				PlayerPrefs.SetInt ("bookIn" + bookNo, 0);
			}
		}
		for (int i = 0; i <= MAX_CHAPTER; i++) {
			PlayerPrefs.SetInt ("proStory_money" + i, 0);
			PlayerPrefs.SetInt ("epiStory_money" + i, 0);
			for (int j = 0; j < SettingData.collectionBooksList[i].Length; j++) {
				int bookNo = i * 100 + j;
				PlayerPrefs.SetInt ("book_money" + bookNo, 0);
			}
		}
		for (int i = 0; i < SettingData.collectionGoodsList.Length; i++) {
			PlayerPrefs.SetInt ("item" + i, 0);
			PlayerPrefs.SetInt ("item_money" + i, 0);
		}
		// 17 fire and 17 water subjugation entries are reset.
		for (int i = 0; i < 17; i++) {
			PlayerPrefs.SetInt ("monsterFireSubjugation" + i, 0);
		}
		for (int i = 0; i < 17; i++) {
			PlayerPrefs.SetInt ("monsterWaterSubjugation" + i, 0);
		}
		PlayerPrefs.SetInt ("isReview", 0);
		PlayerPrefs.SetFloat ("nextBaggageMeter", 0.0f);
		PlayerPrefs.SetFloat ("feverTime", 0.0f);
		PlayerPrefs.SetString ("date", string.Empty);
		PlayerPrefs.SetInt ("round", 0);
		PlayerPrefs.SetInt ("combo", 0);
		PlayerPrefs.SetInt ("separateSuccessNum", 0);
		PlayerPrefs.SetInt ("shareNum", 0);
		PlayerPrefs.SetString ("lotterySaleLastTime", string.Empty);
		PlayerPrefs.SetString ("lotteryReviewLastTime", string.Empty);
		PlayerPrefs.SetString ("lotteryAdverLastTime", string.Empty);
		PlayerPrefs.SetString ("lotteryWarpLastTime", string.Empty);
		PlayerPrefs.SetInt ("postingShare", 0);
		PlayerPrefs.SetFloat ("lotterySaleRestInMinuteTime", 0.0f);
		PlayerPrefs.SetFloat ("lotterySaleLeaderRestInMinuteTime", 0.0f);
		PlayerPrefs.SetFloat ("lotteryReviewRestInMinuteTime", 0.0f);
		PlayerPrefs.SetFloat ("lotteryAdverRestInMinuteTime", 0.0f);
		PlayerPrefs.SetFloat ("lotteryWarpRestInMinuteTime", 0.0f);
		// Empty strings make Start treat sound and notifications as on again.
		PlayerPrefs.SetString ("sound", string.Empty);
		PlayerPrefs.SetString ("notification", string.Empty);
		PlayerPrefs.SetInt ("tutorialFlickBaggage", 0);
		PlayerPrefs.SetInt ("tutorialFlick", 0);
		PlayerPrefs.SetInt ("tutorialCage", 0);
		PlayerPrefs.SetInt ("tutorialFever", 0);
		PlayerPrefs.SetInt ("tutorialRemodel", 0);
		// Also reset in memory, since the fields are what Update and EndTitle read.
		money = 0;
		chapter = 0;
		round = 0;
	}

	//データ取得
	private void LogPlayerPrefs () {
		// Logs the save as PlayerPrefs statements in the same form SetDebugPlayerPrefs uses, so a
		// logged state can be pasted back to reproduce it.
		string debugStr = string.Empty;
		debugStr += "PlayerPrefs.SetInt (\"chapter\", " + PlayerPrefs.GetInt ("chapter") + ");\n";
		debugStr += "PlayerPrefs.SetInt (\"money\", " + PlayerPrefs.GetInt ("money") + ");\n";
		debugStr += "PlayerPrefs.SetFloat (\"meter\", " + PlayerPrefs.GetFloat ("meter") + "f);\n";
		debugStr += "PlayerPrefs.SetInt (\"motorLevel\", " + PlayerPrefs.GetInt ("motorLevel") + ");\n";
		debugStr += "PlayerPrefs.SetInt (\"oilLevel\", " + PlayerPrefs.GetInt ("oilLevel") + ");\n";
		debugStr += "PlayerPrefs.SetInt (\"cageLevel\", " + PlayerPrefs.GetInt ("cageLevel") + ");\n";
		debugStr += "PlayerPrefs.SetInt (\"lastBaggage\", " + PlayerPrefs.GetInt ("lastBaggage") + ");\n";
		debugStr += "PlayerPrefs.SetString (\"dropList\", \"" + PlayerPrefs.GetString ("dropList") + "\");\n";
		for (int i = 0; i <= MAX_CHAPTER; i++) {
			debugStr += "PlayerPrefs.SetInt (\"proStory" + i + "\", " + PlayerPrefs.GetInt ("proStory" + i) + ");\n";
			debugStr += "PlayerPrefs.SetInt (\"game"     + i + "\", " + PlayerPrefs.GetInt ("game" + i)     + ");\n";
			debugStr += "PlayerPrefs.SetInt (\"epiStory" + i + "\", " + PlayerPrefs.GetInt ("epiStory" + i) + ");\n";
			debugStr += "PlayerPrefs.SetInt (\"social"  + i + "\", " + PlayerPrefs.GetInt ("social" + i)  + ");\n";
		}
		for (int i = 0; i < 26; i++) {
			debugStr += "PlayerPrefs.SetInt (\"item"      + i + "\", " + PlayerPrefs.GetInt ("item" + i)      + ");\n";
		}
		for (int i = 0; i < 17; i++) {
			debugStr += "PlayerPrefs.SetInt (\"monsterFireSubjugation"      + i + "\", " + PlayerPrefs.GetInt ("monsterFireSubjugation" + i)      + ");\n";
		}
		for (int i = 0; i < 17; i++) {
			debugStr += "PlayerPrefs.SetInt (\"monsterWaterSubjugation"      + i + "\", " + PlayerPrefs.GetInt ("monsterWaterSubjugation" + i)      + ");\n";
		}
		debugStr += "PlayerPrefs.SetInt (\"isReview\", " + PlayerPrefs.GetInt ("isReview") + ");\n";
		debugStr += "PlayerPrefs.SetFloat (\"nextBaggageMeter\", " + PlayerPrefs.GetFloat ("nextBaggageMeter") + "f);\n";
		debugStr += "PlayerPrefs.SetFloat (\"feverTime\", " + PlayerPrefs.GetFloat ("feverTime") + "f);\n";
		// The date line writes an expression that evaluates to the current time, not the stored
		// value.
		debugStr += "PlayerPrefs.SetString (\"date\", System.DateTime.Now.ToString ());\n";
		debugStr += "PlayerPrefs.SetInt (\"round\", " + PlayerPrefs.GetInt ("round") + ");\n";
		debugStr += "PlayerPrefs.SetInt (\"combo\", " + PlayerPrefs.GetInt ("combo") + ");\n";
		debugStr += "PlayerPrefs.SetInt (\"separateSuccessNum\", " + PlayerPrefs.GetInt ("separateSuccessNum") + ");\n";
		debugStr += "PlayerPrefs.SetInt (\"shareNum\", " + PlayerPrefs.GetInt ("shareNum") + ");\n";
		debugStr += "PlayerPrefs.SetString (\"lotterySaleLastTime\", \"" + PlayerPrefs.GetString ("lotterySaleLastTime") + "\");\n";
		debugStr += "PlayerPrefs.SetString (\"lotteryReviewLastTime\", \"" + PlayerPrefs.GetString ("lotteryReviewLastTime") + "\");\n";
		debugStr += "PlayerPrefs.SetString (\"lotteryAdverLastTime\", \"" + PlayerPrefs.GetString ("lotteryAdverLastTime") + "\");\n";
		debugStr += "PlayerPrefs.SetString (\"lotteryWarpLastTime\", \"" + PlayerPrefs.GetString ("lotteryWarpLastTime") + "\");\n";
		debugStr += "PlayerPrefs.SetInt (\"postingShare\", " + PlayerPrefs.GetInt ("postingShare") + ");\n";
		debugStr += "PlayerPrefs.SetFloat (\"lotterySaleRestInMinuteTime\", " + PlayerPrefs.GetFloat ("lotterySaleRestInMinuteTime") + "f);\n";
		debugStr += "PlayerPrefs.SetFloat (\"lotterySaleLeaderRestInMinuteTime\", " + PlayerPrefs.GetFloat ("lotterySaleLeaderRestInMinuteTime") + "f);\n";
		debugStr += "PlayerPrefs.SetFloat (\"lotteryReviewRestInMinuteTime\", " + PlayerPrefs.GetFloat ("lotteryReviewRestInMinuteTime") + "f);\n";
		debugStr += "PlayerPrefs.SetFloat (\"lotteryAdverRestInMinuteTime\", " + PlayerPrefs.GetFloat ("lotteryAdverRestInMinuteTime") + "f);\n";
		debugStr += "PlayerPrefs.SetFloat (\"lotteryWarpRestInMinuteTime\", " + PlayerPrefs.GetFloat ("lotteryWarpRestInMinuteTime") + "f);\n";
		debugStr += "PlayerPrefs.SetString (\"sound\", \"" + PlayerPrefs.GetString ("sound") + "\");\n";
		debugStr += "PlayerPrefs.SetString (\"notification\", \"" + PlayerPrefs.GetString ("notification") + "\");\n";
		debugStr += "PlayerPrefs.SetInt (\"tutorialFlickBaggage\", " + PlayerPrefs.GetInt ("tutorialFlickBaggage") + ");\n";
		debugStr += "PlayerPrefs.SetInt (\"tutorialFlick\", " + PlayerPrefs.GetInt ("tutorialFlick") + ");\n";
		debugStr += "PlayerPrefs.SetInt (\"tutorialCage\", " + PlayerPrefs.GetInt ("tutorialCage") + ");\n";
		debugStr += "PlayerPrefs.SetInt (\"tutorialFever\", " + PlayerPrefs.GetInt ("tutorialFever") + ");\n";
		debugStr += "PlayerPrefs.SetInt (\"tutorialRemodel\", " + PlayerPrefs.GetInt ("tutorialRemodel") + ");\n";
		Debug.Log (debugStr);
	}

	//データ設定
	private void SetDebugPlayerPrefs () {
		// Writes a fixed save: chapters 0 to 3 complete and chapter 4's prologue seen in round 0,
		// with tutorials marked. From this save EndTitle sees proStory4 = 1 > 0 and game4 = 0, and
		// goes to makeGame.
		PlayerPrefs.SetInt ("chapter", 4);
		PlayerPrefs.SetInt ("money", 146473364);
		PlayerPrefs.SetFloat ("meter", 0.0f);
		PlayerPrefs.SetInt ("motorLevel", 0);
		PlayerPrefs.SetInt ("oilLevel", 0);
		PlayerPrefs.SetInt ("cageLevel", 0);
		PlayerPrefs.SetInt ("lastBaggage", 0);
		PlayerPrefs.SetString ("dropList", string.Empty);
		PlayerPrefs.SetInt ("proStory0", 1);
		PlayerPrefs.SetInt ("game0", 1);
		PlayerPrefs.SetInt ("epiStory0", 1);
		PlayerPrefs.SetInt ("social0", 0);
		PlayerPrefs.SetInt ("proStory1", 1);
		PlayerPrefs.SetInt ("game1", 1);
		PlayerPrefs.SetInt ("epiStory1", 1);
		PlayerPrefs.SetInt ("social1", 0);
		PlayerPrefs.SetInt ("proStory2", 1);
		PlayerPrefs.SetInt ("game2", 1);
		PlayerPrefs.SetInt ("epiStory2", 1);
		PlayerPrefs.SetInt ("social2", 0);
		PlayerPrefs.SetInt ("proStory3", 1);
		PlayerPrefs.SetInt ("game3", 1);
		PlayerPrefs.SetInt ("epiStory3", 1);
		PlayerPrefs.SetInt ("social3", 0);
		PlayerPrefs.SetInt ("proStory4", 1);
		PlayerPrefs.SetInt ("game4", 0);
		PlayerPrefs.SetInt ("epiStory4", 0);
		PlayerPrefs.SetInt ("social4", 0);
		PlayerPrefs.SetInt ("proStory5", 0);
		PlayerPrefs.SetInt ("game5", 0);
		PlayerPrefs.SetInt ("epiStory5", 0);
		PlayerPrefs.SetInt ("social5", 0);
		PlayerPrefs.SetInt ("proStory6", 0);
		PlayerPrefs.SetInt ("game6", 0);
		PlayerPrefs.SetInt ("epiStory6", 0);
		PlayerPrefs.SetInt ("social6", 0);
		PlayerPrefs.SetInt ("proStory7", 0);
		PlayerPrefs.SetInt ("game7", 0);
		PlayerPrefs.SetInt ("epiStory7", 0);
		PlayerPrefs.SetInt ("social7", 0);
		PlayerPrefs.SetInt ("proStory8", 0);
		PlayerPrefs.SetInt ("game8", 0);
		PlayerPrefs.SetInt ("epiStory8", 0);
		PlayerPrefs.SetInt ("social8", 0);
		PlayerPrefs.SetInt ("proStory9", 0);
		PlayerPrefs.SetInt ("game9", 0);
		PlayerPrefs.SetInt ("epiStory9", 0);
		PlayerPrefs.SetInt ("social9", 0);
		PlayerPrefs.SetInt ("item0", 1);
		PlayerPrefs.SetInt ("item1", 1);
		PlayerPrefs.SetInt ("item2", 1);
		PlayerPrefs.SetInt ("item3", 1);
		PlayerPrefs.SetInt ("item4", 0);
		PlayerPrefs.SetInt ("item5", 0);
		PlayerPrefs.SetInt ("item6", 0);
		PlayerPrefs.SetInt ("item7", 0);
		PlayerPrefs.SetInt ("item8", 0);
		PlayerPrefs.SetInt ("item9", 0);
		PlayerPrefs.SetInt ("item10", 0);
		PlayerPrefs.SetInt ("item11", 0);
		PlayerPrefs.SetInt ("item12", 0);
		PlayerPrefs.SetInt ("item13", 0);
		PlayerPrefs.SetInt ("item14", 0);
		PlayerPrefs.SetInt ("item15", 0);
		PlayerPrefs.SetInt ("item16", 0);
		PlayerPrefs.SetInt ("item17", 0);
		PlayerPrefs.SetInt ("item18", 0);
		PlayerPrefs.SetInt ("item19", 0);
		PlayerPrefs.SetInt ("item20", 0);
		PlayerPrefs.SetInt ("item21", 0);
		PlayerPrefs.SetInt ("item22", 0);
		PlayerPrefs.SetInt ("item23", 0);
		PlayerPrefs.SetInt ("item24", 0);
		PlayerPrefs.SetInt ("item25", 0);
		PlayerPrefs.SetInt ("item26", 0);
		PlayerPrefs.SetInt ("item27", 0);
		PlayerPrefs.SetInt ("item28", 0);
		PlayerPrefs.SetInt ("item29", 0);
		PlayerPrefs.SetInt ("item30", 0);
		PlayerPrefs.SetInt ("item31", 0);
		PlayerPrefs.SetInt ("item32", 0);
		PlayerPrefs.SetInt ("item33", 0);
		PlayerPrefs.SetInt ("item34", 0);
		PlayerPrefs.SetInt ("item35", 0);
		PlayerPrefs.SetInt ("item36", 0);
		PlayerPrefs.SetInt ("item37", 0);
		PlayerPrefs.SetInt ("item38", 0);
		PlayerPrefs.SetInt ("item39", 0);
		PlayerPrefs.SetInt ("item40", 0);
		PlayerPrefs.SetInt ("item41", 0);
		PlayerPrefs.SetInt ("item42", 0);
		PlayerPrefs.SetInt ("item43", 0);
		PlayerPrefs.SetInt ("item44", 0);
		PlayerPrefs.SetInt ("item45", 0);
		PlayerPrefs.SetInt ("item46", 0);
		PlayerPrefs.SetInt ("item47", 0);
		PlayerPrefs.SetInt ("item48", 0);
		PlayerPrefs.SetInt ("item49", 0);
		PlayerPrefs.SetInt ("isReview", 1);
		PlayerPrefs.SetFloat ("nextBaggageMeter", 0.0f);
		PlayerPrefs.SetFloat ("feverTime", 0.0f);
		PlayerPrefs.SetString ("date", System.DateTime.Now.ToString ());
		PlayerPrefs.SetInt ("round", 0);
		PlayerPrefs.SetInt ("combo", 0);
		PlayerPrefs.SetInt ("separateSuccessNum", 0);
		PlayerPrefs.SetInt ("shareNum", 0);
		PlayerPrefs.SetString ("lotterySaleLastTime", string.Empty);
		PlayerPrefs.SetString ("lotteryReviewLastTime", "9/7/2015 1:05:10 PM");
		PlayerPrefs.SetString ("lotteryAdverLastTime", "9/7/2015 1:05:25 PM");
		PlayerPrefs.SetString ("lotteryWarpLastTime", "9/7/2015 1:05:42 PM");
		PlayerPrefs.SetInt ("postingShare", 0);
		PlayerPrefs.SetFloat ("lotterySaleRestInMinuteTime", 0.0f);
		PlayerPrefs.SetFloat ("lotterySaleLeaderRestInMinuteTime", 0.0f);
		PlayerPrefs.SetFloat ("lotteryReviewRestInMinuteTime", 0.0f);
		PlayerPrefs.SetFloat ("lotteryAdverRestInMinuteTime", 0.0f);
		PlayerPrefs.SetFloat ("lotteryWarpRestInMinuteTime", 0.0f);
		PlayerPrefs.SetString ("sound", string.Empty);
		PlayerPrefs.SetString ("notification", string.Empty);
		PlayerPrefs.SetInt ("tutorialFlickBaggage", 2);
		PlayerPrefs.SetInt ("tutorialFlick", 2);
		PlayerPrefs.SetInt ("tutorialCage", 2);
		PlayerPrefs.SetInt ("tutorialFever", 2);
		PlayerPrefs.SetInt ("tutorialRemodel", 2);
	}

	//imobile　モードジャンル広告
	public void SetAdvertisingIcon () {
		// Icon positions are laid out for a 1080x1920 reference screen: x of 10 and 820, y of 640.
		int width1 = 10;
		int width2 = 820;
		int height = 640;
		
		// Scale factors of the real screen against the reference. The smaller one is used for all
		// coordinates, so the layout fits and is centred on the longer axis.
		float rateScreenSizeToViewSize = (1.0f * Screen.width	/ 1080.0f);
		float rateScreenSizeToViewSize2 = (1.0f * Screen.height	/ 1920.0f);

		if (rateScreenSizeToViewSize >= rateScreenSizeToViewSize2) {
			// Wider than the reference: x is shifted by half the extra width. Example, 1080x1600:
			// rates 1.0 and 0.8333, addValue (0.1667*1080/2) = 90, x values 8+90 = 98 and 683+90 =
			// 773, y 533, before density conversion.
			int addValue = (int)((rateScreenSizeToViewSize - rateScreenSizeToViewSize2) * 1080.0f / 2.0f);
			width1 = getDensitySize ((int)(width1 * rateScreenSizeToViewSize2) + addValue);
			width2 = getDensitySize ((int)(width2 * rateScreenSizeToViewSize2) + addValue);
			height = getDensitySize ((int)(height * rateScreenSizeToViewSize2));
		} else {
			// Taller than the reference: y is shifted by half the extra height in reference units.
			// The x values only scale.
			int addValue = (int)((rateScreenSizeToViewSize2 - rateScreenSizeToViewSize) * 1920.0f / 2.0f);
			width1 = getDensitySize ((int)(width1 * rateScreenSizeToViewSize));
			width2 = getDensitySize ((int)(width2 * rateScreenSizeToViewSize));
			height = getDensitySize ((int)(height * rateScreenSizeToViewSize) + addValue);
		}

		// The plugin is registered and started for the spot before any view is shown.
		IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_ICON_PID, IMOBILE_ICON_MID, IMOBILE_ICON_SID);
		IMobileSdkAdsUnityPlugin.start(IMOBILE_ICON_SID);
		
		IMobileIconParams iconParams = new IMobileIconParams();
		iconParams.iconNumber = 1;
		iconParams.iconTitleFontColor = "#000000";
		iconParams.iconTitleShadowEnable = false;
		
		// Two one-icon views, one at each x. Their ids are kept for SetVisibilityAdvertisingIcon.
		adViewId0 = IMobileSdkAdsUnityPlugin.show(IMOBILE_ICON_SID, IMobileSdkAdsUnityPlugin.AdType.ICON, width1, height, iconParams);
		adViewId1 = IMobileSdkAdsUnityPlugin.show(IMOBILE_ICON_SID, IMobileSdkAdsUnityPlugin.AdType.ICON, width2, height, iconParams);
	}
	public void SetVisibilityAdvertisingIcon (bool visible) {
		IMobileSdkAdsUnityPlugin.setVisibility (adViewId0, false);
		IMobileSdkAdsUnityPlugin.setVisibility (adViewId1, visible);
	}


	/// <summary>
	/// Created in SetAdvertisingBanner. SetVisibilityAdvertisingBanner needs that call to have run
	/// first, because it dereferences this field.
	/// </summary>
	BannerView bannerView;
	//admob　バナー広告
	public void SetAdvertisingBanner () {
		
		// Create a 320x50 banner at the bottom of the screen.
		bannerView = new BannerView(ADMOB_BANNER_ID, AdSize.Banner, AdPosition.Bottom);
		
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		
		// Load the banner with the request.
		bannerView.LoadAd(request);
	}
	public void SetVisibilityAdvertisingBanner (bool visible) {
		if (visible) {
			this.bannerView.Show ();
		} else {
			this.bannerView.Hide ();
		}
	}


	//admob　インタースティシャル広告(一番上のシーンでもオーケー)
	public void StartAdvertisingInterstitial () {
		// Each call builds a new ad object and subscribes to it. Callers destroy the previous one
		// first, so handlers are not left on an old object.
		interstitial = new InterstitialAd (ADMOB_INTERSTITIAL_ID);

		// The handlers only record state. UpdateInterstitial acts on it on the next Update.
		interstitial.AdLoaded			+= new EventHandler<System.EventArgs> (HandleAdInterstitialLoaded);
		interstitial.AdFailedToLoad		+= new EventHandler<AdFailedToLoadEventArgs> (HandleAdInterstitialFailedToLoad);
		interstitial.AdOpened			+= new EventHandler<System.EventArgs> (HandleAdInterstitialOpened);
		interstitial.AdClosed			+= new EventHandler<System.EventArgs> (HandleAdInterstitialClosed);
		
		// Create an empty ad request.
		AdRequest request;
		
		request = new AdRequest.Builder().Build();
		
		// Load the interstitial with the request.
		interstitial.LoadAd(request);
	}
	
	//インタースティシャル広告を表示する
	public void ShowAdvertisingInterstitial (int interstitial_place) {
		// Stored before the check, so EndInterstitial resumes the right screen whether or not the
		// ad is shown.
		this.interstitial_place = interstitial_place;

		bool isShow = false;
		// Showing needs an ad that is loaded, no cooldown running, and the device allowed.
		// Otherwise the caller continues at once through EndInterstitial.
		if (isDeviceAdvertiseInterstitial && advertisingInterstitialNonTime == 0.0f && interstitial != null && interstitial.IsLoaded()) {
			isShow = true;
		}
		
		if (isShow) {
			// Marked before Show so that the open event, which moves only OPEN_WAIT to OPENED,
			// finds the expected state.
			interstitialShowState = INTERSTITIAL_SHOW_STATE_OPEN_WAIT;
			interstitial.Show();
			// Started by name, so it can only be stopped by name. It only waits for 5 seconds and
			// changes no state.
			StartCoroutine ("WaitInterstitialOpened");
		} else {
			EndInterstitial ();
		}
	}
	
	public void HandleAdInterstitialLoaded (object sender, System.EventArgs e) {

	}
	
	/// <summary>
	/// An open event in any other state is ignored, so a late event cannot change a closed or
	/// cancelled state back.
	/// </summary>
	public void HandleAdInterstitialOpened (object sender, System.EventArgs e) {
		if (interstitialShowState == INTERSTITIAL_SHOW_STATE_OPEN_WAIT) {
			interstitialShowState = INTERSTITIAL_SHOW_STATE_OPENED;
		}
	}
	
	/// <summary>
	/// Only records the close. UpdateInterstitial runs AdInterstitialClosed.
	/// </summary>
	public void HandleAdInterstitialClosed (object sender, System.EventArgs e) {
		interstitialShowState = INTERSTITIAL_SHOW_STATE_CLOSE;
	}
	public void HandleAdInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args) {
		isAdInterstitialFailedToLoad = true;
	}

	/// <summary>
	/// Resumes the screen, replaces the used ad with a new loading one, restarts the reload timer
	/// and starts the 20-second cooldown.
	/// </summary>
	public void AdInterstitialClosed () {

		EndInterstitial ();

		if (interstitial != null) {
			interstitial.Destroy ();
			interstitial = null;
		}
		
		//再度読み込み
		StartAdvertisingInterstitial ();
		interstitialReloadTime = 0.0f;
		advertisingInterstitialNonTime = ADVERTISING_INTERSTITIAL_NON_MAX_TIME;
	}

	/// <summary>
	/// Drops the failed ad. UpdateInterstitial creates a new one on its next 30-second tick, when
	/// interstitial is null.
	/// </summary>
	public void AdInterstitialFailedToLoad () {
		
		if (interstitial != null) {
			interstitial.Destroy ();
			interstitial = null;
		}
	}

	//インタースティシャル広告が閉じられたときの終了処理
	public void EndInterstitial () {

		// Continues the flow that was waiting on the ad, chosen by the stored place. Places 0, 3
		// and 9 do nothing. The screen-specific ones check for null, since the screen may already
		// be gone.
		if (interstitial_place == MainManager.INTERSTITIAL_PLACE_GAME_DETAIL) {
			//ゲーム詳細画面
			if (game != null) {
				Area.Instance.DeleteDetail ();
			}
		} else if (interstitial_place == MainManager.INTERSTITIAL_PLACE_COLLECTION_DETAIL) {
			//yタウンページグッズ詳細画面
			if (collection != null) {
				collection.GetComponent<Collection>().CloseDetailGoods();
			}
		} else if (interstitial_place == MainManager.INTERSTITIAL_PLACE_COLLECTION_DETAIL_BOOK) {
			//yタウンページ詳細画面
			if (collection != null) {
				collection.GetComponent<Collection>().CloseDetailBook();
			}
		} else if (interstitial_place == MainManager.INTERSTITIAL_PLACE_COLLECTION_STORY) {
			//yタウンページストーリー画面
			EndCollectionStory ();
		} else if (interstitial_place == MainManager.INTERSTITIAL_PLACE_DID_BECOME_ACTIVE) {
			// Resuming the app rebuilds the game through makeGame.
			SetMode (Mode.makeGame);
		} else if (interstitial_place == MainManager.INTERSTITIAL_PLACE_SETTING) {
			EndSettingToGame ();
		} else if (interstitial_place == MainManager.INTERSTITIAL_PLACE_COLLECTION) {
			EndCollectionToGame ();
		} else if (interstitial_place == MainManager.INTERSTITIAL_PLACE_EPI_STORY) {
			if (story != null) {
				story.GetComponent<Story>().EpiLastNext();
			}
		}
	}

	//表示ウェイトコルーチン
	private IEnumerator WaitInterstitialOpened () {
		yield return new WaitForSeconds(5.0f);
	}

	//どのシーンからでもオーケー
	public void UpdateInterstitial () {
		//一定時間経過したら広告安定に非表示
		if (advertisingInterstitialNonTime > 0.0f) {
			// Counts the cooldown down to exactly 0, the value ShowAdvertisingInterstitial checks.
			advertisingInterstitialNonTime -= Time.deltaTime;
			if (advertisingInterstitialNonTime < 0.0f) {
				advertisingInterstitialNonTime = 0.0f;
			}
		}

		//読み込めていなければ一定時間で再読み込み
		interstitialReloadTime += Time.deltaTime;
		// The timer runs whatever the state. Every 30 seconds an unloaded ad is replaced, and a
		// missing one is created.
		if (interstitialReloadTime >= ADVERTISING_RELOAD_TIME_MAX) {
			interstitialReloadTime = 0.0f;

			//削除
			if (interstitial != null && !interstitial.IsLoaded()) {
				interstitial.Destroy ();
				interstitial = null;
			}

			//読み込めてなければ生成
			if (interstitial == null) {
				StartAdvertisingInterstitial ();
			}
		}

		// Close and cancel are handled here, on Update, and set back to NONE before
		// AdInterstitialClosed so they run once.
		switch (interstitialShowState) {
		case MainManager.INTERSTITIAL_SHOW_STATE_NONE:
			break;
		case MainManager.INTERSTITIAL_SHOW_STATE_OPEN_WAIT:
		case MainManager.INTERSTITIAL_SHOW_STATE_OPENED:
			break;
		case MainManager.INTERSTITIAL_SHOW_STATE_OPEN_CANCEL:
			interstitialShowState = MainManager.INTERSTITIAL_SHOW_STATE_NONE;
			AdInterstitialClosed ();
			break;
		case MainManager.INTERSTITIAL_SHOW_STATE_CLOSE:
			interstitialShowState = MainManager.INTERSTITIAL_SHOW_STATE_NONE;
			AdInterstitialClosed ();
			break;
		}

		//ロード失敗
		if (isAdInterstitialFailedToLoad) {
			// Cleared first, so a single failure is acted on once.
			isAdInterstitialFailedToLoad = false;
			AdInterstitialFailedToLoad();
		}
	}

	//------------------
	//動画リワード広告管理
	//------------------
	//初期化
	public void StartAdvertisingMovie () {
		AdstirVideoReward.SetMediaUserID("Please Set Unique User Identifier");

		// One spot is registered and the callbacks are set before the first Load, so its result
		// reaches OnLoadMovie.
		AdstirVideoReward.Init(ADSTIR_MOVIE_MEDIA_ID, new int[] { ADSTIR_MOVIE_SPOT_NO });
		AdstirVideoReward.OnLoad = OnLoadMovie;
		AdstirVideoReward.OnFailToLoad = OnFailToLoadMovie;
		AdstirVideoReward.OnStart = OnStartMovie;
		AdstirVideoReward.OnComplete = OnCompleteMovie;
		AdstirVideoReward.OnCancel = OnCancelMovie;
		AdstirVideoReward.OnClose = OnCloseMovie;

		LoadMovie ();
	}

	//読み込み
	public void LoadMovie () {
		// Load is requested only from the none state, so loaded or playing videos are not
		// reloaded.
		if (movieState == MOVIE_STATE_NONE) {
			AdstirVideoReward.Load (ADSTIR_MOVIE_SPOT_NO);
		}
	}

	//表示
	public void ShowMovie (int movie_type) {
		// Stored so that EndMovie knows which reward flow to finish, including when no video could
		// play.
		this.movie_type = movie_type;

		if (movieState == MOVIE_STATE_LOADED) {
			//oなんか電波でえん
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				// Audio is stopped before the video. WaitOpen then cancels the show if the state
				// is still OPEN_WAIT after 3 seconds.
				movieState = MOVIE_STATE_OPEN_WAIT;
				SoundManager.Instance.StopBGM ();
				SoundManager.Instance.StopSE ();
				AdstirVideoReward.Show (ADSTIR_MOVIE_SPOT_NO);
				StartCoroutine ("WaitOpen");
			} else {
				// Offline or not loaded: the flow continues at once. In OPEN_WAIT, OPENED or
				// another state the call does nothing.
				EndMovie ();
			}
		} else if (movieState == MOVIE_STATE_NONE) {
			EndMovie ();
		}
	}

	//モード各場面用
	public void OnLoadMovie (int spot) {
		// The callbacks only set movieState. UpdateMovie does the follow-up on the main loop.
		movieState = MOVIE_STATE_LOADED;
	}
	public void OnCloseMovie (int spot) {
		movieState = MOVIE_STATE_CLOSE;
	}
	public void OnFailToLoadMovie (int spot) {
	}
	public void OnStartMovie (int spot) {
	}

	//リワード発生
	public void OnCompleteMovie (int spot) {
	}

	//中断
	public void OnCancelMovie (int spot) {
		//何もなし
	}
	public void OnTestOpenMovie (int spot) {
		if (movieState == MOVIE_STATE_OPEN_WAIT) {
			movieState = MOVIE_STATE_OPENED;
		}
	}

	//リワードが終わった
	public void EndMovie () {
		//何か付与が終わったらここで
		if (movie_type == MOVIE_TYPE_FEVER) {
			// A fever or warp video, whether watched, cancelled or skipped, sets makeGame and a
			// return flag. isCombothrough is also set, and OnApplicationPause skips the resume ad
			// for the return flags.
			SetMode (Mode.makeGame);
			returnMovie = true;

			isCombothrough = true;
		} else if (movie_type == MOVIE_TYPE_WARP) {
			SetMode (Mode.makeGame);
			returnMovieWarp = true;
			
			isCombothrough = true;
		}
		
		// Reset so that a later EndMovie with no new ShowMovie does nothing.
		movie_type = MOVIE_TYPE_NONE;
	}

	//表示ウェイトコルーチン
	private IEnumerator WaitOpen () {
		// Started by name in ShowMovie. If no close arrived within 3 seconds, the state becomes
		// OPEN_CANCEL and UpdateMovie ends the flow.
		yield return new WaitForSeconds(3);

		//一応何もなければキャンセルで
		if (movieState == MOVIE_STATE_OPEN_WAIT) {
			movieState = MOVIE_STATE_OPEN_CANCEL;
		}
	}

	//mode各シーンの更新
	private void UpdateMovie () {

		// Only the none, close and cancel states do work. Close and cancel go back to NONE before
		// LoadMovie, so its guard lets the next load start.
		switch (movieState) {
		case MOVIE_STATE_NONE:
			//自動間隔でロードしておきたい
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				// The retry timer only runs while a network is reachable, so after reconnecting a
				// load comes within 30 seconds.
				movieReloadTime += Time.deltaTime;
				if (movieReloadTime >= ADVERTISING_RELOAD_TIME_MAX) {
					movieReloadTime = 0.0f;
					LoadMovie ();
				}
			}
			break;
		case MOVIE_STATE_LOADED:
		case MOVIE_STATE_OPEN_WAIT:
		case MOVIE_STATE_OPENED:
			break;
		case MOVIE_STATE_OPEN_CANCEL:
			movieState = MOVIE_STATE_NONE;
			EndMovie();
			LoadMovie();
			movieReloadTime = 0.0f;
			break;
		case MOVIE_STATE_CLOSE:
			movieState = MOVIE_STATE_NONE;
			EndMovie();
			LoadMovie();
			movieReloadTime = 0.0f;
			break;
		}
	}

	//ローカル通知登録
	int localNotificationId;
	/// <summary>
	/// second is the delay passed on to the notification manager. Its id is kept for
	/// CancelLocalNotification.
	/// </summary>
	public void ScheduleLocalNotification(int second) {
		string title = SettingData.localNotificationTitle;
		string[] messages = SettingData.localNotificationMessageList;
		// Random.Range with integers excludes its upper bound, so any message index can be drawn.
		// localNotificationMessageList must not be empty.
		string text = messages[UnityEngine.Random.Range(0, messages.Length)];
		localNotificationId = SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(title, text, second);
	}
	
	//ローカル通知削除
	public void CancelLocalNotification() {
		// Cancels only the last scheduled notification. CancelLocalNotificationAll clears every
		// one.
		SA_Singleton<AndroidNotificationManager>.instance.CancelLocalNotification (localNotificationId, true);
	}

	public void CancelLocalNotificationAll() {
		SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications ();
	}

	//ショップで購入したときに増やす
	public void SetPurchaseZeni (int zeni) {
		// Saved at once so that a purchase outlives a crash. Negative amounts reduce the balance.
		money += zeni;
		PlayerPrefs.SetInt ("money", money);
	}

	//ストアで買い物中に、勝手に止めたりできないようにカバー
	public void ShopCover (bool isActive) {
		// Does nothing unless the shop screen exists.
		if (shop != null) {
			shop.transform.FindChild ("UI/Cover(Image)").gameObject.SetActive (isActive);
		}
	}

	/// <summary>
	/// Marks every chapter story, book and goods "_money" key as 1, the opposite of AllReset's
	/// zeroing of the same keys.
	/// </summary>
	public void SetAllStory () {
		for (int i = 0; i <= MAX_CHAPTER; i++) {
			PlayerPrefs.SetInt ("proStory_money" + i, 1);
			PlayerPrefs.SetInt ("epiStory_money" + i, 1);
			for (int j = 0; j < SettingData.collectionBooksList[i].Length; j++) {
				int bookNo = i * 100 + j;
				PlayerPrefs.SetInt ("book_money" + bookNo, 1);
			}
		}
		for (int i = 0; i < SettingData.collectionGoodsList.Length; i++) {
			PlayerPrefs.SetInt ("item_money" + i, 1);
		}
	}

	private bool IsDeviceAdvertiseInterstitial () {
		string model = SystemInfo.deviceModel;
		return true;
	}


	//解像度からdensityを割り出す
	private static int getDensitySize(int size) {
		// Android only: reads the display density through JNI from the current activity.
		AndroidJavaObject displayMetrics = new AndroidJavaObject("android.util.DisplayMetrics");
		
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivityObject = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject wm = currentActivityObject.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject display = wm.Call<AndroidJavaObject>("getDefaultDisplay");
		display.Call("getMetrics", displayMetrics);
		float density = displayMetrics.Get<float>("density");
		
		// Converts pixels to density-independent units, rounding to the nearest. Example: 773 px
		// at density 2.0 gives (int)(386.5+0.5) = 387.
		return (int)(size / density + 0.5f);
	}
}
