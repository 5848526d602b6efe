/*
 * Runs the game screen as a per-frame state machine over Mode. Update spawns items onto the
 * Conveyor whenever its meter passes nextBaggageMeter, and reads touch or mouse input so the
 * player can grab, fling or swipe items toward the left or right Car. iTween paths move sorted
 * items, and their callbacks pay money and destroy the items. baggageAnimationList tracks plain
 * items in flight and specialBaggageList holds special items waiting to open, and several mode
 * changes wait until both are empty. Start wires up the scene, calls AD to replay progress made
 * while the app was closed, then loads the saved fields and pauses. LateUpdate redraws the digit
 * counters, and S, S_Lottery and S_Tutorial write state back under the same PlayerPrefs keys that
 * Start and AD read.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Single controller for one chapter's play screen. Instance finds it by the GameObject name
/// "Area". mode and count drive Update: SetMode resets count to 0, so each mode's count == 0 block
/// acts as a one-time entry step, and count++ after the loop ends that step.
/// </summary>
public class Area : MonoBehaviour {
    // ベルトコンベアの最後のアレの位置
    private const float LAST_BAGGAGE_TO_GOAL = -0.08f;
    // 調整用
    public const float CHOSEI = 0.0017f;
    /// <summary>
    /// Fever lengths in seconds. FeverStart picks one from mm.returnLeader. SetDetail compares
    /// feverTime exactly with FEVER_NORMAL_MAX_TIME to hold back the share bubble.
    /// </summary>
    public const float FEVER_NORMAL_MAX_TIME = 30f;
    public const float FEVER_REVIEW_MAX_TIME = 30f;
    public const float FEVER_MOVIE_MAX_TIME = 40f;
    /// <summary>
    /// Values of endType, which DeleteDetail reads after a detail panel closes. TO_END is set when
    /// the chapter's clear item is opened, and it leads to Mode.end. TO_STORY is set after the end
    /// sequence, and it leads to moveEpiStory. NONE returns to play.
    /// </summary>
    private const int END_TYPE_NONE = 0;
    private const int END_TYPE_TO_END = 1;
    private const int END_TYPE_TO_STORY = 2;
    /// <summary>
    /// Values of postingShare, which is saved under "postingShare". POSSIBLE shows the share bubble
    /// on the item detail page. When SetLottyBanner finds BANNER it opens the leader banner once
    /// and sets the value back to NONE.
    /// </summary>
    public const int POSTING_SHARE_NONE = 0;
    public const int POSTING_SHARE_POSSIBLE = 1;
    public const int POSTING_SHARE_BANNER = 2;
    /// <summary>
    /// Values of separateId. SetCar chooses one, and SetBaggageDataList uses it to decide how a
    /// plain item's id and colour are drawn.
    /// </summary>
    private const int SEPARATE_NORMAL_ID = 25;
    private const int SEPARATE_FEVER_ID = 10;
    private const int SEPARATE_FEVER_OTHER_ID = 11;
    /// <summary>
    /// Minutes a lottery banner stays up. Each rest time starts here and counts down in
    /// SetLottyBanner.
    /// </summary>
    private const float LOTTY_ALL_IN_MINUTE_TIME = 5f;
    /// <summary>
    /// Each tutorial step moves NONE, then NOW (hint shown), then END. Start keeps only END from
    /// PlayerPrefs, so a step saved mid-way starts again from NONE.
    /// </summary>
    private const int TUTORIAL_FLICKBAGGAGE_NONE = 0;
    private const int TUTORIAL_FLICKBAGGAGE_NOW = 1;
    private const int TUTORIAL_FLICKBAGGAGE_END = 2;
    private const int TUTORIAL_FLICK_NONE = 0;
    private const int TUTORIAL_FLICK_NOW = 1;
    private const int TUTORIAL_FLICK_END = 2;
    private const int TUTORIAL_CAGE_NONE = 0;
    private const int TUTORIAL_CAGE_NOW = 1;
    private const int TUTORIAL_CAGE_END = 2;
    private const int TUTORIAL_FEVER_NONE = 0;
    private const int TUTORIAL_FEVER_NOW = 1;
    private const int TUTORIAL_FEVER_END = 2;
    private const int TUTORIAL_REMODEL_NONE = 0;
    private const int TUTORIAL_REMODEL_NOW = 1;
    private const int TUTORIAL_REMODEL_END = 2;
	/// <summary>
	/// Index drawn by Random.Range(0, 7) in Start. It picks the icon sprite there and the store
	/// page opened by JumpObtenix.
	/// </summary>
	private const int ICON_OBTENIX         = 0;
	private const int ICON_AMASAN          = 1;
	private const int ICON_HERABUNA        = 2;
	private const int ICON_MAOUDARUI       = 3;
	private const int ICON_KARAAGE         = 4;
	private const int ICON_HIYOKOGOURMET   = 5;
	private const int ICON_NEKONOONGAESHI  = 6;
    // ダメージ演出位置用
    private const float EFF_POS_X = 320f;
    /// <summary>
    /// End point, in local UI units, of the first path segment of every item sent to a car. The x
    /// value is multiplied by minusPos (-1 for the left car, +1 for the right car), so one constant
    /// serves both sides.
    /// </summary>
    private const float EFF_POS_Y = -300f;
    /// <summary>
    /// Three points of the jump path into a car, mirrored in the same way. For the left car the
    /// path runs through (-400,-200), (-500,-300) and (-600,-250).
    /// </summary>
    private const float JUMP0_POS_X = 400f;
    private const float JUMP0_POS_Y = -200f;
    private const float JUMP1_POS_X = 500f;
    private const float JUMP1_POS_Y = -300f;
    private const float JUMP2_POS_X = 600f;
    private const float JUMP2_POS_Y = -250f;
    private const int AD_REDUCE = 5;

    // インスタンス
    private static Area instance;
    // ゲームの流れ
    [HideInInspector]
    public enum Mode {
        /// <summary>
        /// Entry steps by mode: ready plays the start telop, feverReady sweeps the drop area and
        /// starts fever, play spawns items and handles input, pause and pauseDetail freeze the belt
        /// and tweens, end sweeps and wraps up, and moveEpiStory hands over to the story screen.
        /// </summary>
        ready = 0,
        play = 1,
        pause = 2,
        end = 3,
        feverReady = 4,
        pauseDetail = 5,
        moveEpiStory = 6
    }
    // タップ状態
    private enum Tap {
        /// <summary>
        /// Touch works out one of these per frame and maps down to Press, up to Release and swipe
        /// to Swipe. other does nothing.
        /// </summary>
        down = 0,
        up = 1,
        other = 2,
        swipe = 3
    }
    /// <summary>
    /// The starting value is replaced right away, because Start ends with SetMode(Mode.pause). Play
    /// begins only when another caller sets a mode.
    /// </summary>
    private Mode mode = Mode.ready;
    // フレームカウント
    private int count = 0;
    // コンボの数
    [HideInInspector]
    public int combo = 0;
    // インスタンス
    private MainManager mm;
    /// <summary>
    /// Singleton references fetched in Start. Every other method expects Start to have run first.
    /// </summary>
    private ResourceSprite rs;
    private Conveyor conveyor;
    // ベルトコンベアから遠ざかっていくアレ
    private Baggage bringBaggage = null;
    // 次のアレが出るメーター数
    private float nextBaggageMeter = 0f;
    // 最後のアレフラグ
    private bool lastBaggageFlag = false;
    /// <summary>
    /// lastBaggageFlag means the next spawn will be the chapter's clear item. endBaggageFlag is set
    /// once that item has spawned, which stops all further spawns and hides the next-meter counter
    /// in SetText.
    /// </summary>
    private bool endBaggageFlag = false;
    /// <summary>
    /// Sorting targets. SetCar assigns their id and colour, and IsSorting compares items with them.
    /// leftEff and rightEff are the hit effects shown beside each car.
    /// </summary>
    private Car leftCar;
    private Car rightCar;
    private Eff leftEff;
    private Eff rightEff;
    // ロッテの設定を見る用
    [HideInInspector]
    public Banner banner;
    // 強化を買えるかどうか
    private bool buyMotorLevelFlag;
    /// <summary>
    /// The three buy flags are recomputed every normal play frame. SetText uses them to show the
    /// level-up marks, and SetTutorial uses them to start the remodel hint.
    /// </summary>
    private bool buyOilLevelFlag;
    private bool buyCageLevelFlag;
    // フィーバー状態の時間
    [HideInInspector]
    public float feverTime = 0f;
    /// <summary>
    /// feverTime counts down in seconds during play, and 0 means no fever. feverBaggageCount is the
    /// number of fever-spawned items not yet flung or opened. SetCar restores the normal cars only
    /// once feverTime and this count are both zero.
    /// </summary>
    [HideInInspector]
    public int feverBaggageCount = 0; // フィーバー中のあれの個数
    /// <summary>
    /// True while the cars hold a fever assignment. SetCar reads it to choose between fever and
    /// normal cars.
    /// </summary>
    [HideInInspector]
    public bool feverCarFlag = false; // 車かえるかフラグ
    /// <summary>
    /// Seconds since the fever title frame last changed. SetTextFever swaps the frame every 0.3 s.
    /// </summary>
    private float feverImageTime = 0f; // フィーバーテキストの時間
    /// <summary>
    /// Index into rs.feverList, wrapped with modulo.
    /// </summary>
    private int feverImagePart = 0; // リストのどれかをこれで表示
    /// <summary>
    /// Set by FeverStart, or by AD when saved fever time is left. Play mode switches to feverReady
    /// only once no item is in flight or queued.
    /// </summary>
    private bool feverReadyFlag = false;
    /// <summary>
    /// Fever length to apply. The feverReady entry step copies it into feverTime.
    /// </summary>
    private float feverReadyTime = 0f;
    // フィーバー終盤でスペシャルアイテムを出す残り時間
    private float feverSpecialLastTime;
    // エピソードストーリーに遷移する
    private int endType = 0;
    // フィーバーのスピード
    [HideInInspector]
    public float feverSpeed = 0f;
    // シェア可能か
    [HideInInspector]
    public int postingShare = POSTING_SHARE_NONE;
    /// <summary>
    /// One of the SEPARATE_* values, chosen by SetCar.
    /// </summary>
    private int separateId = 0;
    /// <summary>
    /// Pool of 10 combo popups created in Start. SetBonus reuses them in turn through comboNum.
    /// </summary>
    private List<Combo> comboList;
    /// <summary>
    /// Next pool slot. It wraps to 0 after the last entry.
    /// </summary>
    private int comboNum = 0;
    /// <summary>
    /// Chapter values loaded by SetGoalMeter: goal length, base spacing between items, and the
    /// percent chance of an extra special item.
    /// </summary>
    private float goalMeter = 0f;
    private float interval = 0f;
    private float specialPer = 0f;
    // ポップアップの機能
    private GameObject popObj;
    /// <summary>
    /// Popup panels opened by OpenPopupMotor, OpenPopupOil and OpenPopupCage and all hidden by
    /// ClosePopup.
    /// </summary>
    private GameObject motorObj;
    private GameObject oilObj;
    private GameObject cageObj;
    // メーターバーキー初期化
    private Image meterBarOnImage;
    /// <summary>
    /// Marker on the progress bar showing where the next book appears. SetMeterBarKey places it.
    /// </summary>
    private Image meterBarKeyImage;
    // パワーアップマーク
    private Image powerMotorLevelUpImage;
    /// <summary>
    /// Level-up marks toggled each frame in SetText from the buy flags.
    /// </summary>
    private Image powerOilLevelUpImage;
    private Image powerCageLevelUpImage;
    // 残りメーター数アイコンのプレハブ設定
    private GameObject[] remainMeterNumObjList;
    /// <summary>
    /// Digit images of the remaining-meter counter, leftmost first. Each object array and image
    /// array share indexes, so index i is the same UI object in both.
    /// </summary>
    private Image[] remainMeterNumImageList;
    private GameObject[] remainMeterCommaObjList;
    // 所持金アイコンのプレハブ設定
    private GameObject[] moneyNumObjList;
    /// <summary>
    /// Nine-digit money counter and its two comma objects, drawn by SetText.
    /// </summary>
    private Image[] moneyNumImageList;
    private GameObject[] moneyCommaObjList;
    private GameObject[] speedNumObjList;
    private Image[] speedNumImageList;
    // 次のあれメーター数のプレハブ設定
    private GameObject[] nextMeterNumObjList;
    /// <summary>
    /// Four-digit counter in the speech bubble for the distance to the next spawn.
    /// </summary>
    private Image[] nextMeterNumImageList;
    private GameObject[] nextMeterCommaObjList;
    /// <summary>
    /// Unit mark of the next-meter counter. SetText hides it once the final item has spawned.
    /// </summary>
    private GameObject nextMeterMObj;
    /// <summary>
    /// fukidashi is the moving-state bubble and fukidashiStop the stopped-state bubble. SetTower
    /// keeps exactly one of them active.
    /// </summary>
    private GameObject fukidashi;
    private GameObject fukidashiStop;
    /// <summary>
    /// Blinked every 0.6 s by SetTower while the belt is stopped.
    /// </summary>
    private Image fukidashiStopBackImage;
    /// <summary>
    /// Telop holder and the telop image that slides in for start, fever and end.
    /// </summary>
    private GameObject readyObj;
    /// <summary>
    /// Each sequence stops this object's tweens before new ones are queued, so earlier slides do
    /// not stack.
    /// </summary>
    private GameObject telopObj;
    /// <summary>
    /// Item detail panel (filled by SetDetail) and book panel (filled by SetDetailBook).
    /// </summary>
    private GameObject detail;
    private GameObject detailBook;
    /// <summary>
    /// Swapped with feverTimeObj by SetTextFeverInit.
    /// </summary>
    private GameObject remainingMeterObj;
    private GameObject feverTimeObj;
    /// <summary>
    /// Fever countdown digits in the order minute tens, minute ones, second tens, second ones.
    /// </summary>
    private Image[] feverTimeImageNumList;
    /// <summary>
    /// Pulsed by OnCompleteVessel while the cage is full and the belt is stopped.
    /// </summary>
    private GameObject vesselObj;
    /// <summary>
    /// Image components on the UI_Move/King object, exposed for other scripts.
    /// </summary>
    [HideInInspector]
    public Image piyotaImage;
    [HideInInspector]
    public Image sweatImage;
    // 前回のロッテの時間
    private DateTime lotterySaleLastTime;
    /// <summary>
    /// Last time each banner kind was drawn in the lottery. S_Lottery saves these as strings, and
    /// each gate in SetLottyBanner measures hours or minutes from them.
    /// </summary>
    private DateTime lotteryReviewLastTime;
    private DateTime lotteryAdverLastTime;
    private DateTime lotteryWarpLastTime;
    /// <summary>
    /// Per-banner state: 0 means idle, 1 means requested this frame, 2 means showing. Only one kind
    /// opens per call of SetLottyBanner.
    /// </summary>
    private int saleOpenNum;
    private int saleLeaderOpenNum;
    private int reviewOpenNum;
    private int adverOpenNum;
    private int warpOpenNum;
    /// <summary>
    /// Minutes left on each banner, saved by S_Lottery. A positive saved value reopens the same
    /// banner on the next idle frame after a restart, so a banner that was cut short resumes.
    /// </summary>
    private float lotterySaleRestInMinuteTime;
    private float lotterySaleLeaderRestInMinuteTime;
    private float lotteryReviewRestInMinuteTime;
    private float lotteryAdverRestInMinuteTime;
    private float lotteryWarpRestInMinuteTime;
    // チュートリアル用の実装
    private int tutorialFlickBaggage;
    /// <summary>
    /// Tutorial step states using the TUTORIAL_* values.
    /// </summary>
    private int tutorialFlick;
    private int tutorialCage;
    private int tutorialFever;
    private int tutorialRemodel;
    /// <summary>
    /// Hint panel and arrow of the flick step. The arrow is parented to the hinted item while the
    /// step is shown.
    /// </summary>
    private GameObject tutorialFlickBaggageObj;
    private GameObject tutorialFlickBaggageYajirushiObj;
    /// <summary>
    /// Item the flick hint points at. If it leaves the moving list, the step resets to NONE.
    /// </summary>
    private Baggage keepTutorialFlickBaggage;
    /// <summary>
    /// Correct flings made while the flick hint is shown. The second one ends the step.
    /// </summary>
    private int tutorialFlickNum;
    /// <summary>
    /// Loaded from "isReview". While true, the review banner closes on its next check.
    /// </summary>
    [HideInInspector]
    public bool isReview = false;
    // 加点用
    private int sPoint;
    // スコアゲージに加点フラグ
    [HideInInspector]
    public bool sFlag = false;
    // 所持アイテム数リストと登場中フラグリスト
    private List<int> itemNumList;
    /// <summary>
    /// Per-item flags, true while that special item is on the belt. This keeps the item from
    /// spawning twice, and SetDetail clears the flag. itemNumList, declared above, holds owned
    /// counts with the same indexes as SettingData.collectionGoodsList.
    /// </summary>
    [HideInInspector]
    public List<bool> itemStageInList;
    // チャレンジ用の判定
    private bool itemCombo200;
    /// <summary>
    /// itemCombo200 becomes true once combo reaches 150, and GetConditionsSpecialId then allows
    /// item 18. itemSpeed200 becomes true after 200 continuous seconds at speed 2 or more, timed in
    /// itemSpeed200Time.
    /// </summary>
    private bool itemSpeed200;
    private float itemSpeed200Time;
    // 次の図書館登場するやつ
    private Dictionary<int,int> bookNumList;
    /// <summary>
    /// Book maps keyed chapter * 100 + index, so book 2 of chapter 3 is key 302. In bookNumList
    /// (declared above) 1 means read, and in this map 1 means already placed on the belt.
    /// </summary>
    [HideInInspector]
    public Dictionary<int,int> bookNumInList;
    /// <summary>
    /// Index of the next book to spawn, or -1 when none is left. AD sets it to the first book not
    /// yet placed.
    /// </summary>
    private int nextBookAppearNum = -1;
    // モンスターステータス関係
    private List<int> monsterFireSubjugationList;
    /// <summary>
    /// Counts of successful sorts, 17 entries each. OnMiddleValue adds to the fire list for red
    /// items and to the water list for blue items, at index baggage.GetId().
    /// </summary>
    private List<int> monsterWaterSubjugationList;
    /// <summary>
    /// Time the last banner closed. SetLottyBanner opens nothing new until 3 minutes after it. It
    /// starts at the fixed past default, so the first wait has already passed.
    /// </summary>
    [HideInInspector]
    public DateTime bannerNoActiveStartTime;
    /// <summary>
    /// Time the current banner opened. Its remaining minutes are measured from here.
    /// </summary>
    [HideInInspector]
    public DateTime bannerNoPushStartTime;
    // 登場アレリスト
    private List<int> baggageDataList = new List<int>{0,0};
    /// <summary>
    /// Chosen ICON_* index. JumpObtenix reads it.
    /// </summary>
    private int iconObtenix;
    // 経過時間
    private float time = 0f;
    // タイミング段階
    private int timePat = 0;
    // (スマホ用)1番最初に触れた指のID
    private int? touchId;
    // スワイプで1つ前の指の位置
    private Vector3 swipeScreenPosition;
    // アイテム加速する用のアレ
    private List<Baggage> baggageAnimationList = new List<Baggage>();
    /// <summary>
    /// Special items passed over by a sweep or a swipe. AppearDetail opens them one at a time, and
    /// only when no plain item is in flight.
    /// </summary>
    private List<Baggage> specialBaggageList = new List<Baggage>();
    // 煙のアニメ
    private float litime = 0f;
    /// <summary>
    /// Bubble state for SetTower: "stop", "near" or "other". litime is that state's blink timer. A
    /// change of state resets the timer.
    /// </summary>
    private string lidif = "none";
    /// <summary>
    /// Step counter of the vessel pulse sequence in OnCompleteVessel. Zero means no sequence is
    /// running.
    /// </summary>
    private int pingNum = 0;
    /// <summary>
    /// Special item being opened. speAnimBaggage was tapped on the belt and flies toward the
    /// camera, while speAnimBaggage2 came from the drop area and grows in place. While either is
    /// set, play, feverReady and moveEpiStory switch to pauseDetail.
    /// </summary>
    private Baggage speAnimBaggage;
    private Baggage speAnimBaggage2;
    /// <summary>
    /// Pages of the open book and the page shown. SetDetailBookNext steps through them.
    /// </summary>
    private int bookTextPageIndex = -1;
    private List<string> bookTextPageList;

	// ==========================================================================================================
	// プロパティ
    // ==========================================================================================================

	public static Area Instance {
		// The first read after instance becomes null searches the scene by name. Later reads
		// return the cached value. If no object is named "Area", Find returns null and the
		// GetComponent call throws.
		get {
			// nullなら探してinstanceに取得する
			if ((instance == null)) {
				instance = UnityEngine.GameObject.Find("Area").GetComponent<Area>();
			}

			return instance;
		} // set プロパティはget専用
	} 

	// ==========================================================================================================
	// メソッド
    // ==========================================================================================================

    /// <summary>
    /// コンテンツが初めて呼ばれるときに呼ばれます。（オブジェクト破棄再度有効化では再度実行されません。）
    /// </summary>
    void Start() {
        // Order matters in Start: UI lookups first, then saved lists, then SetGoalMeter, SetCar
        // and AD, and only then the saved fields are read. Every later method uses the references
        // gathered here.
        mm = MainManager.Instance;
        rs = ResourceSprite.Instance;
        // Canvasにカメラをつける
        this.transform.parent.FindChild("UI").GetComponent<Canvas>().worldCamera = mm.mainCamera;
        // Each canvas renders through the camera matching its layer, so the UI objects line up
        // with what those cameras draw.
        this.transform.parent.FindChild("UI_Move").GetComponent<Canvas>().worldCamera = mm.mainCamera;
        this.transform.parent.FindChild("UI_Back").GetComponent<Canvas>().worldCamera = mm.subOrthCamera;
        this.transform.parent.FindChild("UI_Under").GetComponent<Canvas>().worldCamera = mm.subOrth2Camera;
        this.conveyor = this.transform.FindChild("Conveyor").GetComponent<Conveyor>();
        // 車登録
        leftCar  = this.transform.parent.FindChild("UI_Move/Car/LeftCar").GetComponent<Car>();
        // The cars and their hit effects are looked up by fixed hierarchy paths. Renaming a child
        // in the scene breaks these lookups.
        rightCar = this.transform.parent.FindChild("UI_Move/Car/RightCar").GetComponent<Car>();
        leftEff  = this.transform.parent.FindChild("UI_Move/Effect/LeftEff(Image)").GetComponent<Eff>();
        rightEff = this.transform.parent.FindChild("UI_Move/Effect/RightEff(Image)").GetComponent<Eff>();
        // 広告登録
        banner = this.transform.parent.FindChild("UI_Move/Banner").GetComponent<Banner>();
        // チャプター番号の表示を桁数で変える
        if (mm.chapter == 9) {
            // 9用
            this.transform.parent.FindChild("UI/Icon/Chapter/ChapterNum0").localPosition = new Vector3(65f, -40f);
            // Chapter 9 is shown as the two digits "1" and "0". Other chapters use one digit with
            // sprite index chapter + 1, so chapter 2 shows fontNumList[3].
            this.transform.parent.FindChild("UI/Icon/Chapter/ChapterNum1").localPosition = new Vector3(85f, -40f);
            this.transform.parent.FindChild("UI/Icon/Chapter/ChapterNum0").GetComponent<Image>().sprite = rs.fontNumList[1];
            this.transform.parent.FindChild("UI/Icon/Chapter/ChapterNum1").GetComponent<Image>().sprite = rs.fontNumList[0];
        } else {
            // 9用を削除
            this.transform.parent.FindChild("UI/Icon/Chapter/ChapterNum0").gameObject.SetActive(false);
            // Centres the single remaining digit at x 77, between the two-digit positions 65 and
            // 85.
            this.transform.parent.FindChild("UI/Icon/Chapter/ChapterNum1").localPosition = new Vector3(77f, -40f);
            this.transform.parent.FindChild("UI/Icon/Chapter/ChapterNum1").GetComponent<Image>().sprite = rs.fontNumList[mm.chapter + 1];
        }
        // 10個のプレハブをインスタンスで繰り返して生成する
        comboList = new List<Combo>();
        // Builds the pool of 10 combo popups once, so SetBonus only reuses and repositions them.
        GameObject comboObj = (GameObject)Resources.Load("Prefab/Game/Combo");
        for (int i = 0; i < 10; i++) {
            GameObject newObj = Instantiate(comboObj);
            newObj.transform.SetParent(this.transform.parent.FindChild("UI_Move/Combo"));
            newObj.transform.localPosition = Vector3.zero;
            newObj.transform.localScale = Vector3.one;
            newObj.GetComponent<Combo>().Init();
            newObj.SetActive(false);
            this.comboList.Add(newObj.GetComponent<Combo>());
        }
        // 所持アイテムリストを読み込む
        itemNumList = new List<int>();
        // Loads the owned count of every collection good from "item" + index. itemStageInList
        // starts all false because no special item is on the belt yet.
        itemStageInList = new List<bool>();
        for (int i = 0; i < SettingData.collectionGoodsList.Length; i++) {
            itemNumList.Add(PlayerPrefs.GetInt("item" + i));
            itemStageInList.Add(false);
        }
        // 図書館アイテムリストを読み込む
        bookNumList = new Dictionary<int,int>();
        // Book counts for this chapter only, under keys chapter * 100 + i. S writes them back
        // under the same keys.
        bookNumInList = new Dictionary<int,int>();
        for (int i = 0; i < SettingData.collectionBooksList[mm.chapter].Length; i++) {
            int index = mm.chapter * 100 + i;
            this.bookNumList.Add(index, PlayerPrefs.GetInt("book" + index));
            this.bookNumInList.Add(index, PlayerPrefs.GetInt("bookIn" + index));
        }
        // モンスターを倒した数のリストを読み込む
        monsterFireSubjugationList = new List<int>();
        // Fixed 17 entries, matching the loop count in S.
        for (int i = 0; i < 17; i++) {
            monsterFireSubjugationList.Add(PlayerPrefs.GetInt("monsterFireSubjugation" + i));
        }
        monsterWaterSubjugationList = new List<int>();
        for (int i = 0; i < 17; i++) {
            monsterWaterSubjugationList.Add(PlayerPrefs.GetInt("monsterWaterSubjugation" + i));
        }
        // Runs a value tween from 0 to 10 on this object. iTween calls the method named
        // UpdateHandler by message on each update.
        iTween.ValueTo(this.gameObject,iTween.Hash(
            "from",0,
            "to",10,
            "onupdate","UpdateHandler"
        ));
        // ポップアップの取得
        popObj    = this.transform.parent.FindChild("UI/Popup").gameObject;
        // Popup children are cached. Each is reactivated when its popup opens.
        motorObj  = this.transform.parent.FindChild("UI/Popup/Motor").gameObject;
        oilObj    = this.transform.parent.FindChild("UI/Popup/Oil").gameObject;
        cageObj   = this.transform.parent.FindChild("UI/Popup/Cage").gameObject;
        // メータバー初期化
        meterBarOnImage  = this.transform.parent.FindChild("UI/Icon/Chapter/MeterBar/On").GetComponent<Image>();
        // The fill image shows progress, and the key image marks the next book on the same bar.
        meterBarKeyImage = this.transform.parent.FindChild("UI/Icon/Chapter/MeterBar/Key").GetComponent<Image>();
        // パワーアップマーク
        powerMotorLevelUpImage = this.transform.parent.FindChild("UI/Powerup/Motor/LevelUp").GetComponent<Image>();
        // One mark per upgrade type, toggled in SetText.
        powerOilLevelUpImage   = this.transform.parent.FindChild("UI/Powerup/Oil/LevelUp").GetComponent<Image>();
        powerCageLevelUpImage  = this.transform.parent.FindChild("UI/Powerup/Cage/LevelUp").GetComponent<Image>();
        // 残りメーター数アイコン
        remainMeterNumObjList   = new GameObject[]{
            this.transform.parent.FindChild("UI/Icon/Chapter/Num0").gameObject,
            this.transform.parent.FindChild("UI/Icon/Chapter/Num1").gameObject,
            this.transform.parent.FindChild("UI/Icon/Chapter/Num2").gameObject,
            this.transform.parent.FindChild("UI/Icon/Chapter/Num3").gameObject,
            this.transform.parent.FindChild("UI/Icon/Chapter/Num4").gameObject,
            this.transform.parent.FindChild("UI/Icon/Chapter/Num5").gameObject
        };
        // Each image array is built from the same paths as its GameObject array, so one index
        // names one digit slot.
        remainMeterNumImageList = new Image[]{
            this.transform.parent.FindChild("UI/Icon/Chapter/Num0").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/Icon/Chapter/Num1").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/Icon/Chapter/Num2").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/Icon/Chapter/Num3").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/Icon/Chapter/Num4").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/Icon/Chapter/Num5").GetComponent<Image>()
        };
        // Shown by SetText when the remaining-meter value needs it.
        remainMeterCommaObjList = new GameObject[]{
            this.transform.parent.FindChild("UI/Icon/Chapter/Comma0").gameObject
        };
        // 所持金アイコン
        moneyNumObjList   = new GameObject[]{
            this.transform.parent.FindChild("UI/Icon/Money/Num0").gameObject,
            this.transform.parent.FindChild("UI/Icon/Money/Num1").gameObject,
            this.transform.parent.FindChild("UI/Icon/Money/Num2").gameObject,
            this.transform.parent.FindChild("UI/Icon/Money/Num3").gameObject,
            this.transform.parent.FindChild("UI/Icon/Money/Num4").gameObject,
            this.transform.parent.FindChild("UI/Icon/Money/Num5").gameObject,
            this.transform.parent.FindChild("UI/Icon/Money/Num6").gameObject,
            this.transform.parent.FindChild("UI/Icon/Money/Num7").gameObject,
            this.transform.parent.FindChild("UI/Icon/Money/Num8").gameObject
            
        };
        // Digit images for the nine money positions.
        moneyNumImageList = new Image[]{
            this.transform.parent.FindChild("UI/Icon/Money/Num0").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/Icon/Money/Num1").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/Icon/Money/Num2").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/Icon/Money/Num3").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/Icon/Money/Num4").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/Icon/Money/Num5").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/Icon/Money/Num6").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/Icon/Money/Num7").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/Icon/Money/Num8").GetComponent<Image>()
        };
        // Comma0 and Comma1 are shown from 1,000,000 and from 1,000.
        moneyCommaObjList = new GameObject[]{
            this.transform.parent.FindChild("UI/Icon/Money/Comma0").gameObject,
            this.transform.parent.FindChild("UI/Icon/Money/Comma1").gameObject
        };
        // Three speed digits. SetText shows speed * 100.
        speedNumObjList = new GameObject[]{
            this.transform.parent.FindChild("UI/Icon/Speed/Num0").gameObject,
            this.transform.parent.FindChild("UI/Icon/Speed/Num1").gameObject,
            this.transform.parent.FindChild("UI/Icon/Speed/Num2").gameObject
        };
        // Digit images with the same indexes as speedNumObjList.
        speedNumImageList = new Image[]{
            this.transform.parent.FindChild("UI/Icon/Speed/Num0").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/Icon/Speed/Num1").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/Icon/Speed/Num2").GetComponent<Image>()
        };
        // 次のあれメーター数のプレハブ設定
        nextMeterNumObjList    = new GameObject[]{
            this.transform.parent.FindChild("UI/RemainingMeter/Fukidashi/Num0").gameObject,
            this.transform.parent.FindChild("UI/RemainingMeter/Fukidashi/Num1").gameObject,
            this.transform.parent.FindChild("UI/RemainingMeter/Fukidashi/Num2").gameObject,
            this.transform.parent.FindChild("UI/RemainingMeter/Fukidashi/Num3").gameObject
        };
        // Four digits for the distance to the next item. They use rs.comboNumList rather than
        // numList.
        nextMeterNumImageList  = new Image[]{
            this.transform.parent.FindChild("UI/RemainingMeter/Fukidashi/Num0").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/RemainingMeter/Fukidashi/Num1").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/RemainingMeter/Fukidashi/Num2").GetComponent<Image>(),
            this.transform.parent.FindChild("UI/RemainingMeter/Fukidashi/Num3").GetComponent<Image>()
        };
        // The single comma of the next-meter counter, shown for values of 1000 or more.
        nextMeterCommaObjList  = new GameObject[]{
            this.transform.parent.FindChild("UI/RemainingMeter/Fukidashi/Comma0").gameObject
        };
        // The "M" unit object of the next-meter bubble.
        nextMeterMObj = this.transform.parent.FindChild("UI/RemainingMeter/Fukidashi/M").gameObject;
        // Bubble objects that SetTower swaps between the moving and the stopped belt.
        fukidashi     = this.transform.parent.FindChild("UI/RemainingMeter/Fukidashi").gameObject;
        fukidashiStop = this.transform.parent.FindChild("UI/RemainingMeter/FukidashiStop").gameObject;
        // Background of the stopped bubble, blinked by SetTower.
        fukidashiStopBackImage = this.transform.parent.FindChild("UI/RemainingMeter/FukidashiStop/Background").GetComponent<Image>();
        // 始まり
        readyObj  = this.transform.parent.FindChild("UI/Ready").gameObject;
        // Holder and image of the sliding telop used for start, fever and end.
        telopObj  = this.transform.parent.FindChild("UI/Ready/Telop(Image)").gameObject;
        // フィーバー
        remainingMeterObj  = this.transform.parent.FindChild("UI/RemainingMeter").gameObject;
        // Fever timer panel, and the panel showing remaining meters that it replaces during fever.
        feverTimeObj       = this.transform.parent.FindChild("UI/FeverTime").gameObject;
        // Digit images in minutes-then-seconds order, as SetTextFever fills them.
        feverTimeImageNumList = new Image[]{
            feverTimeObj.transform.FindChild("Num0(Image)").GetComponent<Image>(),
            feverTimeObj.transform.FindChild("Num1(Image)").GetComponent<Image>(),
            feverTimeObj.transform.FindChild("Num2(Image)").GetComponent<Image>(),
            feverTimeObj.transform.FindChild("Num3(Image)").GetComponent<Image>()
        };
        // Image components under UI_Move/King, exposed through public fields.
        piyotaImage = this.transform.parent.FindChild("UI_Move/King/King(Image)").GetComponent<Image>();
        // Child image of the one above, also public.
        sweatImage = this.transform.parent.FindChild("UI_Move/King/King(Image)/Sweat(Image)").GetComponent<Image>();
        // 本アイテムを見る用
        detail = this.transform.parent.FindChild("UI/Detail").gameObject;
        // シェア吹き出しのアニメーション初期化
        iTween.MoveTo(detail.transform.FindChild("Page/FukidashiShare").gameObject,iTween.Hash(
            "y",-810,
            "time",1f,
            "looptype",iTween.LoopType.pingPong
        ));
        // Book panel and the vessel image pulsed when the cage is full.
        detailBook = this.transform.parent.FindChild("UI/DetailBook").gameObject;
        // The vessel object is pulsed by OnCompleteVessel.
        vesselObj = this.transform.parent.FindChild("UI_Move/Vessel(Image)").gameObject;
        // フレーム最初不具合あるからtrueしとかないと
        detail.SetActive(true);
        // Both panels stay active through the first frame. The ready entry step hides them again.
        detailBook.SetActive(true);
        // 残りは移動しないポップアップ
        motorObj.SetActive(false);
        // Upgrade popups, the stop bubble and the telop start hidden until their mode or event
        // shows them.
        oilObj.SetActive(false);
        cageObj.SetActive(false);
        fukidashiStop.SetActive(false);
        // Hidden here; the ready, feverReady and end entry steps show it again.
        readyObj.SetActive(false);
        // フィーバータイム中テキスト
        SetTextFeverInit(false);
        // フィーバー用にモドル
        conveyor.SetKingFeverInit(false);
        // ゴールメーターセット
        SetGoalMeter();
        // 最初車リセット
        SetCar();
        // 前回終了時からの経過を反映
        AD();
        // 保存データの読み込み
        combo = PlayerPrefs.GetInt("combo");
        // AD must run before these reads. It rewrites "combo", "nextBaggageMeter" and
        // "lastBaggage" after simulating time away, and the fields must pick up those new values.
        // SetCar must run before AD, because AD places plain items through SetBaggageDataList,
        // which reads separateId and the cars.
        nextBaggageMeter = PlayerPrefs.GetFloat("nextBaggageMeter");
        lastBaggageFlag = PlayerPrefs.GetInt("lastBaggage") == 1;
        isReview = PlayerPrefs.GetInt("isReview") == 1;
        postingShare = PlayerPrefs.GetInt("postingShare");
        // ロッテ用設定
        DateTime defaultDateTime = new DateTime(2015,1,1,0,0,0);
        // Each lottery time falls back to the fixed past default when nothing is saved, so every
        // hour and minute gate is open on first launch.
        string lotterySaleLastTimeString = PlayerPrefs.GetString("lotterySaleLastTime");
        lotterySaleLastTime = string.IsNullOrEmpty(lotterySaleLastTimeString) == true ? defaultDateTime: DateTime.Parse(lotterySaleLastTimeString);
        string lotteryReviewLastTimeString = PlayerPrefs.GetString("lotteryReviewLastTime");
        lotteryReviewLastTime = string.IsNullOrEmpty(lotteryReviewLastTimeString) == true ? defaultDateTime: DateTime.Parse(lotteryReviewLastTimeString);
        string lotteryAdverLastTimeString = PlayerPrefs.GetString("lotteryAdverLastTime");
        lotteryAdverLastTime = string.IsNullOrEmpty(lotteryAdverLastTimeString) == true ? defaultDateTime: DateTime.Parse(lotteryAdverLastTimeString);
        string lotteryWarpLastTimeString = PlayerPrefs.GetString("lotteryWarpLastTime");
        lotteryWarpLastTime = string.IsNullOrEmpty(lotteryWarpLastTimeString) == true ? defaultDateTime: DateTime.Parse(lotteryWarpLastTimeString);
        // Saved remaining minutes. A positive value reopens its banner on the next idle frame.
        lotterySaleRestInMinuteTime = PlayerPrefs.GetFloat("lotterySaleRestInMinuteTime");
        lotterySaleLeaderRestInMinuteTime = PlayerPrefs.GetFloat("lotterySaleLeaderRestInMinuteTime");
        lotteryReviewRestInMinuteTime = PlayerPrefs.GetFloat("lotteryReviewRestInMinuteTime");
        lotteryAdverRestInMinuteTime = PlayerPrefs.GetFloat("lotteryAdverRestInMinuteTime");
        lotteryWarpRestInMinuteTime = PlayerPrefs.GetFloat("lotteryWarpRestInMinuteTime");
        // 2ストーリー以降
        if (mm.chapter >= 2) {
            // チュートリアルは終了扱いにする
            PlayerPrefs.SetInt("tutorialFlickBaggage", 2);
            // From chapter 2 on, every tutorial is stored as finished (value 2, the END state), so
            // no hint ever appears there.
            PlayerPrefs.SetInt("tutorialFlick", 2);
            PlayerPrefs.SetInt("tutorialCage", 2);
            PlayerPrefs.SetInt("tutorialFever", 2);
            PlayerPrefs.SetInt("tutorialRemodel", 2);
        }
        // Only a saved END counts. Any other value, including NOW, restarts the step at NONE.
        tutorialFlickBaggage = PlayerPrefs.GetInt("tutorialFlickBaggage") == TUTORIAL_FLICKBAGGAGE_END ? TUTORIAL_FLICKBAGGAGE_END : TUTORIAL_FLICKBAGGAGE_NONE;
        tutorialFlick = PlayerPrefs.GetInt("tutorialFlick") == TUTORIAL_FLICK_END ? TUTORIAL_FLICK_END : TUTORIAL_FLICK_NONE;
        tutorialCage = PlayerPrefs.GetInt("tutorialCage") == TUTORIAL_CAGE_END ? TUTORIAL_CAGE_END : TUTORIAL_CAGE_NONE;
        tutorialFever = PlayerPrefs.GetInt("tutorialFever") == TUTORIAL_FEVER_END ? TUTORIAL_FEVER_END : TUTORIAL_FEVER_NONE;
        tutorialRemodel = PlayerPrefs.GetInt("tutorialRemodel") == TUTORIAL_REMODEL_END ? TUTORIAL_REMODEL_END : TUTORIAL_REMODEL_NONE;
        // Starts the 3-minute banner wait from the fixed past default, so the wait has already
        // passed.
        bannerNoActiveStartTime = defaultDateTime;
        // 終了後の遷移先
        endType = END_TYPE_NONE;
        // チュートリアル
        float basePosY = 0f;
        // The flick-item hint objects start hidden until SetTutorial picks an item.
        tutorialFlickBaggageObj = this.transform.parent.FindChild("UI/Tutorial/FlickBaggage").gameObject;
        tutorialFlickBaggageYajirushiObj = this.transform.parent.FindChild("UI/Tutorial/FlickBaggageYajirushi").gameObject;
        tutorialFlickBaggageObj.SetActive(false);
        tutorialFlickBaggageYajirushiObj.SetActive(false);
        basePosY = this.transform.parent.FindChild("UI/Tutorial/Cage").localPosition.y;
        // Each hint gets its endless bob or slide tween here, then the object is hidden.
        // SetTutorial only toggles visibility later.
        iTween.MoveTo(this.transform.parent.FindChild("UI/Tutorial/Cage").gameObject,iTween.Hash(
            "y",basePosY + 50f,
            "time",0.5f,
            "easetype",iTween.EaseType.linear,
            "looptype",iTween.LoopType.pingPong
        ));
        this.transform.parent.FindChild("UI/Tutorial/Cage").gameObject.SetActive(false);
        basePosY = this.transform.parent.FindChild("UI/Tutorial/FlickYajirushi").localPosition.y;
        // The flick arrow slides 300 units down on a repeating loop. The other hints bob 50 units
        // up and down.
        iTween.MoveTo(this.transform.parent.FindChild("UI/Tutorial/FlickYajirushi").gameObject,iTween.Hash(
            "y",basePosY - 300f,
            "time",1f,
            "easetype",iTween.EaseType.linear,
            "looptype",iTween.LoopType.loop
        ));
        this.transform.parent.FindChild("UI/Tutorial/Flick").gameObject.SetActive(false);
        // Flick panel and arrow both hidden until the speed step starts.
        this.transform.parent.FindChild("UI/Tutorial/FlickYajirushi").gameObject.SetActive(false);
        basePosY = this.transform.parent.FindChild("UI/Tutorial/Fever").localPosition.y;
        // The fever hint bobs like the cage hint.
        iTween.MoveTo(this.transform.parent.FindChild("UI/Tutorial/Fever").gameObject,iTween.Hash(
            "y",basePosY + 50f,
            "time",0.5f,
            "easetype",iTween.EaseType.linear,
            "looptype",iTween.LoopType.pingPong
        ));
        this.transform.parent.FindChild("UI/Tutorial/Fever").gameObject.SetActive(false);
        basePosY = this.transform.parent.FindChild("UI/Tutorial/Remodel").localPosition.y;
        // The remodel hint bobs the same way.
        iTween.MoveTo(this.transform.parent.FindChild("UI/Tutorial/Remodel").gameObject,iTween.Hash(
            "y",basePosY + 50f,
            "time",0.5f,
            "easetype",iTween.EaseType.linear,
            "looptype",iTween.LoopType.pingPong
        ));
        this.transform.parent.FindChild("UI/Tutorial/Remodel").gameObject.SetActive(false);
        // 訪問できるアプリのランダムセット
		int iconRand = UnityEngine.Random.Range(0, 7);
		// Range(0, 7) yields 0 to 6, and each value has exactly one branch that stores the index
		// and sets the matching icon sprite.
		if(iconRand == ICON_OBTENIX) {
			iconObtenix = ICON_OBTENIX;
			this.transform.parent.FindChild("UI/Icon/IconObtenix(Image)").GetComponent<Image>().sprite = rs.iconObtenix;
		} else if(iconRand == ICON_AMASAN) {
			iconObtenix = ICON_AMASAN;
			this.transform.parent.FindChild("UI/Icon/IconObtenix(Image)").GetComponent<Image>().sprite = rs.iconAmasan;
		} else if(iconRand == ICON_HERABUNA) {
			iconObtenix = ICON_HERABUNA;
			this.transform.parent.FindChild("UI/Icon/IconObtenix(Image)").GetComponent<Image>().sprite = rs.iconHerabuna;
		} else if(iconRand == ICON_MAOUDARUI) {
			iconObtenix = ICON_MAOUDARUI;
			this.transform.parent.FindChild("UI/Icon/IconObtenix(Image)").GetComponent<Image>().sprite = rs.iconMaoudarui;
		} else if(iconRand == ICON_KARAAGE) {
			iconObtenix = ICON_KARAAGE;
			this.transform.parent.FindChild("UI/Icon/IconObtenix(Image)").GetComponent<Image>().sprite = rs.iconKaraage;
		} else if(iconRand == ICON_HIYOKOGOURMET) {
			iconObtenix = ICON_HIYOKOGOURMET;
			this.transform.parent.FindChild("UI/Icon/IconObtenix(Image)").GetComponent<Image>().sprite = rs.iconHiyokogourmet;
		} else if(iconRand == ICON_NEKONOONGAESHI) {
			iconObtenix = ICON_NEKONOONGAESHI;
			this.transform.parent.FindChild("UI/Icon/IconObtenix(Image)").GetComponent<Image>().sprite = rs.iconNekonoongaeshi;
		}
        // ショップ、設定は表示にして最後必要な時に非表示にしてる
        this.transform.parent.FindChild("UI/Icon/IconShop(Image)").gameObject.SetActive(true);
        // Shop and setting icons are shown, and the alternative setting icon is hidden.
        this.transform.parent.FindChild("UI/Icon/IconSetting(Image)").gameObject.SetActive(true);
        this.transform.parent.FindChild("UI/Icon/IconSettingAmazon(Image)").gameObject.SetActive(false);
        // 一時停止状態で開始
        SetMode(Mode.pause);
    }
    /// <summary>
    /// フレーム更新。
    /// </summary>
    void Update () {
        // The do/while repeats when a mode change must run the new mode's entry in the same frame.
        // Only play to feverReady and moveEpiStory to pauseDetail set isNext. Mode blocks below
        // are separate if statements, so a change to a later mode also runs in this pass.
        bool isNext = false;
        do {
            isNext = false;
            // 始まり
            if (mode == Mode.ready) {
                // Entry step of ready: stop the belt, note the current whole meter for the save
                // trigger, hide both detail panels, and save once.
                if (count == 0) {
                    time = 0f;
                    conveyor.SetMode(Conveyor.Mode.none);
                    // Floor of the meter. Play saves each time the meter passes sPoint + 1.
                    sPoint = Mathf.FloorToInt(conveyor.GetMeter());
                    detail.SetActive(false);
                    detailBook.SetActive(false);
                    // メーターバーのキー位置をセット
                    SetMeterBarKey();
                    // Pending fever skips the start telop. SetMode(feverReady) resets count, so
                    // the feverReady block below runs its entry in this same pass.
                    if (feverReadyFlag) {
                        SetMode(Mode.feverReady);
                    } else {
                        // アニメーション
                        iTween.Stop(telopObj);
                        readyObj.SetActive(true);
                        telopObj.GetComponent<Image>().sprite = rs.telopStart;
                        telopObj.GetComponent<Image>().SetNativeSize();
                        telopObj.transform.localPosition = new Vector3(1080f, 0f);
                        iTween.Defaults.easeType = iTween.EaseType.linear;
                        float move_start_time       = 0.5f;
                        float move_start_delay_time = 0.3f;
                        float move_end_delay_time   = 1.8f;
                        // First tween slides the telop to centre after 0.3 s. The second, delayed
                        // 1.8 s, slides it out to the left. Both finish before the 2.5 s hand-over
                        // to play.
                        iTween.MoveTo(telopObj,iTween.Hash(
                            "position",Vector3.zero,
                            "time",move_start_time,
                            "delay",move_start_delay_time
                        ));
                        iTween.MoveTo(telopObj,iTween.Hash(
                            "position",new Vector3(-1080f,0f),
                            "time",move_start_time,
                            "delay",move_end_delay_time
                        ));
                        SoundManager.Instance.StopBGM();
                        SoundManager.Instance.PlayBGM(SoundManager.bgm.BGM_GAME);
                    }
                    // Banner ads on and the ad icon off during the intro. The play entry step
                    // turns the icon back on.
                    mm.SetVisibilityAdvertisingBanner(true);
                    mm.SetVisibilityAdvertisingIcon(false);
                    S();
                }
                // Seconds since ready began, reset at entry.
                this.time += Time.deltaTime;
                // After 2.5 s the telop hides and play starts. The play block runs its entry later
                // in this same pass.
                if (time >= 2.5f) {
                    readyObj.SetActive(false);
                    SetMode(Mode.play);
                }

            }
            // Entry step of feverReady: stop the belt, clear the banner, run the fever telop, copy
            // feverReadyTime into feverTime, reset fever counters, pick fever cars and speed,
            // switch visuals and music, and save.
            if (mode == Mode.feverReady) {
                if (count == 0) {
                    time = 0f;
                    // timePat 0 means the drop-area sweep has not happened yet.
                    timePat = 0;
                    // アイテム演出用に停止しとく
                    conveyor.SetMode(Conveyor.Mode.stop);
                    // 広告は消す
                    banner.None();
                    // アニメーション
                    iTween.Stop(telopObj);
                    // Same slide-in and slide-out timing as the ready telop.
                    readyObj.SetActive(true);
                    telopObj.GetComponent<Image>().sprite = rs.telopFever;
                    telopObj.GetComponent<Image>().SetNativeSize();
                    telopObj.transform.localPosition = new Vector3(1080f, 0f);
                    iTween.Defaults.easeType = iTween.EaseType.linear;
                    float move_start_time       = 0.5f;
                    float move_start_delay_time = 0.3f;
                    float move_end_delay_time   = 1.8f;
                    iTween.MoveTo(telopObj,iTween.Hash(
                        "position",new Vector3(0f,0f),
                        "time",move_start_time,
                        "delay",move_start_delay_time
                    ));
                    iTween.MoveTo(telopObj,iTween.Hash(
                        "position",new Vector3(-1080f,0f),
                        "time",move_start_time,
                        "delay",move_end_delay_time
                    ));
                    // feverTime is set before SetNextBaggageMeter, which checks it to choose the
                    // tight fever spacing.
                    this.feverReadyFlag = false;
                    this.feverTime = feverReadyTime;
                    feverBaggageCount = 0;
                    // feverCarFlag must be true before SetCar so fever cars are chosen. Play mode
                    // clears it only after fever ends and all fever items are gone.
                    feverCarFlag = true;
                    feverImageTime = 0f;
                    feverImagePart = 0;
                    // Spacing now follows the fever rule. For example, with speed max 2 the
                    // baseline is 0.204 m/s, and 0.204 * 30 s = 6.12 is above 0.034, so items
                    // spawn every 0.034 m.
                    SetNextBaggageMeter();
                    SetCar();
                    SetFeverSpeed();
                    SetTextFeverInit(true);
                    SetTextFever();
                    // Switches the conveyor's fever look on. Play mode switches it off when the
                    // timer ends.
                    conveyor.SetKingFeverInit(true);
                    SoundManager.Instance.StopBGM();
                    SoundManager.Instance.PlayBGM(SoundManager.bgm.BGM_FEVER);
                    mm.SetVisibilityAdvertisingIcon(false);
                    S();
                }
                // Counts time for the sweep at 0.5 s and the exit check at 2.5 s.
                this.time += Time.deltaTime;
                // 残っているアレを車に飛ばす
                if (timePat == 0 && time >= 0.5f) {
                    // One-time sweep of every item resting in the drop area. Plain items are
                    // sorted to a car for the player, and special items are queued to open.
                    timePat = 1;
                    for (int i = 0; i < conveyor.GetDropList().Count; i++) {
                        Baggage baggage = conveyor.GetDropList()[i];
                        if (baggage != null) {
                            // Only items still in STATE_DROP are swept, so items already leaving
                            // are not sent twice.
                            if (baggage.toDropAnim != Baggage.STATE_DROP) {
                                continue;
                            }
			                if(baggage.GetSpecial() != null) {
			                    // A special item is queued once. The check prevents a duplicate
			                    // entry when the same item is met again.
			                    if (specialBaggageList.Exists(obj => obj == baggage)) {
			                        continue;
			                    } else {
			                        specialBaggageList.Add(baggage);
			                    }
			                } else {
                                // Auto-sorting: the item goes left when it fits the left car and
                                // right otherwise. The tween always passes success as true, so
                                // every swept item pays.
                                baggageAnimationList.Add(baggage);
                                bool success = IsSorting(leftCar,baggage);
					            Car car = null;
					            Eff eff = null;
                                int minusPos = -1;
                                if (success) {
                                    car = leftCar;
                                    eff = leftEff;  
                                    minusPos = -1;
                                } else {
                                    car = rightCar;
                                    eff = rightEff;
                                    minusPos = 1;
                                }
					            // The first segment ends at (170 * minusPos, -150) and then the
					            // effect point, over 0.3 s with no delay.
					            Vector3 moveTargetPos = new Vector3(170f * minusPos,-150f);
					            Vector3 effPos = new Vector3(EFF_POS_X * minusPos,EFF_POS_Y);
					            float move_delay = 0f;
					            float move_time       = 0.3f;
					            float move_delay_time = 0.3f;
					            float jump_time       = 0.45f;
					            Vector3[] moveEffList = new Vector3[2];
					            moveEffList[0]        = moveTargetPos;
					            moveEffList[1]        = effPos;
					            // The first path runs straight away. The jump path below waits 0.3
					            // s so it starts as this path ends.
					            iTween.MoveTo(baggage.gameObject,iTween.Hash(
					                "path",moveEffList,
					                "time",move_time,
					                "delay",move_delay,
					                "easetype",iTween.EaseType.linear
					            ));
					            // The jump tween calls OnMiddleValue when it starts, which pays
					            // and plays effects, and OnCompleteValue when it ends, which
					            // destroys the item. combo is copied into the table here, so the
					            // payout uses the value at this moment.
					            Vector3[] jumpList = new Vector3[3];
					            jumpList[0] = new Vector3(JUMP0_POS_X * minusPos,JUMP0_POS_Y);
					            jumpList[1] = new Vector3(JUMP1_POS_X * minusPos,JUMP1_POS_Y);
					            jumpList[2] = new Vector3(JUMP2_POS_X * minusPos,JUMP2_POS_Y);
					            iTween.MoveTo(baggage.gameObject,iTween.Hash(
					                "path",jumpList,
					                "time",jump_time,
					                "delay",move_delay_time,
					                "onstart","OnMiddleValue",
					                "onstarttarget",this.gameObject,
					                "onstartparams",new Hashtable{
					                    {"success",true},
					                    {"car",car},
					                    {"eff",eff},
					                    {"baggage",baggage},
					                    {"combo",combo},
					                    {"isCombo",false}
					                },
					                "oncomplete","OnCompleteValue",
					                "oncompletetarget",this.gameObject,
					                "oncompleteparams",new Hashtable{
					                    {"baggage",baggage}
					                }
					            ));
					            // Stretch to 0.6 by 1.2 over 0.2 s, then settle to 0.8 by 0.8 from
					            // 0.2 s, for a squash on launch.
					            iTween.ScaleTo(baggage.gameObject,iTween.Hash(
					                "scale",new Vector3(0.3f,0.6f) * 2f,
					                "time",0.2f
					            ));
					            iTween.ScaleTo(baggage.gameObject,iTween.Hash(
					                "scale",new Vector3(0.4f,0.4f) * 2f,
					                "time",0.2f,
					                "delay",0.2f
					            ));
				                // Marks the item as leaving so neither sweep nor swipe picks it up
				                // again.
				                baggage.toDropAnim = Baggage.STATE_TO_LEAVE_FROM_FEVER;
			                }
                        }
                    }
                    // Opens the first queued special item if no plain item is in flight. Otherwise
                    // OnCompleteValue tries again as each flight ends.
                    AppearDetail();
                }
                // After 2.5 s: a special item being opened moves to pauseDetail. Otherwise play
                // starts only once both lists are empty, checked again each frame.
                if (timePat == 1 && time >= 2.5f) {

                    // Unity objects convert to bool, which is false for null or destroyed objects.
                    if (this.speAnimBaggage || this.speAnimBaggage2) {
                        SetMode(Mode.pauseDetail);
                    } else if(baggageAnimationList.Count == 0 && specialBaggageList.Count == 0) {
                        // The telop is hidden when play starts; the play entry step hides it
                        // again, so both paths end hidden.
                        readyObj.SetActive(false);
                        SetMode(Mode.play);
                    }
                }
            }
            // Entry step of play: the belt moves, tweens paused by pause or pauseDetail resume,
            // the telop hides and the ad icon returns.
            if (mode == Mode.play) {
                if (count == 0) {
                    conveyor.SetMode(Conveyor.Mode.move);
                    iTween.Resume();
                    readyObj.SetActive(false);
                    mm.SetVisibilityAdvertisingIcon(true);
                }
                // Opening a special item takes priority over all play logic on this frame.
                if (this.speAnimBaggage || this.speAnimBaggage2) {
                    SetMode(Mode.pauseDetail);
                } else if (feverReadyFlag) {
                    // 演出中のアレが無くなったらフィーバー開始
                    if (baggageAnimationList.Count == 0 && specialBaggageList.Count == 0) {
                        SetMode(Mode.feverReady);
                        // Rerun the loop so feverReady's entry runs on this frame.
                        isNext = true;
                    }
                }else {
                    // フィーバー中のタイム
                    if (feverTime > 0f) {
                        // Countdown of the fever timer. On reaching zero it is clamped to exactly
                        // 0, which the car reset and banner checks compare with.
                        feverTime -= Time.deltaTime;
                        if (feverTime <= 0f) {
                            feverTime = 0f;
                            // Restores the normal panel, backgrounds, conveyor look and game
                            // music.
                            SetTextFeverInit(false);
                            conveyor.SetKingFeverInit(false);
                            // BGMを戻す
                            SoundManager.Instance.StopBGM();
                            SoundManager.Instance.PlayBGM(SoundManager.bgm.BGM_GAME);
                        } else {
                            // Only while time remains does the countdown display and title
                            // animation update.
                            SetTextFever();
                        }
                    }
                    // ここでフィーバー用の車リセット
                    if (feverCarFlag && feverTime == 0f && feverBaggageCount == 0) {
                        // Fever cars stay until every fever item has been sorted or opened, so
                        // those items keep a matching car.
                        feverCarFlag = false;
                        SetCar();
                    }
                    // 一定以上メーターがたまったら
                    if (!endBaggageFlag && conveyor.GetMeter() > nextBaggageMeter) {
                        // アレ作成
                        Baggage baggage = null;
                        // Spawn priority: final clear item, then a due book, then plain items
                        // while the tutorials run, then the fever rules, then the normal rules.
                        if (lastBaggageFlag) {
                            // クリア用のアイテム
                            int id = int.Parse(SettingData.chapterDataList[mm.chapter]["clearItemId"].ToString());
                            // The clear item's id comes from the chapter data. endBaggageFlag then
                            // stops every later spawn.
                            baggage = conveyor.MoveBaggage(Baggage.ID_TREASURE,1,id);
                            endBaggageFlag = true;
                        } else {
                            // 次に作られるアイテムが本だったら
                            bool isBook = false;
                            // A book is due once the meter passes the book's "meter" value.
                            Hashtable book = null;
                            if (nextBookAppearNum != -1) {
                                book = SettingData.collectionBooksList[mm.chapter][nextBookAppearNum];
                                float meter = float.Parse(book["meter"].ToString());
                                if (conveyor.GetMeter() > meter) {
                                    isBook = true;
                                }
                            }
                            if (isBook) {
                                // Advances to the next book, or -1 after the last, then moves the
                                // bar key to it.
                                baggage = conveyor.MoveBaggage(Baggage.ID_BOOK,1,nextBookAppearNum);
                                nextBookAppearNum++;
                                if (nextBookAppearNum == bookNumList.Count) {
                                    nextBookAppearNum = -1;
                                }
                                // The bar key moves to the next book or hides when none is left.
                                SetMeterBarKey();
                            } else {
                                // Special items spawn only after both flick tutorials are
                                // finished.
                                if (tutorialFlickBaggage == TUTORIAL_FLICKBAGGAGE_END && tutorialFlick == TUTORIAL_FLICK_END) {
                                    // During fever, only the last feverSpecialLastTime seconds
                                    // spawn special items. The rest of fever spawns plain items.
                                    if (feverTime > 0f) {
                                        // フィーバータイムが指定時間以下の場合はスペシャルアイテムを作る
                                        if (feverTime <= feverSpecialLastTime) {
                                            // 該当アイテムある時
                                            int specialId = GetConditionsSpecialId();
                                            // A goal item (17, 18 or 19) whose condition is met
                                            // comes first. Otherwise another special item is
                                            // chosen.
                                            if (specialId != -1) {
                                                baggage = conveyor.MoveBaggage(Baggage.ID_TREASURE,1,specialId);
                                                // Marks the item as on the belt so it is not offered
                                                // again while it travels.
                                                itemStageInList[specialId] = true;
                                                // なかったら
                                            } else {
                                                // その他のアイテム
                                                int otherId = GetConditionsOtherSpecialId();
                                                // When no goal item qualifies, any other special
                                                // item is spawned instead.
                                                baggage = conveyor.MoveBaggage(Baggage.ID_TREASURE,1,otherId);
                                                // Marks the chosen item as on the belt.
                                                itemStageInList[otherId] = true;
                                            }
                                        } else {
                                            // Plain fever item with id and colour drawn by
                                            // SetBaggageDataList.
                                            SetBaggageDataList();
                                            // Reads the id and colour that SetBaggageDataList just
                                            // stored.
                                            baggage = conveyor.MoveBaggage(baggageDataList[0],baggageDataList[1]);
                                        }
                                    } else {
                                        // Outside fever, a qualifying goal item always wins.
                                        // Otherwise Range(0,1000) < specialPer * 10 gives
                                        // specialPer percent; with specialPer 5, values 0 to 49 of
                                        // 1000 hit, which is 5%.
                                        int specialId = GetConditionsSpecialId();
                                        if (specialId != -1) {
                                            baggage = conveyor.MoveBaggage(Baggage.ID_TREASURE,1,specialId);
                                            // Marks the goal item as on the belt.
                                            itemStageInList[specialId] = true;
                                        } else if (UnityEngine.Random.Range(0,1000) < specialPer * 10) {
                                            // その他のアイテム
                                            int otherId = GetConditionsOtherSpecialId();
                                            // Other special item picked by
                                            // GetConditionsOtherSpecialId.
                                            baggage = conveyor.MoveBaggage(Baggage.ID_TREASURE,1,otherId);
                                            // Marks that item as on the belt.
                                            itemStageInList[otherId] = true;
                                        } else {
                                            SetBaggageDataList();
                                            // Plain item from the current car rules.
                                            baggage = conveyor.MoveBaggage(baggageDataList[0],baggageDataList[1]);
                                        }
                                    }
                                } else {
                                    SetBaggageDataList();
                                    // Plain items only while either flick tutorial is unfinished.
                                    baggage = conveyor.MoveBaggage(baggageDataList[0],baggageDataList[1]);
                                }
                            }
                        }
                        // Items spawned during fever are tagged and counted. The count falls as
                        // they are flung or opened.
                        if (feverTime > 0f) {
                            baggage.fever = true;
                            feverBaggageCount++;
                        }
                        // Schedules the next spawn. It does nothing once the final item is
                        // flagged.
                        SetNextBaggageMeter();
                    }
                    // Updates the stop and move bubbles before input, every normal play frame.
                    SetTower();
                    // タップされた時の処理
                    Touch();
                    // ゴールに着いたか、乗れる個数が一杯ならベルトコンベアの移動を止める
                    if (conveyor.GetMeter() >= goalMeter) {
                        // The belt stops at the goal or when the drop area holds its maximum, and
                        // speed is zeroed.
                        conveyor.SetMode(Conveyor.Mode.stop);
                        conveyor.SetSpeedZero();
                    } else if (conveyor.GetDropCount() >= conveyor.GetDropCountMax()) {
                        conveyor.SetMode(Conveyor.Mode.stop);
                        conveyor.SetSpeedZero();
                    } else if (conveyor.GetMode() == Conveyor.Mode.stop) {
                        // Restart only happens when leaving the stopped state, and speed drops
                        // back to the minimum.
                        conveyor.SetMode(Conveyor.Mode.move);
                        conveyor.SetSpeedToMinSpeed();
                    }
                    // 買えるポップアップのやつ
                    // モーター
                    buyMotorLevelFlag = false;
                    // A level-up mark shows when money reaches the price, as the buy buttons allow.
                    if (conveyor.motorLevel < SettingData.motorLevelNeedMoneyList.Length) {
                        // Each level indexes its price list. The outer check keeps the index in
                        // range at the top level.
                        if (mm.money >= SettingData.motorLevelNeedMoneyList[conveyor.motorLevel]) {
                            buyMotorLevelFlag = true;
                        }
                    }
                    // オイル
                    buyOilLevelFlag = false;
                    // Same rule for oil.
                    if (conveyor.oilLevel < SettingData.oilLevelNeedMoneyList.Length) {
                        if (mm.money >= SettingData.oilLevelNeedMoneyList[conveyor.oilLevel]) {
                            buyOilLevelFlag = true;
                        }
                    }
                    // ケージ
                    buyCageLevelFlag = false;
                    // Same rule for the cage.
                    if (conveyor.cageLevel < SettingData.cageLevelNeedMoneyList.Length) {
                        if (mm.money >= SettingData.cageLevelNeedMoneyList[conveyor.cageLevel]) {
                            buyCageLevelFlag = true;
                        }
                    }
                    // スコアを加点
                    if (conveyor.GetMeter() >= sPoint + 1) {
			            // At most one whole meter per frame is counted. For sPoint 4 and meter
			            // 5.02 this saves and sets sPoint to 5.
			            sPoint++;
                        // Sets the save request checked just below.
                        sFlag = true;
		            }
		            // sFlag can also be set by OnCompleteValue. Either way one save runs here.
		            if (sFlag) {
			            sFlag = false;
                        // One save per request.
                        S();
		            }
                    // スピード2以上を200秒続ける
                    if (!itemSpeed200) {
                        // The timer counts only while speed stays at 2 or more. Dropping below
                        // resets it, so the 200 s must be continuous.
                        if (conveyor.GetSpeed() >= 2) {
                            itemSpeed200Time += Time.deltaTime;
                            if (itemSpeed200Time >= 200f) {
                                // Sets the speed flag once the 200 seconds are reached.
                                itemSpeed200 = true;
                            }
                        } else {
                            // Any frame below speed 2 restarts the count.
                            itemSpeed200Time = 0f;
                        }
                    }
                    // Banner lottery and tutorial hints run only on normal play frames, not while
                    // waiting for fever or during an opening.
                    SetLottyBanner();
                    SetTutorial();
                }
            }
            // Entry step of pause: stop the belt and pause every iTween. Play's entry step resumes
            // them.
            if (mode == Mode.pause) {
                if (count == 0) {
                    conveyor.SetMode(Conveyor.Mode.stop);
                    iTween.Pause();
                }
            }
            // アイテム加速する演出用
            if (mode == Mode.pauseDetail) {
                // Entry step of pauseDetail: freeze the belt and every tween. The opening
                // animation below is moved by hand, so it keeps running.
                if (count == 0) {
                    conveyor.SetMode(Conveyor.Mode.stop);
                    iTween.Pause();
                }
                // アイテム加速する演出
                if (speAnimBaggage != null) {
                    // Each 1/60 s the tapped item moves 2% of its remaining distance toward
                    // subPersCamera and loses 0.02 alpha. From full alpha it fades out in about 50
                    // frames at 60 fps.
                    Vector3 target = mm.subPersCamera.transform.position;
                    Vector3 from = speAnimBaggage.transform.position;
                    speAnimBaggage.transform.position += (target - from) * 0.02f * Time.deltaTime * 60f;
                    SpriteRenderer spriteRenderer = speAnimBaggage.GetComponent<SpriteRenderer>();
                    spriteRenderer.color = new Color(1,1,1,spriteRenderer.color.a - 0.02f * Time.deltaTime * 60f);
                    // Re-parented under DropUp with a high sibling index, so it draws above the
                    // other items.
                    speAnimBaggage.transform.SetParent(this.transform.parent.FindChild("UI_Move/DropUp"));
                    speAnimBaggage.transform.SetSiblingIndex(100);
                    if (spriteRenderer.color.a <= 0f) {
                        // When faded out, the matching panel opens by the "id" of the item's
                        // special data.
                        if (speAnimBaggage.GetId() == Baggage.ID_TREASURE) {
                            int index = int.Parse(speAnimBaggage.GetSpecial()["id"].ToString());
                            SetDetail(index);
                        } else if (speAnimBaggage.GetId() == Baggage.ID_BOOK) {
                            int index = int.Parse(speAnimBaggage.GetSpecial()["id"].ToString());
                            SetDetailBook(index);
                        }
                        // A tapped fever item leaves the fever count here, since it will never be
                        // flung.
                        if (speAnimBaggage.fever) {
                            speAnimBaggage.fever = false;
                            feverBaggageCount--;
                        }
                        iTween.Stop(speAnimBaggage.gameObject);
                        // Destroys the item and clears the field. The mode stays pauseDetail until
                        // DeleteDetail picks the next one.
                        conveyor.DestroyBaggage(speAnimBaggage);
                        speAnimBaggage = null;
                        S();
                    }
                } else if (speAnimBaggage2 != null) {
                    // A drop-area item grows by 0.02 scale and loses 0.02 alpha per 1/60 s instead
                    // of moving.
                    speAnimBaggage2.transform.localScale += Vector3.one * 0.02f * Time.deltaTime * 60f;
                    Image image = speAnimBaggage2.GetComponent<Image>();
                    image.color = new Color(1,1,1,image.color.a - 0.02f * Time.deltaTime * 60f);
                    speAnimBaggage2.transform.SetParent(this.transform.parent.FindChild("UI_Move/DropUp"));
                    speAnimBaggage2.transform.SetSiblingIndex(100);
                    // When faded out, the panel opens the same way as for a tapped item.
                    if (image.color.a <= 0f) {
                        if (speAnimBaggage2.GetId() == Baggage.ID_TREASURE) {
                            int index = int.Parse(speAnimBaggage2.GetSpecial()["id"].ToString());
                            SetDetail(index);
                        } else if (speAnimBaggage2.GetId() == Baggage.ID_BOOK) {
                            int index = int.Parse(speAnimBaggage2.GetSpecial()["id"].ToString());
                            SetDetailBook(index);
                        }
                        // speAnimBaggage2 comes from the drop area. Its fever count was already
                        // reduced when it was flung, so only the destroy and save happen here.
                        iTween.Stop(speAnimBaggage2.gameObject);
                        conveyor.DestroyBaggage(speAnimBaggage2);
                        speAnimBaggage2 = null;
                        // Saves once the drop-area item is gone.
                        S();
                    }
                }
            }
            // エンド
            if (mode == Mode.end) {
                // Entry step of end: resume tweens in case a pause left them frozen, stop the
                // belt, slide the end telop in (it never slides out), play the end jingle, save,
                // and record the play count.
                if (count == 0) {
                    iTween.Resume();
                    time = 0f;
                    // timePat 0 means the end sweep has not happened yet.
                    timePat = 0;
                    // アイテム演出用に停止しとく
                    conveyor.SetMode(Conveyor.Mode.stop);
                    // Speed is zeroed as well as stopped, so the belt stays still.
                    conveyor.SetSpeedZero();
                    // アニメーション
                    iTween.Stop(telopObj);
                    // Same slide-in timing as the other telops, with no slide-out tween.
                    readyObj.SetActive(true);
                    telopObj.GetComponent<Image>().sprite = rs.telopEnd;
                    telopObj.GetComponent<Image>().SetNativeSize();
                    telopObj.transform.localPosition = new Vector3(1080f, 0f);
                    iTween.Defaults.easeType = iTween.EaseType.linear;
                    float move_start_time       = 0.5f;
                    float move_start_delay_time = 0.3f;
                    // The telop slides to centre after 0.3 s and stays there.
                    iTween.MoveTo(telopObj,iTween.Hash(
                        "position",Vector3.zero,
                        "time",move_start_time,
                        "delay",move_start_delay_time
                    ));
                    // Music and effects stop before the end jingle plays.
                    SoundManager.Instance.StopBGM();
                    SoundManager.Instance.StopSE();
                    SoundManager.Instance.PlaySE(SoundManager.se.JNG_GAME_END);
                    mm.SetVisibilityAdvertisingIcon(false);
                    // Saves the end state before the play count is recorded below.
                    S();
                    // プレイ回数をセット
                    PlayerPrefs.SetInt("game" + mm.chapter,mm.round + 1);
                }
                // Counts time for the sweep at 0.5 s and the exit at 3 s.
                this.time += Time.deltaTime;
                // 残っているアレを車に飛ばす
                if (timePat == 0 && time >= 0.5f) {
                    // Same one-time sweep as feverReady: plain items auto-sort and always pay, and
                    // special items are queued.
                    timePat = 1;
                    for (int i = 0; i < conveyor.GetDropList().Count; i++) {
                        Baggage baggage = conveyor.GetDropList()[i];
                        if (baggage != null) {
                            if (baggage.toDropAnim != Baggage.STATE_DROP) {
                                continue;
                            }
                            if(baggage.GetSpecial() != null) {
                                // A special item is queued only once.
                                if (specialBaggageList.Exists(obj => obj == baggage)) {
                                    continue;
                                } else {
                                    specialBaggageList.Add(baggage);
                                }
                            } else {
                                baggageAnimationList.Add(baggage);
                                // The left car is chosen when it fits the item; otherwise the
                                // right car.
                                bool success = IsSorting(leftCar,baggage);
                                Car car = null;
                                Eff eff = null;
                                int minusPos = -1;
                                if (success) {
                                    car = leftCar;
                                    eff = leftEff;
                                    minusPos = -1;
                                } else {
                                    car = rightCar;
                                    eff = rightEff;
                                    minusPos = 1;
                                }
                                Vector3 moveTargetPos = new Vector3(170f * minusPos,-150f);
                                Vector3 effPos = new Vector3(EFF_POS_X * minusPos, EFF_POS_Y);
                                float move_delay      = 0f;
                                float move_time       = 0.3f;
                                float move_delay_time = 0.3f;
                                float jump_time       = 0.45f;
                                Vector3[] moveEffList = new Vector3[2];
                                moveEffList[0] = moveTargetPos;
                                moveEffList[1] = effPos;
                                iTween.MoveTo(baggage.gameObject,iTween.Hash(
                                    "path",moveEffList,
                                    "time",move_time,
                                    "delay",move_delay,
                                    "easetype",iTween.EaseType.linear
                                ));
                                Vector3[] jumpList = new Vector3[3];
                                jumpList[0] = new Vector3(JUMP0_POS_X * minusPos,JUMP0_POS_Y);
                                jumpList[1] = new Vector3(JUMP1_POS_X * minusPos,JUMP1_POS_Y);
                                jumpList[2] = new Vector3(JUMP2_POS_X * minusPos,JUMP2_POS_Y);
                                // Same callbacks as the fever sweep, with success true and no
                                // combo popup.
                                iTween.MoveTo(baggage.gameObject,iTween.Hash(
                                    "path",jumpList,
                                    "time",jump_time,
                                    "delay",move_delay_time,
                                    "onstart","OnMiddleValue",
                                    "onstarttarget",this.gameObject,
                                    "onstartparams",new Hashtable{
                                        {"success",true},
                                        {"car",car},
                                        {"eff",eff},
                                        {"baggage",baggage},
                                        {"combo",combo},
                                        {"isCombo",false}
                                    },
                                    "oncomplete","OnCompleteValue",
                                    "oncompletetarget",this.gameObject,
                                    "oncompleteparams",new Hashtable{
                                        {"baggage",baggage}
                                    }
                                ));
                                iTween.ScaleTo(baggage.gameObject,iTween.Hash(
                                    "scale",new Vector3(0.3f,0.6f) * 2f,
                                    "time",0.2f
                                ));
                                iTween.ScaleTo(baggage.gameObject,iTween.Hash(
                                    "scale",new Vector3(0.4f,0.4f) * 2f,
                                    "time",0.2f,
                                    "delay",0.2f
                                ));
                                // Leaving items are not swept twice.
                                baggage.toDropAnim = Baggage.STATE_TO_LEAVE_FROM_FEVER;
                            }
                        }
                    }
                    // Opens the first queued special item once no plain item is flying.
                    AppearDetail();
                }
                // After 3 s the story screen is the next stop, even if details are still pending.
                // moveEpiStory waits for them.
                if (timePat == 1 && time >= 3f) {
                    // endType TO_STORY makes DeleteDetail return here after each opening.
                    this.endType = END_TYPE_TO_STORY;
                    // Hands over to moveEpiStory.
                    SetMode(Mode.moveEpiStory);
                }
            }
            // エピソードストーリーへ遷移
            if (mode == Mode.moveEpiStory) {
                // An opening still running moves to pauseDetail in this same frame. DeleteDetail
                // brings control back here because endType is TO_STORY.
                if (this.speAnimBaggage || this.speAnimBaggage2) {
                    SetMode(Mode.pauseDetail);
                    isNext = true;
                } else if (baggageAnimationList.Count == 0 && specialBaggageList.Count == 0 && mm.GetMode() != MainManager.Mode.epiStory) {
                    mm.SetMode(MainManager.Mode.epiStory);
                }    
            }
        } while(isNext);
        // Marks the end of the frame for this mode. After any SetMode in the loop, the next frame
        // sees count 1, so entry steps run once.
        count++;
    }
    void LateUpdate() {
        // Counters redraw after Update in every mode, so they show that frame's meter, money and
        // speed.
        SetText();
    }
    /// <summary>
    /// ゲーム用のモードを取得
    /// </summary>
    public Mode GetMode() {
        // Current game mode for other scripts.
        return mode;
    }
    /// <summary>
    /// ゲーム用のモードをセット
    /// </summary>
    public void SetMode(Mode mode) {
        // Setting the same mode again reruns its entry step, because count returns to 0.
        this.mode = mode;
        this.count = 0;
    }
    /// <summary>
    /// 表示内容を更新
    /// </summary>
    private void SetText() {
        // バーアニメーション
        meterBarOnImage.fillAmount = conveyor.GetMeter() / goalMeter;
        // Level-up marks follow the flags set in play. In other modes they keep their last values.
        powerMotorLevelUpImage.enabled = buyMotorLevelFlag;
        powerOilLevelUpImage.enabled = buyOilLevelFlag;
        powerCageLevelUpImage.enabled = buyCageLevelFlag;
        // 残りメーター数
        bool isOut = false;
        // Remaining meters times 10, floored and padded to 6 digits. Leading zeros are hidden, but
        // index 4 and after always show. For 3.47 m left the value is 34, drawn as "34".
        float remainMeterInt = Mathf.Max(0, goalMeter - conveyor.GetMeter());
        remainMeterInt = Mathf.Floor(remainMeterInt * 10f);
        string remainMeterStr = remainMeterInt.ToString().PadLeft(6, '0');
        for(int i = 0; i < 6; i++) {
            string num = remainMeterStr.Substring(i, 1);
            if (num != "0") { isOut = true; }
            else if (i == 4) { isOut = true; }
            if (isOut != remainMeterNumObjList[i].activeSelf) { remainMeterNumObjList[i].SetActive(isOut); }
            if (isOut) { remainMeterNumImageList[i].sprite = rs.numList[int.Parse(num)]; }
        }
        remainMeterCommaObjList[0].SetActive(remainMeterInt >= 10000);
        // 所持金
        isOut = false;
        // Money padded to 9 digits with leading zeros hidden and the last digit always shown. For
        // 12345 the digits "12345" show and only the 1,000 comma is on.
        string moneyStr = mm.money.ToString().PadLeft(9, '0');
        for(int i = 0; i < 9; i++) {
            string num = moneyStr.Substring(i, 1);
            if (num != "0") { isOut = true; }
            else if (i == 8) { isOut = true; }
            if (isOut != moneyNumObjList[i].activeSelf) { moneyNumObjList[i].SetActive(isOut); }
            if (isOut) { moneyNumImageList[i].sprite = rs.numList[int.Parse(num)]; }
        }
        moneyCommaObjList[0].SetActive(mm.money >= 1000000);
        moneyCommaObjList[1].SetActive(mm.money >= 1000);
        // スピード
		isOut = false;
        // Speed times 100, floored, in 3 digits. A speed of 1.25 draws "125", and zero draws a
        // single "0".
        bool isSpeedOut = conveyor.GetSpeed() == conveyor.GetSpeedMax();
        string speed = (Mathf.Max(0f, Mathf.Floor(conveyor.GetSpeed() * 100f)).ToString()).PadLeft(3, '0');
        for(int i = 0; i < 3; i++) {
            string num = speed.Substring(i, 1);
            if (num != "0") { isOut = true; }
            else if (i == 2) { isOut = true; }
            if (isOut != speedNumObjList[i].activeSelf) { speedNumObjList[i].SetActive(isOut); }
            if (isOut) { speedNumImageList[i].sprite = rs.numList[int.Parse(num)]; }
        }
        // 次のあれまでのメーター数
        isOut = false;
        // Distance to the next spawn times 1000 in 4 digits. For 0.0345 m the value is 34. The
        // comma shows from 1000 upward.
        float nextMeterInt = Mathf.Max(0,nextBaggageMeter - conveyor.GetMeter());
        nextMeterInt = Mathf.Floor(nextMeterInt * 1000f);
        string nextMeterStr = nextMeterInt.ToString().PadLeft(4, '0');
        for(int i = 0; i < 4; i++) {
            string num = nextMeterStr.Substring(i, 1);
            if (num != "0") { isOut = true; }
            else if (i == 3) { isOut = true; }
            if (isOut != nextMeterNumObjList[i].activeSelf) { nextMeterNumObjList[i].SetActive(isOut); }
            if (isOut) { nextMeterNumImageList[i].sprite = rs.comboNumList[int.Parse(num)]; }
        }
        nextMeterCommaObjList[0].SetActive((nextMeterInt >= 1000));
        // After the final item has spawned there is no next item, so the digits, comma and unit
        // mark are all hidden.
        if (endBaggageFlag) {
            for(int i = 0; i < 4; i++) {
                nextMeterNumObjList[i].SetActive(false);
            }
            nextMeterCommaObjList[0].SetActive(false);
            nextMeterMObj.SetActive(false);
        }
    }
    // フィーバータイム用の項目
    private void SetTextFeverInit(bool isFever) {
        // Fever swaps the remaining-meter panel for the timer, turns on the blinking effect and
        // loads the fever background sprites. The false branch restores the normal ones.
        if (isFever) {
            remainingMeterObj.SetActive(false);
            feverTimeObj.SetActive(true);
            // 点滅用
            this.transform.parent.FindChild("UI/FeverEff").gameObject.SetActive(true);
            this.transform.parent.FindChild("UI_Back/Background").GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/bg_b");
            this.transform.parent.FindChild("UI_Under/Background").GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/conveyer_center_b");
        } else {
            remainingMeterObj.SetActive(true);
            feverTimeObj.SetActive(false);
            // 点滅用削除
            this.transform.parent.FindChild("UI/FeverEff").gameObject.SetActive(false);
            this.transform.parent.FindChild("UI_Back/Background").GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/bg_a");
            this.transform.parent.FindChild("UI_Under/Background").GetComponent<Image>().sprite = Resources.Load<Sprite>("Texture/conveyer_center_a");
        }
    }
    /// <summary>
    /// Minutes and seconds as two digits each. For 75.4 s the digits are 0 1 1 5.
    /// </summary>
    private void SetTextFever() {
        string remainMinutes = Mathf.Floor(feverTime / 60f).ToString().PadLeft(2, '0');
        string remainSeconds = Mathf.Floor(feverTime % 60f).ToString().PadLeft(2, '0');
        feverTimeImageNumList[0].sprite = rs.numList[int.Parse(remainMinutes.Substring(0, 1))];
        feverTimeImageNumList[1].sprite = rs.numList[int.Parse(remainMinutes.Substring(1, 1))];
        feverTimeImageNumList[2].sprite = rs.numList[int.Parse(remainSeconds.Substring(0, 1))];
        feverTimeImageNumList[3].sprite = rs.numList[int.Parse(remainSeconds.Substring(1, 1))];
        // Every 0.3 s the fever title frame and the conveyor's fever frame both advance one step.
        // Subtracting 0.3 keeps the leftover time, so the rate does not drift.
        feverImageTime += Time.deltaTime;
        if (feverImageTime >= 0.3f) {
            feverImageTime -= 0.3f;
            feverImagePart = (feverImagePart + 1) % rs.feverList.Length;
            feverTimeObj.transform.FindChild("Fever(Image)").GetComponent<Image>().sprite = rs.feverList[feverImagePart];
            conveyor.piyotaFeverNum = (conveyor.piyotaFeverNum + 1) % rs.piyotaFeverList.Length;
        }
    }
    /// <summary>
    /// タップ位置を取得
    /// </summary>
    private Vector3 GetTouchPosition() {
        // Touch devices read the first touch, and others read the mouse. A touch device with no
        // touch returns zero.
        if (mm.IsSmartphone()) {
            if (Input.touches.Length > 0) {
                return Input.touches[0].position;
            }
        } else {
            return Input.mousePosition;
        }
        return Vector3.zero;
    }
    /// <summary>
    /// Turns raw input into at most one of Press, Release or Swipe per frame. Only the first
    /// tracked finger counts, and other fingers are ignored until all touches end.
    /// </summary>
    private void Touch() {
		// タップ状態取得
		Tap tapState = Tap.other;
        // Began maps to down, Ended and Canceled to up, and Moved and Stationary to swipe. The
        // mouse maps press, release and hold the same way.
        if (mm.IsSmartphone()) {
            if (Input.touches.Length > 0) {
                Touch touch = Input.touches[0];
                if (touchId == null) {
                    touchId = touch.fingerId;
                }
                if (touchId != null && touchId == touch.fingerId) {
                    if (touch.phase == TouchPhase.Began) {
                        tapState = Tap.down;
                    } else if (touch.phase == TouchPhase.Ended) {
                        tapState = Tap.up;
                    } else if (touch.phase == TouchPhase.Canceled) {
                        tapState = Tap.up;
                    } else if (touch.phase == TouchPhase.Moved) {
                        tapState = Tap.swipe;
                    } else if (touch.phase == TouchPhase.Stationary) {
                        tapState = Tap.swipe;
                    }
                }
            } else {
                touchId = null;
            }
        } else {
            if (Input.GetMouseButtonDown(0)) {
                tapState = Tap.down;
            } else if (Input.GetMouseButtonUp(0)) {
                tapState = Tap.up;
            } else if (Input.GetMouseButton(0)) {
                tapState = Tap.swipe;
            }
        }
        // The press frame never swipes, so a fling needs at least one later frame of movement.
        if (tapState == Tap.down) {
            Press();
        } else if (tapState == Tap.up) {
            Release();
        } else if (tapState == Tap.swipe) {
            Swipe();
        }
    }
    /// <summary>
    /// Called only from Touch during normal play frames.
    /// </summary>
    private void Press() {
        // The press point starts the swipe delta.
        Vector3 screenPosition = GetTouchPosition();
        // Swipe measures each frame's movement from this stored position.
        swipeScreenPosition = screenPosition;
        // ドラッグされていない時の処理
        if (!bringBaggage) {
            // A ray from subPersCamera picks the belt item under the finger. Only colliders whose
            // name contains "Baggage" count.
            RaycastHit hitInfo = new RaycastHit();
            Ray ray = mm.subPersCamera.ScreenPointToRay(screenPosition);
            if (Physics.Raycast(ray,out hitInfo)) {
                if (hitInfo.collider.name.IndexOf("Baggage") != -1) {
                    Baggage baggage = hitInfo.collider.GetComponent<Baggage>();
			        // Tapping a special item opens it at once and adds to the combo, capped at
			        // 999. Reaching 150 sets itemCombo200.
			        if(baggage.GetSpecial() != null) {
                        // 詳細表示
                        SetDetail1(baggage);
                        // The combo rises for each special item opened by tap.
                        combo++;
                        if (combo > 999) {
                            combo = 999;
                        }
                        if (combo >= 150) {
                            itemCombo200 = true;
                        }
    		        } else {
    			        // A plain item is held in bringBaggage until a fling, a release, or an
    			        // opened detail clears it.
    			        bringBaggage = baggage;
    		        }
                }
            }
        }
    }
    private void Release() {
        // Letting go drops the held item without sorting it.
        bringBaggage = null;
    }
    /// <summary>
    /// Movement is measured in mainCamera world units between the last and current pointer
    /// positions.
    /// </summary>
    private void Swipe() {
        Vector3 befScreenPosition = swipeScreenPosition;
        swipeScreenPosition = GetTouchPosition();
        // This frame's pointer movement in world space, used for the fling test and for the swipe
        // path.
        Vector3 move = mm.mainCamera.ScreenToWorldPoint(swipeScreenPosition) - mm.mainCamera.ScreenToWorldPoint(befScreenPosition);
        // ドラックされている時の処理
        if (bringBaggage) {
            // Only an item still in STATE_MOVE on the belt can be flung.
            if (bringBaggage.toDropAnim != Baggage.STATE_MOVE) {
                return;
            }
            // Scratch results for the fling test below.
            bool isFling = false;
            bool success = false;
            bool leftCarFling = false;
            // はじかれた方向の車に仕分ける
            Vector3 tar = mm.mainCamera.ScreenToWorldPoint(GetTouchPosition());
            // A fling needs more than 0.2 world units of horizontal movement in one frame.
            // Flinging right succeeds when the item fits the right car, or fits neither car. When
            // the right car is ID_OTHER, it succeeds when the item does not fit the left car.
            if (move.x > 0.2f) {
                isFling = true;
                leftCarFling = false;
                if (rightCar.GetId() == Baggage.ID_OTHER) {
                    success = !IsSorting(leftCar,bringBaggage);
                } else {
                    success = IsSorting(rightCar,bringBaggage);
                    if (!success) {
                        if (leftCar.GetId() != Baggage.ID_OTHER) {
                            if (!IsSorting(leftCar,bringBaggage)) {
                                success = true;
                            }
                        }
                    }
                }
            } else if (move.x < -0.2f) {
                // Mirror rule for a left fling.
                isFling = true;
                leftCarFling = true;
                if (leftCar.GetId() == Baggage.ID_OTHER) {
                    success = !IsSorting(rightCar,bringBaggage);
                } else {
                    success = IsSorting(leftCar,bringBaggage);
                    if (!success) {
                        if (rightCar.GetId() != Baggage.ID_OTHER) {
                            if (!IsSorting(rightCar,bringBaggage)) {
                                success = true;
                            }
                        }
                    }
                }
            }
            // A flung item leaves the belt and joins the flight list at once, so OnCompleteValue
            // can end its flight.
            if (isFling) {
                // In the flight list until OnCompleteValue removes it.
                baggageAnimationList.Add(bringBaggage);
                // The conveyor stops tracking the item, and the tween now drives it.
                conveyor.RemoveBaggageToAnim(bringBaggage);
                // 飛ぶのを3D空間になったからサイズ調整してとりあえず最低値で
                bringBaggage.transform.localScale = (bringBaggage.transform.position.z * -0.014f + 1f) * 1.5f * Vector2.one;
                // Placed on the fling height, 50 times the pointer's world y.
                bringBaggage.transform.localPosition = new Vector3(0f,50f * tar.y,0f);
                // 角度を0にする
                bringBaggage.transform.localRotation = Quaternion.Euler(Vector3.zero);
                // アニメーション
                Car car = null;
                // minusPos mirrors the path: -1 for the left car, +1 for the right car.
                Eff eff = null;
                int minusPos = -1;
                if (leftCarFling) {
                    car = leftCar;
                    eff = leftEff;
                    minusPos = -1;
                } else {
                    car = rightCar;
                    eff = rightEff;
                    minusPos = 1;
                }
                // Only a correct fling raises the combo. A wrong one resets it to 0.
                if (success) {
                    // During the flick hint, a correct fling hides the hint. The second such fling
                    // ends the step; otherwise the step returns to NONE and the hint moves to a
                    // new item.
                    if (tutorialFlickBaggage == TUTORIAL_FLICKBAGGAGE_NOW) {
                        tutorialFlickBaggageObj.SetActive(false);
                        tutorialFlickBaggageYajirushiObj.SetActive(false);
                        tutorialFlickBaggageYajirushiObj.transform.SetParent(this.transform.parent.FindChild("UI/Tutorial"));
                        tutorialFlickNum++;
                        // Two correct flings end the step.
                        if (tutorialFlickNum == 2) {
                            tutorialFlickBaggage = TUTORIAL_FLICKBAGGAGE_END;
                            S_Lottery();
                        } else {
                            tutorialFlickBaggage = TUTORIAL_FLICKBAGGAGE_NONE;
                        }
                    }
                    // The combo is capped at 999. Reaching 150 also sets itemCombo200.
                    combo++;
                    if (combo > 999) {
                        combo = 999;
                    }
                    if (combo >= 150) {
                        itemCombo200 = true;
                    }
                } else {
                    // A wrong fling clears the combo.
                    combo = 0;
                }
                // The sorting sound plays for every fling.
                SoundManager.Instance.PlaySE(SoundManager.se.SE_SORTING);
                // Slides sideways 150 units at the current height, then on to the effect point,
                // over 0.5 s.
                float pos = 150f * minusPos;
                Vector3 p1 = bringBaggage.transform.localPosition;
                Vector3 moveTargetPos = new Vector3(pos,p1.y);
                Vector3 effPos = new Vector3(EFF_POS_X * minusPos,EFF_POS_Y);
                float move_delay      = 0f;
                float move_time       = 0.5f;
                float move_delay_time = 0.5f;
                float jump_time       = 0.45f;
                Vector3[] moveEffList = new Vector3[2];
                moveEffList[0] = moveTargetPos;
                moveEffList[1] = effPos;
                // 軌跡の変更
                iTween.MoveTo(bringBaggage.gameObject,iTween.Hash(
                    "path",moveEffList,
                    "time",move_time,
                    "delay",move_delay,
                    "easetype",iTween.EaseType.linear
                ));
                // Jump path starting 0.5 s later. Here success is the real result and isCombo is
                // true, so OnMiddleValue also shows the combo popup.
                Vector3[] jumpList = new Vector3[3];
                jumpList[0] = new Vector3(JUMP0_POS_X * minusPos, JUMP0_POS_Y);
                jumpList[1] = new Vector3(JUMP1_POS_X * minusPos,JUMP1_POS_Y);
                jumpList[2] = new Vector3(JUMP2_POS_X * minusPos, JUMP2_POS_Y);
                // combo is copied into the table now, so the payout uses the combo as it stands
                // after this fling.
                iTween.MoveTo(bringBaggage.gameObject,iTween.Hash(
                    "path",jumpList,
                    "time",jump_time,
                    "delay",move_delay_time,
                    "onstart","OnMiddleValue",
                    "onstarttarget",this.gameObject,
                    "onstartparams",new Hashtable{
                        {"success",success},
                        {"car",car},
                        {"eff",eff},
                        {"baggage",bringBaggage},
                        {"combo",combo},
                        {"isCombo",true}
                    },
                    "oncomplete","OnCompleteValue",
                    "oncompletetarget",this.gameObject,
                    "oncompleteparams",new Hashtable{
                        {"baggage",bringBaggage}
                    }
                ));
                // Shrinks to 0.8 by 0.8 from 0.2 s into the flight.
                iTween.ScaleTo(bringBaggage.gameObject,iTween.Hash(
                    "scale",new Vector3(0.4f,0.4f) * 2f,
                    "time",0.3f,
                    "delay",0.2f
                ));
                // Marks the item as leaving from the belt.
                bringBaggage.toDropAnim = Baggage.STATE_TO_LEAVE_FROM_MOVE;
                // Fever items leave the count as they are flung.
                if (bringBaggage.fever) {
                    bringBaggage.fever = false;
                    feverBaggageCount--;
                }
                bringBaggage = null;
            }
        } else {
            // なぞったアレを取り出す
            RaycastHit hitInfo = new RaycastHit();
            // Without a held item, the swipe samples its path every 0.1 world units and takes
            // drop-area items it crosses.
            Vector3 start = mm.mainCamera.ScreenToWorldPoint(befScreenPosition);
            // maxCount + 1 samples. For a move of length 0.35 that is 4 samples, at 0.1, 0.2, 0.3
            // and 0.4 along the move.
            int maxCount = Mathf.FloorToInt(move.magnitude * 10);
            // One sample per 0.1 world units of movement.
            for (int i = 0; i < maxCount + 1; i++) {
                // Each sample steps 0.1 units along the swipe direction.
                start += move.normalized * 0.1f;
                // Only points inside x between -5 and 5 and y between -16 and -8 are tested for
                // items.
                if (start.x > -5f && start.x < 5f && start.y > -16f && start.y < -8f) {
                    // Converts the sample to a screen point and casts from mainCamera.
                    Ray ray = mm.mainCamera.ScreenPointToRay(mm.mainCamera.WorldToScreenPoint(start));
                    if (Physics.Raycast(ray,out hitInfo) && hitInfo.collider.name.IndexOf("Baggage") != -1) {
                        Baggage baggage = hitInfo.collider.GetComponent<Baggage>();
                        // An item not in STATE_DROP ends the whole swipe here, before AppearDetail
                        // runs.
                        if (baggage.toDropAnim != Baggage.STATE_DROP) {
                            return;
                        }
			            if (baggage.GetSpecial() != null) {
                            // Special items are queued once and start a pulsing scale loop until
                            // they open.
                            if (specialBaggageList.Exists(obj => obj == baggage)) {
                                continue;
                            }
                            // The item waits in the queue for AppearDetail.
                            specialBaggageList.Add(baggage);
                            // The pulse is based on the item's current scale.
                            float scale = baggage.transform.localScale.x;
                            // The pulse loops until the item is opened.
                            iTween.ScaleTo(baggage.gameObject,iTween.Hash(
                                "scale",new Vector3(scale * 1.5f,scale * 0.75f),
                                "time",0.3f,
                                "looptype",iTween.LoopType.pingPong
                            ));
                        } else {
                            // Items already flying are skipped, so a long swipe over one item
                            // sends it once.
                            if (baggageAnimationList.Exists(obj => obj == baggage)) {
                                continue;
                            }
                            // Same auto-sort as the sweeps, so success is always true.
                            baggageAnimationList.Add(baggage);
                            bool success = IsSorting(leftCar,baggage);
                            Car car = null;
                            Eff eff = null;
                            int minusPos = -1;
                            if (success) {
                                car = leftCar;
                                eff = leftEff;  
                                minusPos = -1;
                            } else {
                                car = rightCar;
                                eff = rightEff;
                                minusPos = 1;
                            }
                            Vector3 moveTargetPos = new Vector3(170f * minusPos,-150f);
                            Vector3 effPos = new Vector3(EFF_POS_X * minusPos,EFF_POS_Y);
                            // Delays are longer than in the sweeps: 0.6 s before the slide and 0.9
                            // s before the jump, leaving room for the squash sequence below.
                            float move_delay      = 0.6f;
                            float move_time       = 0.3f;
                            float move_delay_time = 0.9f;
                            float jump_time       = 0.45f;
                            Vector3[] moveEffList = new Vector3[2];
                            moveEffList[0] = moveTargetPos;
                            moveEffList[1] = effPos;
                            // Slide to the side and on to the effect point.
                            iTween.MoveTo(baggage.gameObject,iTween.Hash(
                                "path",moveEffList,
                                "time",move_time,
                                "delay",move_delay,
                                "easetype",iTween.EaseType.linear
                            ));
                            Vector3[] jumpList = new Vector3[3];
                            jumpList[0] = new Vector3(JUMP0_POS_X * minusPos,JUMP0_POS_Y);
                            jumpList[1] = new Vector3(JUMP1_POS_X * minusPos,JUMP1_POS_Y);
                            jumpList[2] = new Vector3(JUMP2_POS_X * minusPos,JUMP2_POS_Y);
                            iTween.MoveTo(baggage.gameObject,iTween.Hash(
                                "path",jumpList,
                                "time",jump_time,
                                "delay",move_delay_time,
                                "onstart","OnMiddleValue",
                                "onstarttarget",this.gameObject,
                                "onstartparams",new Hashtable{
                                    {"success",true},
                                    {"car",car},
                                    {"eff",eff},
                                    {"baggage",baggage},
                                    {"combo",combo},
                                    {"isCombo",false}
                                },
                                "oncomplete","OnCompleteValue",
                                "oncompletetarget",this.gameObject,
                                "oncompleteparams",new Hashtable{
                                    {"baggage",baggage}
                                }
                            ));
                            // Three scale steps: stretch, squash at 0.2 s (OnStartS moves the
                            // pivot), then settle at 0.4 s (OnCompleteS restores it).
                            iTween.ScaleTo(baggage.gameObject,iTween.Hash(
                                "scale",new Vector3(0.4f,0.6f) * 2f,
                                "time",0.2f,
                                "easetype",iTween.EaseType.linear
                            ));
                            // OnStartS runs as this squash begins.
                            iTween.ScaleTo(baggage.gameObject,iTween.Hash(
                                "scale",new Vector3(0.6f,0.35f) * 2f,
                                "time",0.2f,
                                "delay",0.2f,
                                "onstart","OnStartS",
                                "onstarttarget",this.gameObject,
                                "onstartparams",baggage.gameObject
                            ));
                            // OnCompleteS runs as this settle ends.
                            iTween.ScaleTo(baggage.gameObject,iTween.Hash(
                                "scale",new Vector3(0.4f,0.4f) * 2f,
                                "time",0.2f,
                                "delay",0.4f,
                                "oncomplete","OnCompleteS",
                                "oncompletetarget",this.gameObject,
                                "oncompleteparams",baggage.gameObject
                            ));
                            // Marks the item as leaving from the drop area.
                            baggage.toDropAnim = Baggage.STATE_TO_LEAVE_FROM_DROP;
                            // Extract sound for each item taken.
                            SoundManager.Instance.PlaySE(SoundManager.se.SE_EXTRACT);
                        }
                    }
                }
            }
            // Reached only when the whole path was sampled. It opens the first queued special item
            // if nothing is flying.
            AppearDetail();
        }
    }
    /// <summary>
    /// Moves the pivot to the top centre, so the squash scales from the top edge, and lifts the
    /// item 150 units.
    /// </summary>
    private void OnStartS(GameObject obj) {
        // The top-centre pivot applies to the next scale step.
        obj.GetComponent<RectTransform>().pivot = new Vector2(0.5f,1f);
        RectTransform t = obj.GetComponent<RectTransform>();
        // Raises the item 150 units with the new pivot.
        t.localPosition = t.localPosition + new Vector3(0f,150f);
    }
    /// <summary>
    /// Restores the centre pivot and plays the fly-off sound. The 150-unit lift is not undone here.
    /// </summary>
    private void OnCompleteS(GameObject obj) {
        obj.GetComponent<RectTransform>().pivot = new Vector2(0.5f,0.5f);
        SoundManager.Instance.PlaySE(SoundManager.se.SE_EXTRACT_FLY);
    }
    /// <summary>
    /// Runs when an item's jump starts. It reads the values stored in the tween table, including
    /// the combo as it was at launch.
    /// </summary>
    private void OnMiddleValue(Hashtable hash) {
        bool success       = (bool)hash["success"];
        Car car            = (Car)hash["car"];
        Eff eff            = (Eff)hash["eff"];
        Baggage baggage    = (Baggage)hash["baggage"];
        int combo          = (int)hash["combo"];
        bool isCombo       = (bool)hash["isCombo"];
        // エフェクト
        eff.transform.localPosition = baggage.transform.localPosition;
        // On success it pays via AddMoney, shows the OK effect, and counts a red item as fire or a
        // blue item as water at index baggage.GetId(). Only flings show the combo popup.
        if (success) {
            // Pays with the combo stored at launch.
            AddMoney(combo,baggage.GetId());
            eff.SetMode(Eff.Mode.ok);
            SoundManager.Instance.PlaySE(SoundManager.se.SE_SORTING_SUCCESS);
            // Colour picks which kill count goes up.
            switch (baggage.GetColor()) {
            case Baggage.COLOR_RED:
                monsterFireSubjugationList[baggage.GetId()]++;
                break;
            case Baggage.COLOR_BLUE:
                monsterWaterSubjugationList[baggage.GetId()]++;
                break;
            }
            // Only flings have isCombo set, so sweeps never show the popup.
            if (isCombo) {
                SetBonus(combo);
            }
        } else {
            // A failed fling shows the NG effect and the failure sound.
            eff.SetMode(Eff.Mode.ng);
            SoundManager.Instance.PlaySE(SoundManager.se.SE_SORTING_FAILURE);
        }
    }
    /// <summary>
    /// Runs when the jump ends. It frees the flight slot, lets the next special item open, destroys
    /// the item and requests a save.
    /// </summary>
    private void OnCompleteValue(Hashtable hash) {
        Baggage baggage = (Baggage)hash["baggage"];
        // Frees the item's slot in the flight list.
        baggageAnimationList.Remove(baggage);
        // Opens the next queued special item if nothing else is flying.
        AppearDetail();
        // Destroys the item now that its flight is done.
        conveyor.DestroyBaggage(baggage);
        // Play mode saves on its next frame.
        sFlag = true;
    }
    /// <summary>
    /// True only when no plain item is flying and a special item is waiting, so openings never
    /// overlap flights.
    /// </summary>
    public bool IsAppearDetail() {
        if(baggageAnimationList.Count == 0 && specialBaggageList.Count > 0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Hides both panels, then moves the first queued special item into speAnimBaggage2. Update
    /// sees it and switches to pauseDetail.
    /// </summary>
    public void AppearDetail() {
        detail.SetActive(false);
        detailBook.SetActive(false);
        // Only when no plain item is flying.
        if (IsAppearDetail()) {
            Baggage baggage = specialBaggageList[0];
            specialBaggageList.RemoveAt(0);
            SetDetail2(baggage);
        }
    }
    /// <summary>
    /// True when the item may go to this car.
    /// </summary>
    public bool IsSorting (Car car, Baggage baggage) {
        // Fire, water and other cars are decided by colour alone: fire takes red, water takes
        // blue, other takes all.
        switch (car.GetId()) {
        case Baggage.ID_MONSTER_FIRE:
            return baggage.GetColor() == Baggage.COLOR_RED;
        case Baggage.ID_MONSTER_WATER:
            return baggage.GetColor() == Baggage.COLOR_BLUE;
        case Baggage.ID_OTHER:
            return true;
        }
        // A red or blue car also needs the same colour, while a black car accepts any colour. The
        // id checks follow.
        switch (car.GetColor()) {
        case Baggage.COLOR_BLACK:
            break;
        case Baggage.COLOR_RED:
        case Baggage.COLOR_BLUE:
            if (car.GetColor() != baggage.GetColor()) {
                return false;
            }
            break;
        }
        // Id must match the car. A car (ID_MONSTER_1, black) accepts a blue item with id 1, while
        // a car (ID_MONSTER_1, red) rejects it. ID_MONSTER_2 is compared with the literal 2.
        switch (car.GetId()) {
        case Baggage.ID_MONSTER_0:
            return baggage.GetId() == Baggage.ID_MONSTER_0;
        case Baggage.ID_MONSTER_1:
            return baggage.GetId() == Baggage.ID_MONSTER_1;
        case Baggage.ID_MONSTER_2:
            return baggage.GetId() == 2;
        }
        // ありえない
        return false;
    }
    /// <summary>
    /// Sets the meter of the next spawn and flags the final item near the goal.
    /// </summary>
    private void SetNextBaggageMeter() {
        // 最後のを作っていたらreturnする
        if (lastBaggageFlag) {
            return;
        }
        // Fever uses fixed short spacing while speedMax * CHOSEI * 60 * feverTime exceeds 0.034.
        bool isNextSpeedMeter = false;
        // Only during fever.
        if (feverTime > 0f) {
            // Meters per second at top speed.
            float speedMeterBaseline = conveyor.GetSpeedMax() * Area.CHOSEI * 60f;
            float speedMeter = speedMeterBaseline * feverTime;
            if (speedMeter > 0.034f) {
                isNextSpeedMeter = true;
            }
        }
        // Fever spacing is fixed at 0.034 m.
        if (isNextSpeedMeter) {  
            // Adds 0.034 to the current meter.
            nextBaggageMeter = conveyor.GetMeter() + 0.034f;
        } else {
            // Normal spacing is interval plus up to 10% extra. With interval 0.5 at meter 3.0, the
            // next spawn falls between 3.5 and 3.55.
            nextBaggageMeter = conveyor.GetMeter() + interval + UnityEngine.Random.Range(0f, interval * 0.1f);
        }
        // ゴール手前を超えていたら最後のやつを作るよ宣言
        if (nextBaggageMeter >= goalMeter - 0.16f) {
            // From within 0.16 m of the goal, the spawn point is pinned 0.08 m before it. For goal
            // 10 and a next value of 9.86, the spawn point becomes 9.92 and the final item is
            // flagged.
            nextBaggageMeter = goalMeter + LAST_BAGGAGE_TO_GOAL;
            lastBaggageFlag = true;
        }
    }
    // 各図鑑のないアイテムがあるかどうか
    public int GetConditionsSpecialId() {
        // Goal items 17, 18 and 19 each qualify only if not owned and not on the belt. The first
        // that qualifies wins, and -1 means none.
        int id = 17;
        // Item 17 needs oil level 5 or more.
        if (itemStageInList[id] == false && itemNumList[id] == 0) {
            if (conveyor.oilLevel >= 5) {
                return id;
            }
        }
        // Item 18 needs itemCombo200.
        id = 18;
        if (itemStageInList[id] == false && itemNumList[id] == 0) {
            if (itemCombo200) {
                return id;
            }
        }
        // Item 19 needs every item from 0 to 18 owned.
        id = 19;
        if (itemStageInList[id] == false && itemNumList[id] == 0) {
            bool isHaveAll = true;
            for (int i = 0; i <= id - 1; i++) {
                if (itemNumList[i] == 0) {
                    isHaveAll = false;
                    break;
                }
            }
            if (isHaveAll) {
                return id;
            }
        }
        // No goal item qualifies.
        return -1;
    }
    // その他のアイテムの条件
    public int GetConditionsOtherSpecialId() {
        // First round: draw one of items 10 to 13 (10 to 16 from chapter 5) by "probability"
        // weight. An unowned pick is returned. An owned pick falls back to a random owned item in
        // 10 to 19.
        if (mm.round == 0) {
            int nextItemId = 13;
            if (mm.chapter >= 5) {
                nextItemId = 16;
            }
            // Sums the weights of the items in range.
            int num = 0;
            for (int i = 10; i <= nextItemId; i++) {
                num += int.Parse(SettingData.collectionGoodsList[i]["probability"].ToString());
            }
            // Weighted draw. With weights 10, 20, 30 and 40 the total is 100, and a draw of 25
            // passes 10 and stops at 30, giving item 11.
            int select = UnityEngine.Random.Range(0, num);
            int tmp = 0;
            for (int i = 10; i <= nextItemId; i++) {
                tmp += int.Parse(SettingData.collectionGoodsList[i]["probability"].ToString());
                if(tmp > select) {
                    if (itemNumList[i] == 0) {
                        return i;
                    } else {
                        break;
                    }
                }
            }
            // Fallback: a random owned item from 10 to 19.
            List<int> listItem = new List<int>();
            for (int i = 10; i <= 19; i++) {
                if (itemNumList[i] >= 1) {
                    listItem.Add(i);
                }
            }
            return listItem[UnityEngine.Random.Range(0,listItem.Count)];
        } else {
            // Later rounds draw only among unowned items 10 to 16 by weight. When all are owned,
            // num is 0, Range(0,0) returns 0 and no item matches, so the owned fallback is used.
            int num = 0;
            for (int i = 10; i <= 16; i++) {
                if (itemNumList[i] == 0) {
                    num += int.Parse(SettingData.collectionGoodsList[i]["probability"].ToString());
                }
            }
            // Weighted draw among the unowned items.
            int select = UnityEngine.Random.Range(0, num);
            int tmp = 0;
            for (int i = 10; i <= 16; i++) {
                if (itemNumList[i] == 0) {
                    tmp += int.Parse(SettingData.collectionGoodsList[i]["probability"].ToString());
                    if(tmp > select) {
                        return i;
                    }
                }
            }
            // Fallback: a random owned item from 10 to 19.
            List<int> listItem = new List<int>();
            for (int i = 10; i <= 19; i++) {
                if (itemNumList[i] >= 1) {
                    listItem.Add(i);
                }
            }
            return listItem[UnityEngine.Random.Range(0,listItem.Count)];
        }
    }
    /// <summary>
    /// Writes a plain item's id and colour into baggageDataList as [id, colour], following
    /// separateId.
    /// </summary>
    public void SetBaggageDataList() {
        // Each branch below sets id.
        int id = 0;
        // 色
        int color = UnityEngine.Random.Range(0, 2) == 0 ? Baggage.COLOR_RED : Baggage.COLOR_BLUE;
        // Normal: weighted draw over the chapter's ids, leaving out treasure and book. The values
        // list is indexed by the id itself, so ids must equal their positions in the chapter
        // table.
        if (separateId == SEPARATE_NORMAL_ID) {
            // The chapter's id keys and their data.
            List<int> idList = new List<int>(SettingData.chapterBaggageIdList[mm.chapter].Keys);
            List<Hashtable> idDataList = new List<Hashtable>(SettingData.chapterBaggageIdList[mm.chapter].Values);
            // Treasure and book never spawn as plain items.
            idList.Remove(Baggage.ID_TREASURE);
            idList.Remove(Baggage.ID_BOOK);
            // Sums the weights of the plain ids.
            int num = 0;
            for (int i = 0; i < idList.Count; i++) {
                int getId = idList[i];
                num += int.Parse(idDataList[getId]["probability"].ToString());
            }
            // Weighted draw over those ids.
            int select = UnityEngine.Random.Range(0, num);
            int tmp = 0;
            for (int i = 0; i < idList.Count; i++) {
                int getId = idList[i];
                tmp += int.Parse(idDataList[getId]["probability"].ToString());
                if (tmp > select) {
                    id = getId;
                    break;
                }
            }
        } else if (separateId == SEPARATE_FEVER_ID) {
            // Fever with two id cars: one of the two car ids at random, with a random colour, so
            // every item fits one car.
            List<int> idList = new List<int>();
            idList.Add(leftCar.GetId());
            idList.Add(rightCar.GetId());
            id = idList[UnityEngine.Random.Range(0,idList.Count)];
        } else if (separateId == SEPARATE_FEVER_OTHER_ID) {
            // Fever with an other car: ids with non-zero probability, plus the coloured car's id
            // appended last. If that last entry is drawn, the item takes the car's colour. For ids
            // [0,1,2] and car id 1 red, index 3 gives a red 1 and index 1 a 1 of random colour.
            List<int> idList = new List<int>(SettingData.chapterBaggageIdList[mm.chapter].Keys);
            List<Hashtable> idDataList = new List<Hashtable>(SettingData.chapterBaggageIdList[mm.chapter].Values);
            idList.Remove(Baggage.ID_TREASURE);
            idList.Remove(Baggage.ID_BOOK);
            // Ids with zero probability are dropped.
            idList.RemoveAll(key =>int.Parse(idDataList[key]["probability"].ToString()) == 0);
            // Colour of the non-other car, applied only when its appended entry is drawn.
            int colorInt;
            if (leftCar.GetId() == Baggage.ID_OTHER) {
                idList.Add(rightCar.GetId());
                colorInt = rightCar.GetColor();
            } else {
                idList.Add(leftCar.GetId());
                colorInt = leftCar.GetColor();
            }
            // Random index into the list, the appended car entry included.
            int index = UnityEngine.Random.Range(0, idList.Count);
            id = idList[index];
            // The last index is the appended car entry.
            if (index == idList.Count - 1) {
                color = colorInt;
            }
        }
        baggageDataList[0] = id;
        baggageDataList[1] = color;
    }
    /// <summary>
    /// Runs each normal play frame. It shows the stop bubble with a 0.6 s blink while the belt is
    /// stopped, and the moving bubble otherwise.
    /// </summary>
    private void SetTower() {
        // Distance left to the next spawn.
        float distance = nextBaggageMeter - conveyor.GetMeter();

        // Entering the stopped state starts the vessel pulse when none is running.
        if (conveyor.GetMode() == Conveyor.Mode.stop) {
            if (lidif != "stop") {
                lidif = "stop";
                litime = 0.6f;
                if (pingNum == 0) {
                    OnCompleteVessel();
                }
            } else {
                litime -= Time.deltaTime;
                if (litime <= 0f) {
                    litime = 0.6f;
                    fukidashiStopBackImage.enabled = !fukidashiStopBackImage.enabled;
                }
            }
            if (!fukidashiStop.activeSelf) {
                fukidashiStop.SetActive(true);
            }
            if (fukidashi.activeSelf) {
                fukidashi.SetActive(false);
            }
        } else {
            // The near and other states reset and count down their timers, but the result is not
            // used elsewhere in this method.
            if (distance < 1f) {
                if (lidif != "near") {
                    lidif = "near";
                    litime = 0.5f;
                } else {
                    litime -= Time.deltaTime;
                    if (litime <= 0f) {
                        litime = 0.5f;
                    }
                }
            } else {
                if (lidif != "other") {
                    lidif = "other";
                    litime = 1.5f;
                } else {
                    litime -= Time.deltaTime;
                    if (litime <= 0f) {
                        litime = 1.5f;
                    }
                }
            }
            if (fukidashiStop.activeSelf) {
                fukidashiStop.SetActive(false);
            }
            if (!fukidashi.activeSelf) {
                fukidashi.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Pulses the vessel while the drop area is full. Each tween calls this method again when it
    /// ends. pingNum 0 and 2 start a scale pulse, 4 runs a 0.2 s value tween as a pause, and the
    /// next call wraps 5 back to 0.
    /// </summary>
    private void OnCompleteVessel() {
        // 一杯で止まっている時だけ
        if (conveyor.GetDropCount() < conveyor.GetDropCountMax()) {
            // As soon as the drop area has room, the pulse stops, the scale resets and the counter
            // clears.
            iTween.Stop(vesselObj);
            vesselObj.transform.localScale = Vector3.one;
            pingNum = 0;
            return;
        }
        // Wraps to 0 to start a new round.
        if (pingNum == 5) {
            pingNum = 0;
        }
        // A 0.2 s value tween that only waits, then calls back.
        if (pingNum == 4) {
            iTween.ValueTo(vesselObj,iTween.Hash(
                        "from",0,
                        "to",1,
                        "time",0.2f,
                        "onupdate","UpdateHandler",
                        "oncomplete","OnCompleteVessel",
                        "oncompletetarget",this.gameObject
                    ));
            pingNum = 5;
        } else {
            // Scale pulses start on steps 0 and 2.
            if (pingNum == 0 || pingNum == 2) {
                iTween.ScaleTo(vesselObj,iTween.Hash(
                            "x",1.1f,
                            "y",1.1f,
                            "time",0.2f,
                            "looptype",iTween.LoopType.pingPong,
                            "oncomplete","OnCompleteVessel",
                            "oncompletetarget",this.gameObject
                        ));
            }
            pingNum++;
        }
    }
    /// <summary>
    /// Assigns car targets and separateId.
    /// </summary>
    private void SetCar() {
        // Fever picks from ids with non-zero probability (no treasure or book).
        if (feverCarFlag) {
            List<int> idList = new List<int>(SettingData.chapterBaggageIdList[mm.chapter].Keys);
            List<Hashtable> idDataList = new List<Hashtable>(SettingData.chapterBaggageIdList[mm.chapter].Values);
            idList.Remove(Baggage.ID_TREASURE);
            idList.Remove(Baggage.ID_BOOK);
            idList.RemoveAll(id =>int.Parse(idDataList[id]["probability"].ToString()) == 0);
            // A 1 in 3 chance gives one car a random id with a red or blue colour and the other
            // car ID_OTHER (side chosen at random).
            if(UnityEngine.Random.Range(0,3) == 0) {
                int index  = UnityEngine.Random.Range(0, idList.Count);
                int colorInt = UnityEngine.Random.Range(0, 2) == 0 ? Baggage.COLOR_RED : Baggage.COLOR_BLUE;
                if(UnityEngine.Random.Range(0,2) == 0) {
                    leftCar.Set(idList[index],colorInt);
                    rightCar.Set(Baggage.ID_OTHER,Baggage.COLOR_BLACK);
                } else {
                    leftCar.Set(Baggage.ID_OTHER,Baggage.COLOR_BLACK);
                    rightCar.Set(idList[index],colorInt);
                }
                // Items then come from SEPARATE_FEVER_OTHER_ID rules.
                separateId = SEPARATE_FEVER_OTHER_ID;
            } else {
                // Otherwise two different random ids on black cars. At least two ids with non-zero
                // probability are needed.
                int index  = UnityEngine.Random.Range(0, idList.Count);
                leftCar.Set(idList[index],Baggage.COLOR_BLACK);
                idList.RemoveAt(index);
                index  = UnityEngine.Random.Range(0, idList.Count);
                rightCar.Set(idList[index],Baggage.COLOR_BLACK);
                idList.RemoveAt(index);
                separateId = SEPARATE_FEVER_ID;
            }
        } else {
            // Outside fever the cars are always fire on the left and water on the right.
            leftCar.Set(Baggage.ID_MONSTER_FIRE,Baggage.COLOR_BLACK);
            rightCar.Set(Baggage.ID_MONSTER_WATER,Baggage.COLOR_BLACK);
            separateId = SEPARATE_NORMAL_ID;
        }
    }
    /// <summary>
    /// Picks the fever speed and the time before its end when special items spawn.
    /// </summary>
    private void SetFeverSpeed() {
        // LOW is the default if the draw picks nothing.
        feverSpeed = SettingData.FEVER_SPEED_LOW;
        // Speeds and their weights from the chapter table.
        List<float> speedList = new List<float>(SettingData.chapterFeverSpeedList[mm.chapter].Keys);
        List<int> probabilityList = new List<int>(SettingData.chapterFeverSpeedList[mm.chapter].Values);
        // Sums the weights.
        int num = 0;
        for (int i = 0; i < speedList.Count; i++) {
            num += probabilityList[i];
        }
        // Weighted draw over the speed weights, the same way as the item draws.
        int select = UnityEngine.Random.Range(0, num);
        int tmp = 0;
        for (int i = 0; i < speedList.Count; i++) {
            tmp += probabilityList[i];
            if (tmp > select) {
                feverSpeed = speedList[i];
                break;
            }
        }
        // feverSpecialLastTime stays at its previous value for speeds other than the three fever
        // constants. The check compares floats exactly, so the table keys must be these constants.
        if (feverSpeed == SettingData.FEVER_SPEED_HIGH) {
            this.feverSpecialLastTime = 0.3f;
        } else if (feverSpeed == SettingData.FEVER_SPEED_MIDDLE) {
            this.feverSpecialLastTime = 0.4f;
        } else if (feverSpeed == SettingData.FEVER_SPEED_LOW) {
            this.feverSpecialLastTime = 0.5f;
        }
    }
    /// <summary>
    /// Runs each normal play frame. It opens at most one banner when fever is off and none is
    /// showing, then checks whether the showing banner should close.
    /// </summary>
    private void SetLottyBanner() {
        bool isBanner = false;
        bool isBanner2 = false;
        bool isBanner3 = false;
        bool isBanner4 = false;
        // One clock reading for the whole pass.
        DateTime now = DateTime.Now;
        // 動画広告が見られるか
        bool isVideoable = false;
        // Video banners also need a loaded movie and a network connection.
        if (mm.movieState == MainManager.MOVIE_STATE_LOADED && Application.internetReachability != NetworkReachability.NotReachable) {
            isVideoable = true;
        }
        // Priority when idle: a saved rest time reopens its banner (sale, leader, review, then
        // video-only advert and warp); then a pending share return; then a finished movie; then
        // the timed lottery below.
        if (feverTime == 0f && banner.GetMode() == Banner.Mode.none) {
            // A saved rest time reopens the sale banner first.
            if (this.lotterySaleRestInMinuteTime > 0f) {
                saleOpenNum = 1;
            } else if (this.lotterySaleLeaderRestInMinuteTime > 0f) {
                saleLeaderOpenNum = 1;
            } else if (this.lotteryReviewRestInMinuteTime > 0f) {
                reviewOpenNum = 1;
            } else if (this.lotteryAdverRestInMinuteTime > 0f && isVideoable) {
                adverOpenNum = 1;
            } else if (this.lotteryWarpRestInMinuteTime > 0f && isVideoable) {
                warpOpenNum = 1;
            } else if (postingShare == POSTING_SHARE_BANNER) {
                // シェア帰りリーダー広告
                postingShare = POSTING_SHARE_NONE;
                // The share return is used up and saved as NONE before the leader banner opens.
                PlayerPrefs.SetInt("postingShare",postingShare);
                saleLeaderOpenNum = 1;
            } else if (mm.returnMovie) { 
                // ビデオ動画が最後まで視聴された時の分岐
                mm.returnMovie = false;
                // A finished movie also opens the leader banner, once.
                saleLeaderOpenNum = 1;
            } else if ((now - bannerNoActiveStartTime).TotalMinutes >= 3d) {
                // The lottery also needs 1 minute since mm.startTime and more than 3 m left to the
                // goal.
                if ((now - mm.startTime).TotalMinutes >= 1d) {
                    float distance = goalMeter - conveyor.GetMeter();
                    if (distance > 3f) {
                        isBanner = true;
                    }
                }
            }
            // The lottery runs only after both flick tutorials are finished.
            if (isBanner) {
                // Requires the flick-item step to be finished.
                if (tutorialFlickBaggage == TUTORIAL_FLICKBAGGAGE_END) {
                    if (tutorialFlick == TUTORIAL_FLICK_END) {
                        if (mm.chapter == 0) {
                            if ((now - lotterySaleLastTime).TotalHours >= 2d) {
                                lotterySaleLastTime = now;
                                saleOpenNum = 1;
                            }
                        } else {
                            isBanner2 = true;
                        }
                    }
                }
            }
            // In other chapters, review is offered once per 12 hours.
            if (isBanner2) {
                if ((now - lotteryReviewLastTime).TotalHours >= 12d) {
                    lotteryReviewLastTime = now;
                    reviewOpenNum = 1;
                } else {
                    isBanner3 = true;
                }
            }
            // Otherwise an advert every 15 minutes, when video is available.
            if (isBanner3) {
                if (isVideoable) {
                    if ((now - lotteryAdverLastTime).TotalMinutes >= 15d) {
                        lotteryAdverLastTime = now;
                        adverOpenNum = 1;
                    } else {
                        isBanner4 = true;
                    }
                }
            }
            // Otherwise warp every 15 minutes, only while the belt moves.
            if (isBanner4) {
                if (conveyor.GetMode() == Conveyor.Mode.move) {
                    if ((now - lotteryWarpLastTime).TotalMinutes >= 15d) {
                        lotteryWarpLastTime = now;
                        warpOpenNum = 1;
                    }
                }
            }
            // The requested banner is shown, stamped with the open time, given 5 minutes, and
            // saved.
            if (saleOpenNum == 1) {
                saleOpenNum = 2;
                bannerNoPushStartTime = now;
                lotterySaleRestInMinuteTime = LOTTY_ALL_IN_MINUTE_TIME;
                banner.SetId(Banner.BANNER_1);
                banner.Fadein();
                S_Lottery();
            } else if (saleLeaderOpenNum == 1) {
                saleLeaderOpenNum = 2;
                bannerNoPushStartTime = now;
                lotterySaleLeaderRestInMinuteTime = LOTTY_ALL_IN_MINUTE_TIME;
                banner.SetId(Banner.BANNER_2);
                banner.Fadein();
                S_Lottery();
            } else if (reviewOpenNum == 1) {
                reviewOpenNum = 2;
                bannerNoPushStartTime = now;
                lotteryReviewRestInMinuteTime = LOTTY_ALL_IN_MINUTE_TIME;
                banner.SetId(Banner.BANNER_3);
                banner.Fadein();
                S_Lottery();
            } else if (adverOpenNum == 1) {
                adverOpenNum = 2;
                bannerNoPushStartTime = now;
                lotteryAdverRestInMinuteTime = LOTTY_ALL_IN_MINUTE_TIME;
                banner.SetId(Banner.BANNER_4);
                banner.Fadein();
                S_Lottery();
            } else if (warpOpenNum == 1) {
                warpOpenNum = 2;
                bannerNoPushStartTime = now;
                lotteryWarpRestInMinuteTime = LOTTY_ALL_IN_MINUTE_TIME;
                banner.SetId(Banner.BANNER_5);
                banner.Fadein();
                S_Lottery();
            }
        }
        // Remaining minutes are 5 minus the time since opening, so 2.5 minutes after opening 2.5
        // are left. The banner closes within 3 m of the goal or when time is up.
        if (saleOpenNum == 2) {
            bool isNext = false;
            float distance = goalMeter - conveyor.GetMeter();
            // Updated every frame so a save stores the live value.
            lotterySaleRestInMinuteTime = LOTTY_ALL_IN_MINUTE_TIME - (float)(now - bannerNoPushStartTime).TotalMinutes;
            if (distance <= 3f) {
                isNext = true;
            } else if (lotterySaleRestInMinuteTime <= 0f) {
                isNext = true;
            } 
            if (isNext) {
                banner.Fadeout();
                ResetSaleOpenNum();
            }
        }
        // The leader banner's rest time is held at the full 5 minutes while it shows. Nothing in
        // this method closes it.
        if (saleLeaderOpenNum == 2) {
            lotterySaleLeaderRestInMinuteTime = LOTTY_ALL_IN_MINUTE_TIME;
        }
        // Review also closes as soon as isReview is set.
        if (reviewOpenNum == 2) {
            bool isNext = false;
            float distance = goalMeter - conveyor.GetMeter();
            lotteryReviewRestInMinuteTime = LOTTY_ALL_IN_MINUTE_TIME - (float)(now - bannerNoPushStartTime).TotalMinutes;
            if (distance <= 3f) {
                isNext = true;
            } else if (lotteryReviewRestInMinuteTime <= 0f) {
                isNext = true;
            } else if (isReview) {
                isNext = true;
            }
            if (isNext) {
                banner.Fadeout();
                ResetReviewOpenNum();
            }
        }
        // Advert closes on the same goal and time rules.
        if (adverOpenNum == 2) {
            bool isNext = false;
            float distance = goalMeter - conveyor.GetMeter();
            lotteryAdverRestInMinuteTime = LOTTY_ALL_IN_MINUTE_TIME - (float)(now - bannerNoPushStartTime).TotalMinutes;
            if (distance <= 3f) {
                isNext = true;
            } else if (lotteryAdverRestInMinuteTime <= 0f) {
                isNext = true;
            } 
            if (isNext) {
                banner.Fadeout();
                ResetAdverOpenNum();
            }
        }
        // Warp also closes when the drop area is full.
        if (warpOpenNum == 2) {
            bool isNext = false;
            float distance = goalMeter - conveyor.GetMeter();
            lotteryWarpRestInMinuteTime = LOTTY_ALL_IN_MINUTE_TIME - (float)(now - bannerNoPushStartTime).TotalMinutes;
            if (distance <= 3f) {
                isNext = true;
            } else if (lotteryWarpRestInMinuteTime <= 0f) {
                isNext = true;
            } else if (conveyor.GetDropCount() == conveyor.GetDropCountMax()) {
                isNext = true;
            }
            if (isNext) {
                banner.Fadeout();
                ResetWarpOpenNum();
            }
        }
    }
    /// <summary>
    /// Closes the sale state, restarts the 3-minute wait, clears its rest time and saves.
    /// </summary>
    public void ResetSaleOpenNum() {
        saleOpenNum = 0;
        bannerNoActiveStartTime = DateTime.Now;
        lotterySaleRestInMinuteTime = 0f;
        S_Lottery();
        S();        
    }
    /// <summary>
    /// Same reset for the leader banner.
    /// </summary>
    public void ResetSaleLeaderOpenNum() {
        saleLeaderOpenNum = 0;
        bannerNoActiveStartTime = DateTime.Now;
        lotterySaleLeaderRestInMinuteTime = 0f;
        S_Lottery();
        S();
    }
    public void ResetReviewOpenNum() {
        reviewOpenNum = 0;
        bannerNoActiveStartTime = DateTime.Now;
        lotteryReviewRestInMinuteTime = 0f;
        S_Lottery();
        S();        
    }
    public void ResetAdverOpenNum() {
        adverOpenNum = 0;
        bannerNoActiveStartTime = DateTime.Now;
        lotteryAdverRestInMinuteTime = 0f;
        S_Lottery();
        S();        
    }
    public void ResetWarpOpenNum() {
        warpOpenNum = 0;
        bannerNoActiveStartTime = DateTime.Now;
        lotteryWarpRestInMinuteTime = 0f;
        S_Lottery();
        S();
    }
    /// <summary>
    /// Pays for a sorted or opened item.
    /// </summary>
    private void AddMoney(int combo,int id) {
        // Base money from the chapter's item table for this id.
        int getMoney = int.Parse(SettingData.chapterBaggageIdList[mm.chapter][id]["money"].ToString());
        // Multiplied by the combo bonus and truncated. A base of 100 at combo 12 gives 120.
        getMoney = (int)(getMoney * GetMultiBonusMoney(combo));
        // From the second round on, pay is ten times higher, so the same example gives 1200.
        if (mm.round >= 1) {
            getMoney *= 10;
        }
        mm.money += getMoney;
        if (mm.money > MainManager.MAX_MONEY) {
            mm.money = MainManager.MAX_MONEY;
        }
    }
    /// <summary>
    /// Shows a combo popup from the pool.
    /// </summary>
    private void SetBonus(int combo) {
        // Shown only from combo 2 up.
        if (combo > 1) {
            Combo comboObj = comboList[comboNum];
            comboObj.gameObject.SetActive(true);
            // Shifted left as the combo gains digits: x 450, 400 or 350.
            if (combo < 10) {
                comboObj.transform.localPosition = new Vector3(450f,600f);
            } else if (combo < 100) {
                comboObj.transform.localPosition = new Vector3(400f,600f);
            } else {
                comboObj.transform.localPosition = new Vector3(350f,600f);
            }
            // The popup shows this combo value.
            comboObj.SetStart(combo);
            // Advances to the next popup in the pool, wrapping after the last.
            comboNum++;
            if (comboNum == comboList.Count) {
                comboNum = 0;
            }
        }
    }
    /// <summary>
    /// Combo of 1 or less pays 1.0. Combos 2 to 9 pay 1.1, 10 to 19 pay 1.2, 20 to 29 pay 1.3, and
    /// 30 or more pay 1.5.
    /// </summary>
    private float GetMultiBonusMoney(int combo) {
        // A combo of 0 or 1 gives no bonus.
        if (combo <= 1) {
            return 1f;
        } else if (combo <= 9) {
            return 1.1f;
        } else if (combo <= 19) {
            return 1.2f;
        } else if (combo <= 29) {
            return 1.3f;
        } else if (combo <= 49) {
            return 1.5f;
        } else {
            return 1.5f;
        }
    }
    /// <summary>
    /// Moves the key marker to the next book's meter, or hides it when none is left.
    /// </summary>
    private void SetMeterBarKey() {
        // No book is left to spawn.
        if (nextBookAppearNum == -1) {
            meterBarKeyImage.gameObject.SetActive(false);
        } else {
            // The next book's meter from the chapter's book table.
            float meter = float.Parse(SettingData.collectionBooksList[mm.chapter][nextBookAppearNum]["meter"].ToString());
            // The x position scales with progress. Book at 4 m, goal 10 m and bar width 500 give x
            // 200.
            float x = (meter / goalMeter) * meterBarOnImage.rectTransform.sizeDelta.x;
            float y = meterBarKeyImage.transform.localPosition.y;
            meterBarKeyImage.transform.localPosition = new Vector3(x,y);
        }
    }
    /// <summary>
    /// Starts opening a tapped belt item. The conveyor stops tracking it, and Update moves it to
    /// pauseDetail.
    /// </summary>
    public void SetDetail1(Baggage baggage) {
        // Update sees this field and switches to pauseDetail.
        this.speAnimBaggage = baggage;
        conveyor.RemoveBaggage(baggage);
        if (baggage.GetId() == Baggage.ID_TREASURE) {
            SoundManager.Instance.PlaySE(SoundManager.se.SE_OPEN_ITEM);
        } else if (baggage.GetId() == Baggage.ID_BOOK) {
            SoundManager.Instance.PlaySE(SoundManager.se.SE_OPEN_BOOK);
        }
    }
    /// <summary>
    /// Starts opening a drop-area item. It stays in the conveyor's lists until pauseDetail destroys
    /// it.
    /// </summary>
    public void SetDetail2(Baggage baggage) {
        // Update sees this field and switches to pauseDetail.
        this.speAnimBaggage2 = baggage;
        if (baggage.GetId() == Baggage.ID_TREASURE) {
            SoundManager.Instance.PlaySE(SoundManager.se.SE_OPEN_ITEM);
        } else if (baggage.GetId() == Baggage.ID_BOOK) {
            SoundManager.Instance.PlaySE(SoundManager.se.SE_OPEN_BOOK);
        }
    }
    /// <summary>
    /// Reads goalMeter, interval and specialPer from the chapter data as floats.
    /// </summary>
    private void SetGoalMeter() {
        goalMeter = float.Parse(SettingData.chapterDataList[mm.chapter]["goalMeter"].ToString());
        interval = float.Parse(SettingData.chapterDataList[mm.chapter]["interval"].ToString());
        specialPer = float.Parse(SettingData.chapterDataList[mm.chapter]["specialPer"].ToString());
    }
    /// <summary>
    /// Opens the detail panel for collection good index, updates its count and pay, and decides
    /// share and end routing.
    /// </summary>
    public void SetDetail(int index) {
        // The panel is shown before its contents are filled.
        detail.SetActive(true);
        UIDetail.itemIndex = index;
        // "one" counts the item only the first time. "round" counts it once per round, so the
        // count equal to round becomes round + 1. "none" counts every opening. Money is paid only
        // when the count rises.
        string limit = SettingData.collectionGoodsList[index]["limit"].ToString();
        // Counted and paid only on the first opening ever.
        if (limit == "one") {
            if(itemNumList[index] == 0) {
                itemNumList[index] = 1;
                AddMoney(combo,Baggage.ID_TREASURE);
            }
        } else if (limit == "round") {
            // Counted and paid once per round.
            if (itemNumList[index] == mm.round) {
                itemNumList[index] = mm.round + 1;
                AddMoney(combo, Baggage.ID_TREASURE);
            }
        } else if (limit == "none") {
            // Counted and paid every time.
            itemNumList[index]++;
            AddMoney(combo,Baggage.ID_TREASURE);
        }
        // Owned count after this opening.
        int num = itemNumList[index];
        // The item has left the belt, so it may spawn again.
        itemStageInList[index] = false;
        GameObject page = detail.transform.FindChild("Page").gameObject;
        page.transform.FindChild("Name(Text)").GetComponent<Text>().text = SettingData.collectionGoodsList[index]["name"].ToString();
        page.transform.FindChild("Season(Text)").GetComponent<Text>().text = SettingData.collectionGoodsList[index]["season"].ToString();
        page.transform.FindChild("Item(Image)").GetComponent<Image>().sprite = rs.itemList[index];
        // NEW shows when this opening made the count 1.
        page.transform.FindChild("New(Image)").gameObject.SetActive(num == 1);
        page.transform.FindChild("Description(Text)").localPosition = new Vector3(60f,-150f);
        page.transform.FindChild("Description(Text)").GetComponent<Text>().text = SettingData.collectionGoodsList[index]["description"].ToString();
        page.transform.FindChild("Possesion(Text)").GetComponent<Text>().text = "所持数 : " + num;
        // Rarity stars: score of 5 images are shown.
        int score = int.Parse(SettingData.collectionGoodsList[index]["score"].ToString());
        
        // Five star slots; the first score of them are shown.
        for (int i = 0; i < 5; i++) {
            page.transform.FindChild("Rare/Score/Score" + i + "(Image)").gameObject.SetActive(i < score);
        }
        // シェア可能か
        string shareDateString = PlayerPrefs.GetString("shareDate");
        // Sharing is off while the leader banner is in use, or when feverTime is exactly
        // FEVER_NORMAL_MAX_TIME. Otherwise it is allowed if never shared or shared 3600 s ago or
        // more; anything else keeps the previous value.
        if (saleLeaderOpenNum != 0) {
            postingShare = POSTING_SHARE_NONE;
        } else if (feverTime == FEVER_NORMAL_MAX_TIME) {
            // No share while feverTime equals FEVER_NORMAL_MAX_TIME.
            postingShare = POSTING_SHARE_NONE;
        } else if (string.IsNullOrEmpty(shareDateString)) {
            postingShare = POSTING_SHARE_POSSIBLE;
        } else {
            // The last share time is parsed from the saved string.
            DateTime shareDate = DateTime.Parse(shareDateString);
            // An hour since the last share allows another.
            if ((DateTime.Now - shareDate).TotalSeconds >= 3600d) {
                postingShare = POSTING_SHARE_POSSIBLE;
            }
        }
        // The bubble is shown only when sharing is possible, and its tween is resumed because the
        // global pause stopped it.
        page.transform.FindChild("FukidashiShare").gameObject.SetActive(postingShare == POSTING_SHARE_POSSIBLE);
        iTween.Resume(page.transform.FindChild("FukidashiShare").gameObject);
        // The share state is saved.
        PlayerPrefs.SetInt("postingShare",postingShare);
        // Opening the chapter's clear item routes the next close to Mode.end.
        if (index == int.Parse(SettingData.chapterDataList[mm.chapter]["clearItemId"].ToString())) {
            this.endType = END_TYPE_TO_END;
        }
        mm.SetVisibilityAdvertisingIcon(false);
        // Any held item is let go, and a garbage collection is forced.
        bringBaggage = null;
        // Forced collection after the detail opens.
        System.GC.Collect();
    }
    /// <summary>
    /// Opens a book. The first book placed on the belt but not yet read replaces the index passed
    /// in.
    /// </summary>
    public void SetDetailBook(int index) {
        // The panel is shown before its text is set.
        detailBook.SetActive(true);
        // The first placed-but-unread book wins.
        for (int i = 0; i < SettingData.collectionBooksList[mm.chapter].Length; i++) {
            int tempIndex = mm.chapter * 100 + i;
            if (bookNumList[tempIndex] == 0 && bookNumInList[tempIndex] == 1) {
                index = i;
                break;
            }
        }
        // Book data for the chosen index.
        Hashtable book = SettingData.collectionBooksList[mm.chapter][index];
        int myIndex = mm.chapter * 100 + index;
        // Marked read and placed, then paid using the book's money entry.
        bookNumList[myIndex] = 1;
        bookNumInList[myIndex] = 1;
        // Paid like any book.
        AddMoney(combo,Baggage.ID_BOOK);
        // Starts at the first page.
        bookTextPageIndex = 0;
        bookTextPageList = (List<string>)book["text"];
        detailBook.transform.FindChild("Text(Text)").GetComponent<Text>().text = bookTextPageList[bookTextPageIndex];
        mm.SetVisibilityAdvertisingIcon(false);
        bringBaggage = null;
        System.GC.Collect();
    }
    /// <summary>
    /// Shows the next page, or returns false after the last one, with the index left equal to the
    /// page count.
    /// </summary>
    public bool SetDetailBookNext() {
        // Advances one page.
        bookTextPageIndex++;
        // Past the last page.
        if (bookTextPageIndex == bookTextPageList.Count) {
            return false;
        } else {
            detailBook.transform.FindChild("Text(Text)").GetComponent<Text>().text = bookTextPageList[bookTextPageIndex];
            return true;
        }
    }
    /// <summary>
    /// Closes both panels and picks the next mode from endType.
    /// </summary>
    public void DeleteDetail() {
        detail.SetActive(false);
        detailBook.SetActive(false);
        // TO_STORY returns to moveEpiStory, which checks for more openings or leaves.
        if (endType == END_TYPE_TO_STORY) { 
            SetMode(Mode.moveEpiStory);
        }
        // TO_END goes to Mode.end, and NONE resumes play. TO_STORY matches neither, so it stays in
        // moveEpiStory.
        if (endType == END_TYPE_TO_END) { 
            SetMode(Mode.end);
        } else if (endType == END_TYPE_NONE) {
            SetMode(Mode.play);
        }
    }
    /// <summary>
    /// モーターポップアップを開いた時の処理（モーター側で実行）
    /// </summary>
    public void OpenPopupMotor() {
        // Shows the motor popup, resets its hide animation, fills it and pauses the game.
        mm.SetVisibilityAdvertisingIcon(false);
        popObj.SetActive(true);
        motorObj.SetActive(true);
        // Undoes a previous hide animation: scale back to 1, and its TweenScale disabled if
        // present.
        motorObj.transform.FindChild("HidePopup(Image)").localScale = Vector3.one;
        // Disables the hide tween if one exists.
        if(motorObj.transform.FindChild("HidePopup(Image)").GetComponent<TweenScale>()) {
            motorObj.transform.FindChild("HidePopup(Image)").GetComponent<TweenScale>().enabled = false;
        }
        // Fills the popup with current values.
        SetPopupMotor();
        // The game pauses while the popup is open.
        SetMode(Mode.pause);
        GC.Collect();
    }
    /// <summary>
    /// オイルポップアップを開いた時の処理（オイル側で実行）
    /// </summary>
    public void OpenPopupOil() {
        // Same steps for the oil popup.
        mm.SetVisibilityAdvertisingIcon(false);
        popObj.SetActive(true);
        oilObj.SetActive(true);
        oilObj.transform.FindChild("HidePopup(Image)").localScale = Vector3.one;
        if(oilObj.transform.FindChild("HidePopup(Image)").GetComponent<TweenScale>()) {
            oilObj.transform.FindChild("HidePopup(Image)").GetComponent<TweenScale>().enabled = false;
        }
        SetPopupOil();
        SetMode(Mode.pause);
        GC.Collect();
    }
    /// <summary>
    /// ケージポップアップを開いた時の処理（ケージ側で実行）
    /// </summary>
    public void OpenPopupCage() {
        // Same steps for the cage popup.
        mm.SetVisibilityAdvertisingIcon(false);
        popObj.SetActive(true);
        cageObj.SetActive(true);
        cageObj.transform.FindChild("HidePopup(Image)").localScale = Vector3.one;
        if(cageObj.transform.FindChild("HidePopup(Image)").GetComponent<TweenScale>()) {
            cageObj.transform.FindChild("HidePopup(Image)").GetComponent<TweenScale>().enabled = false;
        }
        SetPopupCage();
        SetMode(Mode.pause);
        GC.Collect();
    }
    /// <summary>
    /// Buys one motor level if money covers the current price, then refreshes the popup and saves.
    /// The level must be below the table length. SetPopupMotor hides the button at level 9.
    /// </summary>
    public void BuyPopupMotor() {
        // The price at the current level must be covered.
        if (mm.money >= SettingData.motorLevelNeedMoneyList[conveyor.motorLevel]) {
            mm.money -= SettingData.motorLevelNeedMoneyList[conveyor.motorLevel];
            conveyor.motorLevel++;
            SetPopupMotor();
            S();
            SoundManager.Instance.PlaySE(SoundManager.se.SE_STATUS_UP);
        }
    }
    /// <summary>
    /// Same purchase rule for oil.
    /// </summary>
    public void BuyPopupOil() {
        if (mm.money >= SettingData.oilLevelNeedMoneyList[conveyor.oilLevel]) {
            mm.money -= SettingData.oilLevelNeedMoneyList[conveyor.oilLevel];
            conveyor.oilLevel++;
            SetPopupOil();
            S();
            SoundManager.Instance.PlaySE(SoundManager.se.SE_STATUS_UP);
        }
    }
    /// <summary>
    /// Same purchase rule for the cage.
    /// </summary>
    public void BuyPopupCage() {
        if (mm.money >= SettingData.cageLevelNeedMoneyList[conveyor.cageLevel]) {
            mm.money -= SettingData.cageLevelNeedMoneyList[conveyor.cageLevel];
            conveyor.cageLevel++;
            SetPopupCage();
            S();
            SoundManager.Instance.PlaySE(SoundManager.se.SE_STATUS_UP);
        }
    }
    /// <summary>
    /// Levels show as level + 1. Level 8 shows 9 to 10 and level 9 shows only 10. At level 9 the
    /// price, money and buy button are hidden.
    /// </summary>
    private void SetPopupMotor() {
        // Top level shows "10" with no arrow.
        if(conveyor.motorLevel == 9) {
            motorObj.transform.FindChild("Level/LevelNum11(Image)").GetComponent<Image>().sprite = rs.numList[1];
            motorObj.transform.FindChild("Level/LevelNum12(Image)").GetComponent<Image>().sprite = rs.numList[0];
            motorObj.transform.FindChild("Level/LevelNum11(Image)").gameObject.SetActive(true);
            motorObj.transform.FindChild("Level/LevelNum12(Image)").gameObject.SetActive(true);
            motorObj.transform.FindChild("Level/LevelNum21(Image)").gameObject.SetActive(false);
            motorObj.transform.FindChild("Level/LevelNum22(Image)").gameObject.SetActive(false);
            motorObj.transform.FindChild("Level/Arrow(Image)").gameObject.SetActive(false);
        } else if(conveyor.motorLevel == 8) {
            // Level 8 shows 9, arrow, 10.
            motorObj.transform.FindChild("Level/LevelNum11(Image)").GetComponent<Image>().sprite = rs.numList[9];
            motorObj.transform.FindChild("Level/LevelNum21(Image)").GetComponent<Image>().sprite = rs.numList[1];
            motorObj.transform.FindChild("Level/LevelNum22(Image)").GetComponent<Image>().sprite = rs.numList[0];
            motorObj.transform.FindChild("Level/LevelNum11(Image)").gameObject.SetActive(true);
            motorObj.transform.FindChild("Level/LevelNum12(Image)").gameObject.SetActive(false);
            motorObj.transform.FindChild("Level/LevelNum21(Image)").gameObject.SetActive(true);
            motorObj.transform.FindChild("Level/LevelNum22(Image)").gameObject.SetActive(true);
            motorObj.transform.FindChild("Level/Arrow(Image)").gameObject.SetActive(true);
        } else {
            // Below 8, shows level + 1, arrow, level + 2.
            motorObj.transform.FindChild("Level/LevelNum11(Image)").GetComponent<Image>().sprite = rs.numList[conveyor.motorLevel + 1];
            motorObj.transform.FindChild("Level/LevelNum21(Image)").GetComponent<Image>().sprite = rs.numList[conveyor.motorLevel + 2];
            motorObj.transform.FindChild("Level/LevelNum11(Image)").gameObject.SetActive(true);
            motorObj.transform.FindChild("Level/LevelNum12(Image)").gameObject.SetActive(false);
            motorObj.transform.FindChild("Level/LevelNum21(Image)").gameObject.SetActive(true);
            motorObj.transform.FindChild("Level/LevelNum22(Image)").gameObject.SetActive(false);
            motorObj.transform.FindChild("Level/Arrow(Image)").gameObject.SetActive(true);
        }
        // At the top level the level display moves and the price and money panels hide.
        if(conveyor.motorLevel == 9) {
            // Level display position for the top level.
            motorObj.transform.FindChild("Level").localPosition = new Vector3(100f,-100f);
            motorObj.transform.FindChild("Need").gameObject.SetActive(false);
            motorObj.transform.FindChild("Possesion").gameObject.SetActive(false);
        } else {
            // Price padded to 9 digits with leading zeros hidden, the same way as the money
            // counter.
            bool isOut = false;
            // Price at the current level, padded.
            string needMoney = SettingData.motorLevelNeedMoneyList[conveyor.motorLevel].ToString().PadLeft(9, '0');
            for(int i = 0; i < 9; i++) {
                string num = needMoney.Substring(i, 1);
                if (num != "0") { isOut = true; }
                else if (i == 8) { isOut = true; }
                if (isOut != motorObj.transform.FindChild("Need/NeedNum" + i).gameObject.activeSelf) {
                    motorObj.transform.FindChild("Need/NeedNum" + i).gameObject.SetActive(isOut);
                }
                if (isOut) {
                    motorObj.transform.FindChild("Need/NeedNum" + i).GetComponent<Image>().sprite = rs.numList[int.Parse(num)];
                }
            }
            // Price commas from 1,000,000 and from 1,000.
            motorObj.transform.FindChild("Need/NeedComma0").gameObject.SetActive(SettingData.motorLevelNeedMoneyList[conveyor.motorLevel] >= 1000000);
            motorObj.transform.FindChild("Need/NeedComma1").gameObject.SetActive(SettingData.motorLevelNeedMoneyList[conveyor.motorLevel] >= 1000);
        }
        // Description for the current level.
        motorObj.transform.FindChild("Description(Text)").GetComponent<Text>().text = SettingData.motorLevelDescriptionList[conveyor.motorLevel];
        // Owned money is drawn in 9 digits the same way.
        bool isOut2 = false;
        string str = mm.money.ToString().PadLeft(9, '0');
        for(int i = 0; i < 9; i++) {
            string num = str.Substring(i, 1);
            if (num != "0") { isOut2 = true; }
            else if (i == 8) { isOut2 = true; }
            if (isOut2 != motorObj.transform.FindChild("Possesion/PossesionNum" + i).gameObject.activeSelf) {
                motorObj.transform.FindChild("Possesion/PossesionNum" + i).gameObject.SetActive(isOut2);
            }
            if (isOut2) {
                motorObj.transform.FindChild("Possesion/PossesionNum" + i).GetComponent<Image>().sprite = rs.numList[int.Parse(num)];
            }
        }
        motorObj.transform.FindChild("Possesion/PossesionComma0").gameObject.SetActive(mm.money >= 1000000);
        motorObj.transform.FindChild("Possesion/PossesionComma1").gameObject.SetActive(mm.money >= 1000);
        // The button is grey when money is short and hidden at the top level.
        bool isBuyMotor = false;
        // The top level hides the button.
        if (conveyor.motorLevel == 9) {
            motorObj.transform.FindChild("BuyMotor(Button)").gameObject.SetActive(false);
        } else if (mm.money >= SettingData.motorLevelNeedMoneyList[conveyor.motorLevel]) {
            isBuyMotor = true;
        }
        // White when buyable, grey otherwise.
        motorObj.transform.FindChild("BuyMotor(Button)").GetComponent<Image>().color = isBuyMotor ? Color.white : new Color(0.5f, 0.5f, 0.5f);
    }
    /// <summary>
    /// Same layout as the motor popup. At the top level the level display sits at y -120 instead of
    /// -100.
    /// </summary>
    private void SetPopupOil() {
        if(conveyor.oilLevel == 9) {
            oilObj.transform.FindChild("Level/LevelNum11(Image)").GetComponent<Image>().sprite = rs.numList[1];
            oilObj.transform.FindChild("Level/LevelNum12(Image)").GetComponent<Image>().sprite = rs.numList[0];
            oilObj.transform.FindChild("Level/LevelNum11(Image)").gameObject.SetActive(true);
            oilObj.transform.FindChild("Level/LevelNum12(Image)").gameObject.SetActive(true);
            oilObj.transform.FindChild("Level/LevelNum21(Image)").gameObject.SetActive(false);
            oilObj.transform.FindChild("Level/LevelNum22(Image)").gameObject.SetActive(false);
            oilObj.transform.FindChild("Level/Arrow(Image)").gameObject.SetActive(false);
        } else if(conveyor.oilLevel == 8) {
            oilObj.transform.FindChild("Level/LevelNum11(Image)").GetComponent<Image>().sprite = rs.numList[9];
            oilObj.transform.FindChild("Level/LevelNum21(Image)").GetComponent<Image>().sprite = rs.numList[1];
            oilObj.transform.FindChild("Level/LevelNum22(Image)").GetComponent<Image>().sprite = rs.numList[0];
            oilObj.transform.FindChild("Level/LevelNum11(Image)").gameObject.SetActive(true);
            oilObj.transform.FindChild("Level/LevelNum12(Image)").gameObject.SetActive(false);
            oilObj.transform.FindChild("Level/LevelNum21(Image)").gameObject.SetActive(true);
            oilObj.transform.FindChild("Level/LevelNum22(Image)").gameObject.SetActive(true);
            oilObj.transform.FindChild("Level/Arrow(Image)").gameObject.SetActive(true);
        } else {
            oilObj.transform.FindChild("Level/LevelNum11(Image)").GetComponent<Image>().sprite = rs.numList[conveyor.oilLevel + 1];
            oilObj.transform.FindChild("Level/LevelNum21(Image)").GetComponent<Image>().sprite = rs.numList[conveyor.oilLevel + 2];
            oilObj.transform.FindChild("Level/LevelNum11(Image)").gameObject.SetActive(true);
            oilObj.transform.FindChild("Level/LevelNum12(Image)").gameObject.SetActive(false);
            oilObj.transform.FindChild("Level/LevelNum21(Image)").gameObject.SetActive(true);
            oilObj.transform.FindChild("Level/LevelNum22(Image)").gameObject.SetActive(false);
            oilObj.transform.FindChild("Level/Arrow(Image)").gameObject.SetActive(true);
        }
        if(conveyor.oilLevel == 9) {
            // Oil's top-level position.
            oilObj.transform.FindChild("Level").localPosition = new Vector3(100f,-120f);
            oilObj.transform.FindChild("Need").gameObject.SetActive(false);
            oilObj.transform.FindChild("Possesion").gameObject.SetActive(false);
        } else {
            bool isOut = false;
            string needMoney = SettingData.oilLevelNeedMoneyList[conveyor.oilLevel].ToString().PadLeft(9, '0');
            for(int i = 0; i < 9; i++) {
                string num = needMoney.Substring(i, 1);
                if (num != "0") { isOut = true; }
                else if (i == 8) { isOut = true; }
                if (isOut != oilObj.transform.FindChild("Need/NeedNum" + i).gameObject.activeSelf) {
                    oilObj.transform.FindChild("Need/NeedNum" + i).gameObject.SetActive(isOut);
                }
                if (isOut) {
                    oilObj.transform.FindChild("Need/NeedNum" + i).GetComponent<Image>().sprite = rs.numList[int.Parse(num)];
                }
            }
            oilObj.transform.FindChild("Need/NeedComma0").gameObject.SetActive(SettingData.oilLevelNeedMoneyList[conveyor.oilLevel] >= 1000000);
            oilObj.transform.FindChild("Need/NeedComma1").gameObject.SetActive(SettingData.oilLevelNeedMoneyList[conveyor.oilLevel] >= 1000);
        }
        oilObj.transform.FindChild("Description(Text)").GetComponent<Text>().text = SettingData.oilLevelDescriptionList[conveyor.oilLevel];
        bool isOut2 = false;
        string str = mm.money.ToString().PadLeft(9, '0');
        for(int i = 0; i < 9; i++) {
            string num = str.Substring(i, 1);
            if (num != "0") { isOut2 = true; }
            else if (i == 8) { isOut2 = true; }
            if (isOut2 != oilObj.transform.FindChild("Possesion/PossesionNum" + i).gameObject.activeSelf) {
                oilObj.transform.FindChild("Possesion/PossesionNum" + i).gameObject.SetActive(isOut2);
            }
            if (isOut2) {
                oilObj.transform.FindChild("Possesion/PossesionNum" + i).GetComponent<Image>().sprite = rs.numList[int.Parse(num)];
            }
        }
        oilObj.transform.FindChild("Possesion/PossesionComma0").gameObject.SetActive(mm.money >= 1000000);
        oilObj.transform.FindChild("Possesion/PossesionComma1").gameObject.SetActive(mm.money >= 1000);
        bool isBuyOil = false;
        if (conveyor.oilLevel == 9) {
            oilObj.transform.FindChild("BuyOil(Button)").gameObject.SetActive(false);
        } else if (mm.money >= SettingData.oilLevelNeedMoneyList[conveyor.oilLevel]) {
            isBuyOil = true;
        }
        oilObj.transform.FindChild("BuyOil(Button)").GetComponent<Image>().color = isBuyOil ? Color.white : new Color(0.5f, 0.5f, 0.5f);
    }
    /// <summary>
    /// Same layout as the motor popup, for the cage.
    /// </summary>
    private void SetPopupCage() {
        if(conveyor.cageLevel == 9) {
            cageObj.transform.FindChild("Level/LevelNum11(Image)").GetComponent<Image>().sprite = rs.numList[1];
            cageObj.transform.FindChild("Level/LevelNum12(Image)").GetComponent<Image>().sprite = rs.numList[0];
            cageObj.transform.FindChild("Level/LevelNum11(Image)").gameObject.SetActive(true);
            cageObj.transform.FindChild("Level/LevelNum12(Image)").gameObject.SetActive(true);
            cageObj.transform.FindChild("Level/LevelNum21(Image)").gameObject.SetActive(false);
            cageObj.transform.FindChild("Level/LevelNum22(Image)").gameObject.SetActive(false);
            cageObj.transform.FindChild("Level/Arrow(Image)").gameObject.SetActive(false);
        } else if(conveyor.cageLevel == 8) {
            cageObj.transform.FindChild("Level/LevelNum11(Image)").GetComponent<Image>().sprite = rs.numList[9];
            cageObj.transform.FindChild("Level/LevelNum21(Image)").GetComponent<Image>().sprite = rs.numList[1];
            cageObj.transform.FindChild("Level/LevelNum22(Image)").GetComponent<Image>().sprite = rs.numList[0];
            cageObj.transform.FindChild("Level/LevelNum11(Image)").gameObject.SetActive(true);
            cageObj.transform.FindChild("Level/LevelNum12(Image)").gameObject.SetActive(false);
            cageObj.transform.FindChild("Level/LevelNum21(Image)").gameObject.SetActive(true);
            cageObj.transform.FindChild("Level/LevelNum22(Image)").gameObject.SetActive(true);
            cageObj.transform.FindChild("Level/Arrow(Image)").gameObject.SetActive(true);
        } else {
            cageObj.transform.FindChild("Level/LevelNum11(Image)").GetComponent<Image>().sprite = rs.numList[conveyor.cageLevel + 1];
            cageObj.transform.FindChild("Level/LevelNum21(Image)").GetComponent<Image>().sprite = rs.numList[conveyor.cageLevel + 2];
            cageObj.transform.FindChild("Level/LevelNum11(Image)").gameObject.SetActive(true);
            cageObj.transform.FindChild("Level/LevelNum12(Image)").gameObject.SetActive(false);
            cageObj.transform.FindChild("Level/LevelNum21(Image)").gameObject.SetActive(true);
            cageObj.transform.FindChild("Level/LevelNum22(Image)").gameObject.SetActive(false);
            cageObj.transform.FindChild("Level/Arrow(Image)").gameObject.SetActive(true);
        }
        if(conveyor.cageLevel == 9) {
            cageObj.transform.FindChild("Level").localPosition = new Vector3(100f,-100f);
            cageObj.transform.FindChild("Need").gameObject.SetActive(false);
            cageObj.transform.FindChild("Possesion").gameObject.SetActive(false);
        } else {
            bool isOut = false;
            string needMoney = SettingData.cageLevelNeedMoneyList[conveyor.cageLevel].ToString().PadLeft(9, '0');
            for(int i = 0; i < 9; i++) {
                string num = needMoney.Substring(i, 1);
                if (num != "0") { isOut = true; }
                else if (i == 8) { isOut = true; }
                if (isOut != cageObj.transform.FindChild("Need/NeedNum" + i).gameObject.activeSelf) {
                    cageObj.transform.FindChild("Need/NeedNum" + i).gameObject.SetActive(isOut);
                }
                if (isOut) {
                    cageObj.transform.FindChild("Need/NeedNum" + i).GetComponent<Image>().sprite = rs.numList[int.Parse(num)];
                }
            }
            cageObj.transform.FindChild("Need/NeedComma0").gameObject.SetActive(SettingData.cageLevelNeedMoneyList[conveyor.cageLevel] >= 1000000);
            cageObj.transform.FindChild("Need/NeedComma1").gameObject.SetActive(SettingData.cageLevelNeedMoneyList[conveyor.cageLevel] >= 1000);
        }
        cageObj.transform.FindChild("Description(Text)").GetComponent<Text>().text = SettingData.cageLevelDescriptionList[conveyor.cageLevel];
        bool isOut2 = false;
        string str = mm.money.ToString().PadLeft(9, '0');
        for(int i = 0; i < 9; i++) {
            string num = str.Substring(i, 1);
            if (num != "0") { isOut2 = true; }
            else if (i == 8) { isOut2 = true; }
            if (isOut2 != cageObj.transform.FindChild("Possesion/PossesionNum" + i).gameObject.activeSelf) {
                cageObj.transform.FindChild("Possesion/PossesionNum" + i).gameObject.SetActive(isOut2);
            }
            if (isOut2) {
                cageObj.transform.FindChild("Possesion/PossesionNum" + i).GetComponent<Image>().sprite = rs.numList[int.Parse(num)];
            }
        }
        cageObj.transform.FindChild("Possesion/PossesionComma0").gameObject.SetActive(mm.money >= 1000000);
        cageObj.transform.FindChild("Possesion/PossesionComma1").gameObject.SetActive(mm.money >= 1000);
        bool isBuyCage = false;
        if (conveyor.cageLevel == 9) {
            cageObj.transform.FindChild("BuyCage(Button)").gameObject.SetActive(false);
        } else if (mm.money >= SettingData.cageLevelNeedMoneyList[conveyor.cageLevel]) {
            isBuyCage = true;
        }
        cageObj.transform.FindChild("BuyCage(Button)").GetComponent<Image>().color = isBuyCage ? Color.white : new Color(0.5f, 0.5f, 0.5f);
    }
    /// <summary>
    /// Hides every popup and returns to play.
    /// </summary>
    public void ClosePopup() {
        popObj.SetActive(false);
        motorObj.SetActive(false);
        oilObj.SetActive(false);
        cageObj.SetActive(false);
        SetMode(Mode.play);
    }
    // フィーバー開始の準備
    public void FeverStart() {
        // A review return gets FEVER_NORMAL_MAX_TIME, a movie return FEVER_MOVIE_MAX_TIME, and
        // anything else FEVER_REVIEW_MAX_TIME. The return value is then cleared, and play starts
        // fever once the drop area is quiet.
        if (mm.returnLeader == MainManager.RETURN_LEADER_REVIEW) {
            this.feverReadyTime = FEVER_NORMAL_MAX_TIME;
        } else if (mm.returnLeader == MainManager.RETURN_LEADER_MOVIE) {
            this.feverReadyTime = FEVER_MOVIE_MAX_TIME;
        } else {
            this.feverReadyTime = FEVER_REVIEW_MAX_TIME;
        }
        // Cleared so the same return is not used twice.
        mm.returnLeader = 0;
        // Play starts fever once the lists are empty.
        feverReadyFlag = true;
        // The next lottery banner waits 3 minutes from now.
        bannerNoActiveStartTime = DateTime.Now;
    }
    // 飛び先
    public void ChangeCollection() {
        // Switches the main screen, saves and pauses this game.
        mm.SetMode(MainManager.Mode.collection);
        S();
        SetMode(Mode.pause);
        System.GC.Collect();
    }
    /// <summary>
    /// Same steps for the settings screen.
    /// </summary>
    public void ChangeSetting() {
        mm.SetMode(MainManager.Mode.setting);
        S();
        SetMode(Mode.pause);
        System.GC.Collect();
    }
    /// <summary>
    /// Same steps for the shop screen.
    /// </summary>
    public void ChangeShop() {
        mm.SetMode(MainManager.Mode.shop);
        S();
        SetMode(Mode.pause);
        System.GC.Collect();
    }
	/// <summary>
	/// Opens the store page matching the icon drawn in Start.
	/// </summary>
	public void JumpObtenix() {
		// One branch per ICON_* value.
		if(iconObtenix == ICON_OBTENIX) {
			Application.OpenURL ("https://store.example/apps/developer?id=example-developer");
		} else if(iconObtenix == ICON_AMASAN) {
			Application.OpenURL ("https://store.example/apps/details?id=example.app1");
		} else if(iconObtenix == ICON_HERABUNA) {
			Application.OpenURL ("https://store.example/apps/details?id=example.app2");
		} else if(iconObtenix == ICON_MAOUDARUI) {
			Application.OpenURL ("https://store.example/apps/details?id=example.app3");
		} else if(iconObtenix == ICON_KARAAGE) {
			Application.OpenURL ("https://store.example/apps/details?id=example.app4");
		} else if(iconObtenix == ICON_HIYOKOGOURMET) {
			Application.OpenURL ("https://store.example/apps/details?id=example.app5");
		} else if(iconObtenix == ICON_NEKONOONGAESHI) {
			Application.OpenURL ("https://store.example/apps/details?id=example.app6");
		}
	}
    // 前回終了時からの経過時間分のアレを生成する
    public void AD() {
        // Replays time spent away from the saved state and rewrites the saved meter, drop area,
        // next spawn, final flag and combo. Its locals hide the fields of the same names, so the
        // fields stay untouched here and Start reads the results from PlayerPrefs afterwards.
        int chapter = PlayerPrefs.GetInt("chapter");
        float meter = PlayerPrefs.GetFloat("meter");
        int lastBaggageFlag = PlayerPrefs.GetInt("lastBaggage");
        int motorLevel = PlayerPrefs.GetInt("motorLevel");
        int cageLevel = PlayerPrefs.GetInt("cageLevel");
        // "dropList" holds five characters per slot: a two-digit id, a two-digit special id, and
        // one colour digit. "ee000" marks an empty slot. For example, an item with id 3
        // and colour 2 is stored as "03002".
        string dropListText = PlayerPrefs.GetString("dropList");
        // A missing save time is set to now, so a first launch replays nothing.
        string dateString = PlayerPrefs.GetString("date");
        // No saved time yet.
        if (string.IsNullOrEmpty(dateString)) {
            PlayerPrefs.SetString("date", DateTime.Now.ToString());
            dateString = PlayerPrefs.GetString("date");
        }
        // The save time is parsed from its string.
        DateTime date = DateTime.Parse(dateString);
        // Saved spawn point, fever time and combo.
        float nextBaggageMeter = PlayerPrefs.GetFloat("nextBaggageMeter");
        float feverTime = PlayerPrefs.GetFloat("feverTime");
        float combo = PlayerPrefs.GetInt("combo");
        // With no saved drop area, every slot up to the top cage size starts empty.
        if (dropListText.Length == 0) {
            // Sized for the largest cage.
            for(int i = 0; i < SettingData.dropCountMaxList[9]; i++) {
                dropListText += "ee000";
            }
        }
        // Indexes of free slots. They shrink as items are placed.
        List<int> emptySlotList = new List<int>();
        // Only the first dropCountMaxList[cageLevel] slots count. Indexes of empty slots go into
        // emptySlotList, and generated items may only land there.
        for (int i = 0; i < SettingData.dropCountMaxList[cageLevel]; i++) {
            // Five characters per slot.
            string str = dropListText.Substring(i * 5, 5);
            if (str == "ee000") {
                emptySlotList.Add(i);
            }
        }
        // isClear decides whether one generated plain item is later swapped for a special item. It
        // stays true only when the cage level is at least 2, there was free room, no id-30 item is
        // already stored, and every free slot ends up filled.
        bool isClear = true;
        // A cage level below 2 cannot earn the swap.
        if (cageLevel < 2) {
            isClear = false;
        }
        if (emptySlotList.Count == 0) {
            isClear = false;
        }
        // A stored treasure item prevents the swap.
        for (int i = 0; i < SettingData.dropCountMaxList[cageLevel]; i++) {
            string str = dropListText.Substring(i * 5, 5);
            if (str != "ee000") {
                int id = int.Parse(str.Substring(0, 2));
                if (id == Baggage.ID_TREASURE) {
                    isClear = false;
                    break;
                }
            }
        }
        // Chapter values use the saved chapter. Book lookups below use mm.chapter.
        List<int> generatedSlotList = new List<int>();
        float goalMeter = float.Parse(SettingData.chapterDataList[chapter]["goalMeter"].ToString());
        float interval = float.Parse(SettingData.chapterDataList[chapter]["interval"].ToString());
        float specialPer = float.Parse(SettingData.chapterDataList[chapter]["specialPer"].ToString());
        // Meters per second at the motor level's minimum speed. For a minimum speed of 1 that is
        // 0.102.
        float speedBaseline = SettingData.speedMinLevelList[motorLevel] * CHOSEI * 60f;
        // Seconds per interval at that speed. An interval of 0.5 takes about 4.9 s.
        float initialValueInterval = interval / speedBaseline;
        // Seconds still needed to reach the saved spawn point.
        float remainValueMeter = (nextBaggageMeter - meter) / speedBaseline;
        // Seconds since the last save.
        float saveTime = (float)(DateTime.Now - date).TotalSeconds;
        // Clamped at zero.
        if (saveTime < 0f) { // たまに保存時間が超えてしまい飛ぶ
            saveTime = 0f;
        }
        // A pass-through flag on mm lets the combo survive; it is read once and cleared.
        bool isNextCombo = mm.isCombothrough;
        // Cleared so it applies only once.
        mm.isCombothrough = false;
        // A warp return replays exactly 1800 seconds, whatever the real gap.
        if (mm.returnMovieWarp) {
            mm.returnMovieWarp = false;
            saveTime = 1800f;
        }
        // Fever time runs down by the time away. Any time left schedules fever again.
        feverTime -= saveTime;
        if (feverTime < 0f) {
            feverTime = 0f;
        }
        // Leftover fever is queued for play.
        if (feverTime > 0f) {
            feverReadyFlag = true;
            feverReadyTime = feverTime;
        }
        // Starts at the first book not yet placed on the belt.
        for (int i = 0; i < SettingData.collectionBooksList[mm.chapter].Length; i++) {
            int tempIndex = mm.chapter * 100 + i;
            if (bookNumInList[tempIndex] == 0) {
                nextBookAppearNum = i;
                break;
            }
        }
        // num counts generation steps. Only every fifth step places an item, as in GetPushTime.
        int num = 0;
        // The first step finishes the partial distance to the saved spawn point.
        bool isFirst = false;
        // Each pass spends time on one interval. It stops when time runs out, the drop area is
        // full, or the final item is flagged.
        while(true) {
            // Only before the final item is flagged.
            if (lastBaggageFlag == 0) {
                // A full drop area stops the replay at once, with the meter left where it was.
                if (emptySlotList.Count > 0) {
                    // Set when a full step completes.
                    bool isGen = false;
                    // The first step uses the saved spawn point.
                    if(!isFirst) {
                        isFirst = true;
                        // A save at meter 0 is not advanced.
                        if (meter == 0) {
                            // 初回は進めない
                        } else if (saveTime > remainValueMeter) {
                            // Enough time reaches the saved spawn point, and the rest carries on.
                            saveTime -= remainValueMeter;
                            meter = nextBaggageMeter;
                            PlayerPrefs.SetFloat("meter", meter);
                            isGen = true;
                        } else {
                            // Otherwise the meter creeps forward by the time left, and the replay
                            // ends.
                            float totalValueMeter = speedBaseline * saveTime;
                            saveTime = 0;
                            meter += totalValueMeter;
                            PlayerPrefs.SetFloat("meter", meter);
                        }
                    } else {
                        // Each further full interval of time adds one interval of meters.
                        if (saveTime > initialValueInterval) {
                            saveTime -= initialValueInterval;
                            meter += interval;
                            PlayerPrefs.SetFloat("meter", meter);
                            isGen = true;
                        } else {
                            // A leftover shorter than an interval moves the meter partway.
                            float totalValueMeter = speedBaseline * saveTime;
                            saveTime = 0;
                            meter += totalValueMeter;
                            PlayerPrefs.SetFloat("meter", meter);
                        }
                    }
                    // A completed step sets the next spawn point.
                    if (isGen) {
                        // The next spawn sits one interval ahead.
                        nextBaggageMeter = meter + interval;
                        // Reaching 0.08 m before the goal flags the final item. On the next pass
                        // the meter jumps to that point and the replay ends.
                        if (nextBaggageMeter >= goalMeter + LAST_BAGGAGE_TO_GOAL) {
                            nextBaggageMeter = goalMeter + LAST_BAGGAGE_TO_GOAL;
                            lastBaggageFlag = 1;
                            PlayerPrefs.SetInt("lastBaggage",1);
                        } else {
                            // 次に作られるアイテムが本だったら
                            bool isBook = false;
                            // A book whose meter was passed takes a free slot at once, outside the
                            // every-fifth rule.
                            Hashtable book = null;
                            // Only while books remain.
                            if (nextBookAppearNum != -1) {
                                book = SettingData.collectionBooksList[mm.chapter][nextBookAppearNum];
                                float bookMeter = float.Parse(book["meter"].ToString());
                                if (meter > bookMeter) {
                                    isBook = true;
                                }
                            }
                            // A due book takes a random free slot at once, with colour digit "1". It
                            // is recorded as placed so it is not placed again.
                            if (isBook) {
                                // Random free slot for the book.
                                int select = emptySlotList[UnityEngine.Random.Range(0,emptySlotList.Count)];
                                emptySlotList.Remove(select);
                                string idText = Baggage.ID_BOOK.ToString().PadLeft(2,'0');
                                string specialIdText = nextBookAppearNum.ToString().PadLeft(2,'0');
                                string colorText = "1";
                                dropListText = dropListText.Substring(0,select * 5) + idText + specialIdText + colorText + dropListText.Substring((select + 1) * 5);
                                int myIndex = mm.chapter * 100 + nextBookAppearNum;
                                bookNumInList[myIndex] = 1;
                                nextBookAppearNum++;
                                if (nextBookAppearNum == bookNumList.Count) {
                                    nextBookAppearNum = -1;
                                }
                                PlayerPrefs.SetInt("bookIn" + myIndex,bookNumInList[myIndex]);
                                PlayerPrefs.SetString("dropList",dropListText);
                            } else {
                                // Only every fifth plain step fills a slot. With interval 0.5 and
                                // 0.102 m/s that is one item per about 24.5 s away.
                                num++;
                                // Every fifth step places an item.
                                if (num == 5) {
                                    num = 0;
                                    int select = emptySlotList[UnityEngine.Random.Range(0,emptySlotList.Count)];
                                    emptySlotList.Remove(select);
                                    // specialPer percent of placements become an other special
                                    // item, which also cancels the end swap.
                                    if (UnityEngine.Random.Range(0,1000) < specialPer * 10) {
                                        string idText = Baggage.ID_TREASURE.ToString().PadLeft(2,'0');
                                        string specialIdText = GetConditionsOtherSpecialId().ToString().PadLeft(2,'0');
                                        string colorText = "1";
                                        dropListText = dropListText.Substring(0,select * 5) + idText + specialIdText + colorText + dropListText.Substring((select + 1) * 5);
                                        isClear = false;
                                    } else {
                                        // Otherwise a plain item, using separateId set by SetCar
                                        // before AD ran.
                                        SetBaggageDataList();
                                        string idText = baggageDataList[0].ToString().PadLeft(2,'0');
                                        string specialIdText = "00";
                                        string colorText = baggageDataList[1].ToString();
                                        dropListText = dropListText.Substring(0,select * 5) + idText + specialIdText + colorText + dropListText.Substring((select + 1) * 5);
                                        // Plain items placed here are remembered in
                                        // generatedSlotList, so one of them can later be
                                        // replaced by a special item.
                                        generatedSlotList.Add(select);
                                    }
                                    // The drop area is saved after each placement.
                                    PlayerPrefs.SetString("dropList",dropListText);
                                    // A placed item clears the combo unless the pass-through flag
                                    // was set.
                                    if (combo != 0) {
                                        if(!isNextCombo) {
                                            combo = 0;
                                            PlayerPrefs.SetInt("combo",0);
                                        }
                                    }
                                }
                            }
                        }
                        // The spawn point is saved after each step.
                        PlayerPrefs.SetFloat("nextBaggageMeter", nextBaggageMeter);
                        // Loops for the next interval.
                        continue;
                    }
                }
            } else if (lastBaggageFlag == 1) {
                // Once the final item is flagged, the meter jumps to its spawn point.
                meter = nextBaggageMeter;
                PlayerPrefs.SetFloat("meter", meter);
            }
            // Leaves when time ran out or the drop area filled.
            break;
        }
        // Stamps now, so the next replay measures from here.
        PlayerPrefs.SetString("date", DateTime.Now.ToString());
        // Free slots left over cancel the swap.
        if (emptySlotList.Count > 0) {
            isClear = false;
        }
        // One randomly chosen plain item placed here becomes a special item. Owned goods with
        // limit "none" are preferred, then GetConditionsOtherSpecialId.
        if (isClear) {
            // Needs at least one plain item placed here.
            if (generatedSlotList.Count > 0) {
                // Random plain slot placed during the replay.
                int select = generatedSlotList[UnityEngine.Random.Range(0, generatedSlotList.Count)];
                int id = Baggage.ID_TREASURE;
                int specialId = -1;
                // Owned goods with limit "none".
                List<int> list = new List<int>();
                for(int j = 0; j < itemNumList.Count; j++) {
                    if (itemNumList[j] >= 1) {
                        if (SettingData.collectionGoodsList[j]["limit"].ToString() == "none") {
                            list.Add(j);
                        }
                    }
                }
                // One of them at random, if any.
                if (list.Count > 0) {
                    specialId = list[UnityEngine.Random.Range(0,list.Count)];
                }
                // No such good is owned.
                if (specialId == -1) {
                    // 該当アイテムが無い時その他のアイテムから選択
                    specialId = GetConditionsOtherSpecialId();
                }
                // Written with colour digit "1", like every special slot.
                string idText = id.ToString().PadLeft(2,'0');
                string specialIdText = specialId.ToString().PadLeft(2,'0');
                string colorText = "1";
                // The chosen slot is overwritten and saved.
                dropListText = dropListText.Substring(0,select * 5) + idText + specialIdText + colorText + dropListText.Substring((select + 1) * 5);
                PlayerPrefs.SetString("dropList",dropListText);
            }
        }
    }
    // セーブ
    public void S() {
        // Writes the run state under the keys Start and AD read, including the save time that AD
        // measures elapsed time from.
        PlayerPrefs.SetInt("money", mm.money);
        PlayerPrefs.SetFloat("meter", conveyor.GetMeter());
        PlayerPrefs.SetInt("motorLevel", conveyor.motorLevel);
        PlayerPrefs.SetInt("oilLevel", conveyor.oilLevel);
        PlayerPrefs.SetInt("cageLevel", conveyor.cageLevel);
        PlayerPrefs.SetInt("lastBaggage", lastBaggageFlag ? 1 : 0);
        // dropListText starts as null. Appending to null in C# gives plain text, so the first slot
        // writes correctly.
        string dropListText = null;
        // Encodes each drop slot as two id digits, two special-id digits and one colour digit. A
        // null slot is written as the empty marker.
        for (int i = 0; i < conveyor.GetDropList().Count; i++) {
            Baggage baggage = conveyor.GetDropList()[i];
            if (conveyor.GetDropList()[i] == null) {
                dropListText += "ee000";
            } else {
                // Special items store their "id" and colour digit "1".
                Hashtable special = baggage.GetSpecial();
                // Special slot format.
                if (special != null) {
                    string idText = baggage.GetId().ToString().PadLeft(2,'0');
                    string specialIdText = special["id"].ToString().PadLeft(2,'0');
                    string colorText = "1";
                    dropListText += idText + specialIdText + colorText;
                } else {
                    string idText = baggage.GetId().ToString().PadLeft(2,'0');
                    string specialIdText = "00";
                    int color = baggage.GetColor();
                    dropListText += idText + specialIdText + color;
                }
            }
        }
        // The encoded drop area is written.
        PlayerPrefs.SetString("dropList", dropListText);
        // Combo, save time, spawn point and fever time follow.
        PlayerPrefs.SetInt("combo",combo);
        // AD measures elapsed time from this stamp.
        PlayerPrefs.SetString("date", DateTime.Now.ToString());
        PlayerPrefs.SetFloat("nextBaggageMeter", nextBaggageMeter);
        PlayerPrefs.SetFloat("feverTime",feverTime);
        // Every collection good's count.
        for (int i = 0; i < SettingData.collectionGoodsList.Length; i++) {
            PlayerPrefs.SetInt("item" + i,itemNumList[i]);
        }
        for (int i = 0; i < SettingData.collectionBooksList[mm.chapter].Length; i++) {
            int myIndex = mm.chapter * 100 + i;
            PlayerPrefs.SetInt("book" + myIndex,bookNumList[myIndex]);
            PlayerPrefs.SetInt("bookIn" + myIndex,bookNumInList[myIndex]);
        }
        // Both kill-count lists, 17 entries each.
        for (int i = 0; i < 17; i++) {
            PlayerPrefs.SetInt("monsterFireSubjugation" + i,monsterFireSubjugationList[i]);
            PlayerPrefs.SetInt("monsterWaterSubjugation" + i,monsterWaterSubjugationList[i]);
        }
    }
    // セーブ（ロッテ機能用）
    public void S_Lottery() {
        // Lottery times are stored as strings and read back with DateTime.Parse in Start.
        PlayerPrefs.SetString("lotterySaleLastTime",lotterySaleLastTime.ToString());
        PlayerPrefs.SetString("lotteryReviewLastTime",lotteryReviewLastTime.ToString());
        PlayerPrefs.SetString("lotteryAdverLastTime",lotteryAdverLastTime.ToString());
        PlayerPrefs.SetString("lotteryWarpLastTime",lotteryWarpLastTime.ToString());
        PlayerPrefs.SetFloat("lotterySaleRestInMinuteTime",lotterySaleRestInMinuteTime);
        PlayerPrefs.SetFloat("lotterySaleLeaderRestInMinuteTime",lotterySaleLeaderRestInMinuteTime);
        PlayerPrefs.SetFloat("lotteryReviewRestInMinuteTime",lotteryReviewRestInMinuteTime);
        PlayerPrefs.SetFloat("lotteryAdverRestInMinuteTime",lotteryAdverRestInMinuteTime);
        PlayerPrefs.SetFloat("lotteryWarpRestInMinuteTime",lotteryWarpRestInMinuteTime);        
    }
    // セーブ（チュートリアル機能用）
    public void S_Tutorial(){
        // Saves each step's state. Start keeps only END on reload.
        PlayerPrefs.SetInt("tutorialFlickBaggage",tutorialFlickBaggage);
        PlayerPrefs.SetInt("tutorialFlick",tutorialFlick);
        PlayerPrefs.SetInt("tutorialCage",tutorialCage);
        PlayerPrefs.SetInt("tutorialFever",tutorialFever);
        PlayerPrefs.SetInt("tutorialRemodel",tutorialRemodel);
    }
    // プッシュ時間
    public int GetPushTime() {
        // Estimates the seconds until the drop area fills at minimum speed, following AD's
        // one-item-per-five-intervals rule. Returns 0 when the area is full or the goal comes
        // first.
        float meter = conveyor.GetMeter();
        float goalMeter = float.Parse(SettingData.chapterDataList[mm.chapter]["goalMeter"].ToString());
        float interval = float.Parse(SettingData.chapterDataList[mm.chapter]["interval"].ToString());
        // Same speed and interval conversion as AD.
        float speedBaseline = SettingData.speedMinLevelList[conveyor.motorLevel] * Area.CHOSEI * 60f;
        // Seconds per interval.
        float initialValueInterval = interval / speedBaseline;
        // Seconds to the next spawn.
        float remainValueMeter = (nextBaggageMeter - meter) / speedBaseline;
        bool isFirst = false;
        // Current and maximum counts for the cage level.
        int dropCount = conveyor.GetDropCount();
        int dropCountMax = SettingData.dropCountMaxList[conveyor.cageLevel];
        // Already full.
        if (dropCount == dropCountMax) {
            return 0;
        }
        // Counts interval steps, as AD does.
        int stepCount = 0;
        DateTime now = DateTime.Now;
        // Each free slot needs five steps, so i-- repeats the slot until stepCount reaches 5.
        for (int i = dropCount; i < dropCountMax; i++) {
            if (!isFirst) {
                isFirst = true;
                // First step: time to the saved spawn point.
                now = now.AddSeconds(remainValueMeter);
                meter = nextBaggageMeter;
            } else {
                // Later steps: one interval each.
                now = now.AddSeconds(initialValueInterval);
                meter += interval;
            }
            // The goal comes before the area fills.
            if (meter >= goalMeter) {
                return 0;
            }
            // Counts steps toward the next filled slot.
            stepCount++;
            // The fifth step fills a slot.
            if (stepCount == 5) {
                stepCount = 0;
            } else {
                // Repeats the same slot.
                i--;
            }
        }
        // With 2 s to the next spawn, 4.9 s per interval and one slot free, the time is 2 + 4 *
        // 4.9 = 21.6 s, returned as 21.
        return (int)(now - DateTime.Now).TotalSeconds;
    }
    /// <summary>
    /// Goal length loaded by SetGoalMeter.
    /// </summary>
    public float GetGoalMeter() {
        return goalMeter;
    }
    /// <summary>
    /// Restarts the music that matches the fever state and stops effects.
    /// </summary>
    public void PlayRestartBgmSound () {
        // Fever music while time remains.
        if (feverTime > 0f) {
            SoundManager.Instance.PlayBGM(SoundManager.bgm.BGM_FEVER);
        } else {
            SoundManager.Instance.PlayBGM(SoundManager.bgm.BGM_GAME);
        }
        SoundManager.Instance.StopSE();
    }
    /// <summary>
    /// Advances the tutorial hints on each normal play frame, in chapters 0 and 1 only.
    /// </summary>
    private void SetTutorial() {
        // チャプターが1より大きい場合はスキップ
        if (mm.chapter > 1) {
            // Chapters above 1 get no hints.
            return;
        }
        // アレをドラッグする演出
        if (tutorialFlickBaggage != TUTORIAL_FLICKBAGGAGE_END) {
            // The arrow is attached to the first moving item and points toward the car that fits
            // it. Rotation is 90 * minusPos - 90, which gives -180 for left and 0 for right.
            if (tutorialFlickBaggage == TUTORIAL_FLICKBAGGAGE_NONE) {
                // Waits for a moving item.
                if (conveyor.GetBaggageMoveList().Count > 0) {
                    Baggage baggageObj = conveyor.GetBaggageMoveList()[0];
                    // The arrow follows the item.
                    tutorialFlickBaggageYajirushiObj.transform.SetParent(baggageObj.transform);
                    tutorialFlickBaggageYajirushiObj.transform.localPosition = Vector3.zero;
                    tutorialFlickBaggageYajirushiObj.transform.localScale = Vector3.one;
                    // Left when the item fits the left car.
                    int minusPos = IsSorting(leftCar,baggageObj) ? -1 : 1;
                    tutorialFlickBaggageYajirushiObj.transform.localPosition = new Vector3(minusPos,0f);
                    iTween.MoveTo(tutorialFlickBaggageYajirushiObj,iTween.Hash(
                        "x",2 * minusPos,
                        "time",0.5f,
                        "easetype",iTween.EaseType.linear,
                        "looptype",iTween.LoopType.loop
                    ));
                    // Points the arrow toward the car.
                    tutorialFlickBaggageYajirushiObj.transform.localRotation = Quaternion.Euler(0,0,90 * minusPos - 90);
                    // Remembered so the step can reset if the item leaves.
                    keepTutorialFlickBaggage = baggageObj;
                    tutorialFlickBaggage = TUTORIAL_FLICKBAGGAGE_NOW;
                    tutorialFlickBaggageObj.SetActive(true);
                    tutorialFlickBaggageYajirushiObj.SetActive(true);
                }
            } else if (tutorialFlickBaggage == TUTORIAL_FLICKBAGGAGE_NOW) {
                // Find returns null when the item is gone. The cast uses Unity's object-to-bool
                // conversion, so it gives false.
                bool isContainBaggage = (bool)conveyor.GetBaggageMoveList().Find(obj => obj == keepTutorialFlickBaggage);
                // The hinted item has left the belt.
                if (!isContainBaggage) {
                    tutorialFlickBaggage = TUTORIAL_FLICKBAGGAGE_NONE;
                    tutorialFlickBaggageObj.SetActive(false);
                    tutorialFlickBaggageYajirushiObj.SetActive(false);
                    tutorialFlickBaggageYajirushiObj.transform.SetParent(this.transform.parent.FindChild("UI/Tutorial"));
                }
            }
        }
        // スピードを最大にする演出
        if (tutorialFlick != TUTORIAL_FLICK_END) {
            // The speed hint starts after the flick-item step. If speed is already at maximum the
            // step ends and is saved at once.
            if (tutorialFlick == TUTORIAL_FLICK_NONE) {
                // Only after the flick-item step is finished.
                if (tutorialFlickBaggage == TUTORIAL_FLICKBAGGAGE_END) {
                    // Shown only when speed is below its maximum.
                    if (conveyor.GetSpeed() != conveyor.GetSpeedMax()) {
                        tutorialFlick = TUTORIAL_FLICK_NOW;
                        this.transform.parent.FindChild("UI/Tutorial/Flick").gameObject.SetActive(true);
                        this.transform.parent.FindChild("UI/Tutorial/FlickYajirushi").gameObject.SetActive(true);
                    } else {
                        // Already at top speed: finished and saved.
                        tutorialFlick = TUTORIAL_FLICK_END;
                        S_Tutorial();
                    }
                }
            } else if (tutorialFlick == TUTORIAL_FLICK_NOW) {
                // Ends and saves on reaching top speed.
                if (conveyor.GetSpeed() == conveyor.GetSpeedMax()) {
                    tutorialFlick = TUTORIAL_FLICK_END;
                    S_Tutorial();
                    this.transform.parent.FindChild("UI/Tutorial/Flick").gameObject.SetActive(false);
                    this.transform.parent.FindChild("UI/Tutorial/FlickYajirushi").gameObject.SetActive(false);
                }
            }
        }
        // 牢屋を開けて空にする演出
        if (tutorialCage != TUTORIAL_CAGE_END) {
            // The cage hint shows when the drop area is full and ends when it is empty.
            if (tutorialCage == TUTORIAL_CAGE_NONE) {
                // Shown when the drop area is full.
                if (conveyor.GetDropCount() == conveyor.GetDropCountMax()) {
                    tutorialCage = TUTORIAL_CAGE_NOW;
                    this.transform.parent.FindChild("UI/Tutorial/Cage").gameObject.SetActive(true);
                }
            } else if (tutorialCage == TUTORIAL_CAGE_NOW) {
                // Ends when the drop area is empty.
                if (conveyor.GetDropCount() == 0) {
                    tutorialCage = TUTORIAL_CAGE_END;
                    S_Tutorial();
                    this.transform.parent.FindChild("UI/Tutorial/Cage").gameObject.SetActive(false);
                }
            }
        }
        // フィーバータイムに入る演出
        if (tutorialFever != TUTORIAL_FEVER_END) {
            // The fever hint shows while the banner is in its into mode, never during the speed
            // hint, and ends when the banner leaves that mode.
            if (tutorialFever == TUTORIAL_FEVER_NONE) {
                // Not during the speed hint.
                if (tutorialFlick != TUTORIAL_FLICK_NOW) {
                    // Shown while the banner is in its into mode.
                    if (banner.GetMode() == Banner.Mode.into) {
                        tutorialFever = TUTORIAL_FEVER_NOW;
                        this.transform.parent.FindChild("UI/Tutorial/Fever").gameObject.SetActive(true);
                    }
                }
            } else if (tutorialFever == TUTORIAL_FEVER_NOW) {
                // Ends when the banner leaves that mode.
                if (banner.GetMode() != Banner.Mode.into) {
                    tutorialFever = TUTORIAL_FEVER_END;
                    S_Tutorial();
                    this.transform.parent.FindChild("UI/Tutorial/Fever").gameObject.SetActive(false);
                }
            }
        }
        // 改造を演出
        if (tutorialRemodel != TUTORIAL_REMODEL_END) {
            // The remodel hint shows once any upgrade is affordable and ends once any level is
            // above 0.
            if (tutorialRemodel == TUTORIAL_REMODEL_NONE) {
                if (tutorialFlick != TUTORIAL_FLICK_NOW) {
                    // Any affordable upgrade shows it.
                    if (buyMotorLevelFlag || buyOilLevelFlag || buyCageLevelFlag) {
                        tutorialRemodel = TUTORIAL_REMODEL_NOW;
                        this.transform.parent.FindChild("UI/Tutorial/Remodel").gameObject.SetActive(true);
                    }
                }
            } else if (tutorialRemodel == TUTORIAL_REMODEL_NOW) {
                // Any purchased level ends it.
                if (conveyor.motorLevel > 0 || conveyor.oilLevel > 0 || conveyor.cageLevel > 0) {
                    tutorialRemodel = TUTORIAL_REMODEL_END;
                    S_Tutorial();
                    this.transform.parent.FindChild("UI/Tutorial/Remodel").gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Stops every iTween and hides the ads when the screen is destroyed.
    /// </summary>
    void OnDestroy() {
        // All tweens stop, not only this object's.
        iTween.Stop();
        mm.SetVisibilityAdvertisingBanner(false);
        mm.SetVisibilityAdvertisingIcon(false);
    }
    /// <summary>
    /// Requests a banner only when no banner state is active. SetLottyBanner opens it on the next
    /// frame with no fever and an idle banner.
    /// </summary>
    public void TestDebugBanner1On() {
        // Only when every banner state is idle.
        if (saleOpenNum == 0 && saleLeaderOpenNum == 0 && reviewOpenNum == 0 && adverOpenNum == 0 && warpOpenNum == 0) {
            saleOpenNum = 1;
        }
    }
    public void TestDebugBanner2On() {
        if (saleOpenNum == 0 && saleLeaderOpenNum == 0 && reviewOpenNum == 0 && adverOpenNum == 0 && warpOpenNum == 0) {
            saleLeaderOpenNum = 1;
        }
    }
    public void TestDebugBanner3On() {
        if (saleOpenNum == 0 && saleLeaderOpenNum == 0 && reviewOpenNum == 0 && adverOpenNum == 0 && warpOpenNum == 0) {
            reviewOpenNum = 1;
        }
    }
    public void TestDebugBanner4On() {
        if (saleOpenNum == 0 && saleLeaderOpenNum == 0 && reviewOpenNum == 0 && adverOpenNum == 0 && warpOpenNum == 0) {
            adverOpenNum = 1;
        }
    }
    public void TestDebugBanner5On() {
        if (saleOpenNum == 0 && saleLeaderOpenNum == 0 && reviewOpenNum == 0 && adverOpenNum == 0 && warpOpenNum == 0) {
            warpOpenNum = 1;
        }
    }
}
