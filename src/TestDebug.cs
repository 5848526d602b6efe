/*
 * Gives a debug panel that copies saved PlayerPrefs values into named InputFields and writes
 * edited values back. OnEnable hides advertising, clears resetFlag and calls SetInput, which fills
 * the fields from storage. SetData reads the fields back and saves only values that differ from
 * what is stored. It keeps two local flags: a chapter or round change rewrites per-chapter
 * progress keys and calls ResetGame. Any change that affects a round, or a set resetFlag, makes
 * MainManager.debugNum 2 instead of 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestDebug : MonoBehaviour {

	MainManager mm;
	/// <summary>
	/// Cleared on each OnEnable; if it is true when SetData runs, debugNum becomes 2 even when no
	/// field changed.
	/// </summary>
	[HideInInspector] public bool resetFlag;

	void Start(){
		mm = MainManager.Instance;
	}

	public void SetInput(){
		// GameObject.Find returns null for a missing or inactive object, and GetComponent on that
		// null throws, so every named field must be active in the scene when SetInput runs.
		InputField moneyInput = GameObject.Find ("Money(InputField)").GetComponent<InputField> ();
		InputField chapterInput = GameObject.Find ("Chapter(InputField)").GetComponent<InputField> ();
		InputField roundInput = GameObject.Find ("Round(InputField)").GetComponent<InputField> ();
		InputField comboInput = GameObject.Find ("Combo(InputField)").GetComponent<InputField> ();
		InputField meterInput = GameObject.Find ("Meter(InputField)").GetComponent<InputField> ();
		moneyInput.text = PlayerPrefs.GetInt("money").ToString();
		// Chapter is stored zero-based but shown one-based: a stored 0 appears as "1", and SetData
		// subtracts the 1 again.
		chapterInput.text = (PlayerPrefs.GetInt("chapter")+1).ToString();
		roundInput.text = PlayerPrefs.GetInt("round").ToString();
		comboInput.text = PlayerPrefs.GetInt("combo").ToString();
		meterInput.text = PlayerPrefs.GetFloat("meter").ToString();

		InputField banner1Input = GameObject.Find ("Banner1(InputField)").GetComponent<InputField> ();
		InputField banner2Input = GameObject.Find ("Banner2(InputField)").GetComponent<InputField> ();
		InputField banner3Input = GameObject.Find ("Banner3(InputField)").GetComponent<InputField> ();
		InputField banner4Input = GameObject.Find ("Banner4(InputField)").GetComponent<InputField> ();
		InputField banner5Input = GameObject.Find ("Banner5(InputField)").GetComponent<InputField> ();
		// Banner fields have no stored value; they start at "0" so SetData fires a banner only
		// when a non-zero number is typed in.
		banner1Input.text = "0";
		banner2Input.text = "0";
		banner3Input.text = "0";
		banner4Input.text = "0";
		banner5Input.text = "0";

		// Fields Item_InputField_0 through Item_InputField_25 (26 in all) map to keys item0
		// through item25; SetData loops over the same bounds.
		for (int i = 0; i <= 25; i++) {
			InputField itemInput;
			itemInput = GameObject.Find("Item_InputField_"  + i).GetComponent<InputField>();
			itemInput.text = PlayerPrefs.GetInt("item" + i).ToString();
		} 
		// Fields Mon_InputField_0 through Mon_InputField_16 (17 in all) map to keys
		// monsterFireSubjugation0 through monsterFireSubjugation16.
		for (int i = 0; i <= 16; i++) {
			InputField monInput;
			monInput = GameObject.Find("Mon_InputField_"  + i).GetComponent<InputField>();
			monInput.text = PlayerPrefs.GetInt("monsterFireSubjugation" + i.ToString()).ToString();
		} 

		InputField heroInput = GameObject.Find ("heroSubjugation(InputField)").GetComponent<InputField> ();
		heroInput.text = PlayerPrefs.GetInt("heroSubjugation").ToString();
		InputField heroineInput = GameObject.Find ("heroineSubjugation(InputField)").GetComponent<InputField> ();
		heroineInput.text = PlayerPrefs.GetInt("heroineSubjugation").ToString();
	}

	//テストデバッグ（インプットに設定された数値にプレイヤープリファレンスを変更）
	public void SetData(){
		// resetStoryFlag marks a chapter or round change that needs progress rewritten;
		// resetRoundFlag marks any change that should restart play. chapter and round start from
		// MainManager and are replaced by edited values, so the story reset below uses the new
		// pair.
		bool resetStoryFlag = false;
		bool resetRoundFlag = false;
		int chapter = mm.chapter;
		int round = mm.round;

		//所持金
		try{
			// Each block has an empty catch, so a missing field or unparsable text (empty,
			// letters, beyond int range) leaves that value unchanged and the method goes on to the
			// next block.
			InputField moneyInput = GameObject.Find ("Money(InputField)").GetComponent<InputField> ();
			int money = int.Parse (moneyInput.text); 
			// A value is written only when it differs from the stored one, so an untouched field
			// never sets a reset flag; a money change alone sets neither flag.
			if (money != PlayerPrefs.GetInt ("money")) {
				PlayerPrefs.SetInt("money", money);
				mm.money = money;
			}
		}catch{
		}
		//章
		try{
			InputField chapterInput = GameObject.Find ("Chapter(InputField)").GetComponent<InputField> ();
			// Converts back to zero-based: typing 3 stores chapter 2.
			int setChapter = int.Parse (chapterInput.text) - 1; 
			if (setChapter != PlayerPrefs.GetInt ("chapter")) {
				PlayerPrefs.SetInt("chapter", setChapter);
				mm.chapter = setChapter;
				chapter = setChapter;
				resetStoryFlag = true;
				resetRoundFlag = true;
			}
		}catch{
		}
		//話数
		try{
			InputField roundInput = GameObject.Find ("Round(InputField)").GetComponent<InputField> ();
			int setRound = int.Parse (roundInput.text); 
			if (setRound != PlayerPrefs.GetInt ("round")) {
				PlayerPrefs.SetInt("round", setRound);
				mm.round = setRound;
				round = setRound;
				resetStoryFlag = true;
				resetRoundFlag = true;
			}
		}catch{
		}
		//コンボ
		try{
			InputField comboInput = GameObject.Find ("Combo(InputField)").GetComponent<InputField> ();
			int combo = int.Parse (comboInput.text); 
			if (combo != PlayerPrefs.GetInt ("combo")) {
				PlayerPrefs.SetInt("combo", combo);
				// Area exists only while the game is loaded, so the live combo is updated only
				// when it is found; the saved value is written either way.
				if (GameObject.Find ("Area")) {
					GameObject.Find ("Area").GetComponent<Area>().combo = combo;
				}
				resetRoundFlag = true;
			}
		}catch{
		}
		//深さ
		try{
			InputField meterInput = GameObject.Find ("Meter(InputField)").GetComponent<InputField> ();
			float meter = float.Parse (meterInput.text); 
			float savedMeter = PlayerPrefs.GetFloat ("meter");
			// Compared by whole part only: stored 12.7 and typed 12.3 both truncate to 12, so
			// nothing is saved, while typing 13 is saved to both meter and nextBaggageMeter.
			if ((int)meter != (int)savedMeter) {
				PlayerPrefs.SetFloat("meter", meter);
				PlayerPrefs.SetFloat("nextBaggageMeter", meter);
				resetRoundFlag = true;
			}
		}catch{
		}

		//入手言葉
		try{
			// Banners fire only when Container has a Game/Area child; each non-zero field calls
			// the matching TestDebugBanner method. All five share one try, so a parse failure in
			// one field skips the banners after it.
			if (GameObject.Find ("Container").transform.FindChild("Game/Area")) {
				InputField banner1Input = GameObject.Find ("Banner1(InputField)").GetComponent<InputField> ();
				int banner1 = int.Parse (banner1Input.text); 
				if (banner1 != 0) {
					GameObject.Find ("Container").transform.FindChild ("Game/Area").GetComponent<Area> ().TestDebugBanner1On ();
				}
				InputField banner2Input = GameObject.Find ("Banner2(InputField)").GetComponent<InputField> ();
				int banner2 = int.Parse (banner2Input.text); 
				if (banner2 != 0) {
					GameObject.Find ("Container").transform.FindChild ("Game/Area").GetComponent<Area> ().TestDebugBanner2On ();
				}
				InputField banner3Input = GameObject.Find ("Banner3(InputField)").GetComponent<InputField> ();
				int banner3 = int.Parse (banner3Input.text); 
				if (banner3 != 0) {
					GameObject.Find ("Container").transform.FindChild ("Game/Area").GetComponent<Area> ().TestDebugBanner3On ();
				}
				InputField banner4Input = GameObject.Find ("Banner4(InputField)").GetComponent<InputField> ();
				int banner4 = int.Parse (banner4Input.text); 
				if (banner4 != 0) {
					GameObject.Find ("Container").transform.FindChild ("Game/Area").GetComponent<Area> ().TestDebugBanner4On ();
				}
				InputField banner5Input = GameObject.Find ("Banner5(InputField)").GetComponent<InputField> ();
				int banner5 = int.Parse (banner5Input.text); 
				if (banner5 != 0) {
					GameObject.Find ("Container").transform.FindChild ("Game/Area").GetComponent<Area> ().TestDebugBanner5On ();
				}
			}
		}catch{
		}

		for (int i = 0; i <= 25; i++) {
			InputField itemInput;
			// Find and GetComponent run outside the try, so only a failed parse is swallowed for
			// each item.
			itemInput = GameObject.Find("Item_InputField_"  + i).GetComponent<InputField>();
			try{
				int setItem = int.Parse (itemInput.text); 
				if (setItem != PlayerPrefs.GetInt ("item" + i)) {
					PlayerPrefs.SetInt("item" + i, setItem);
					resetRoundFlag = true;
				}
			}catch{
			}
		} 
		for (int i = 0; i <= 16; i++) {
			InputField monInput;
			monInput = GameObject.Find("Mon_InputField_"  + i).GetComponent<InputField>();
			try{
				int setMon = int.Parse (monInput.text); 
				if (setMon != PlayerPrefs.GetInt ("monsterFireSubjugation" + i)) {
					PlayerPrefs.SetInt("monsterFireSubjugation" + i, setMon);
					resetRoundFlag = true;
				}
			}catch{
			}
		} 

		// As with the fields above, an empty or non-numeric hero field is skipped.
		InputField heroInput = GameObject.Find ("heroSubjugation(InputField)").GetComponent<InputField> ();
		int hero;
		if (int.TryParse (heroInput.text, out hero) && hero != PlayerPrefs.GetInt ("heroSubjugation")) {
			PlayerPrefs.SetInt("heroSubjugation", hero);
			resetRoundFlag = true;
		}
		InputField heroineInput = GameObject.Find ("heroineSubjugation(InputField)").GetComponent<InputField> ();
		int heroine;
		if (int.TryParse (heroineInput.text, out heroine) && heroine != PlayerPrefs.GetInt ("heroineSubjugation")) {
			PlayerPrefs.SetInt("heroineSubjugation", heroine);
			resetRoundFlag = true;
		}

		if (resetStoryFlag) {
			// Runs for chapters 0 to MAX_CHAPTER inclusive: chapters before the chosen one get
			// round+1 and the rest get round, for the proStory, game and epiStory keys and for
			// every book key. Example: chapter 2, round 3 sets chapters 0 and 1 to 4, and chapter
			// 2 upward to 3.
			for (int i = 0; i <= MainManager.MAX_CHAPTER; i++) {
				int nextPlus = 0;
				if(i < chapter){
					nextPlus = 1;
				}
				PlayerPrefs.SetInt("proStory" + i, round + nextPlus);
				PlayerPrefs.SetInt("game" + i, round + nextPlus);
				PlayerPrefs.SetInt("epiStory" + i, round + nextPlus);
				for(int j = 0 ; j < SettingData.collectionBooksList[i].Length ; j++){
					// Book keys pack chapter and index as chapter*100+index, so chapter 2 book 5
					// is book205; keys stay distinct only while a chapter's list has fewer than
					// 100 entries.
					int num = i * 100 + j;
					PlayerPrefs.SetInt("book" + num, round + nextPlus);
					PlayerPrefs.SetInt("bookIn" + num, round + nextPlus);
				}
			}
			// ResetGame runs only after all progress keys are written.
			MainManager.Instance.ResetGame();
		}

		// A story change always sets resetRoundFlag too, so it also gives 2; money or banner edits
		// alone give 1.
		if (resetRoundFlag) {
			MainManager.Instance.debugNum = 2;
		} else {
			MainManager.Instance.debugNum = 1;
		}
		if (resetFlag) {
			MainManager.Instance.debugNum = 2;
		}
	}
	/// <summary>
	/// Runs each time the panel is shown, so unsaved edits from an earlier opening are replaced by
	/// the stored values.
	/// </summary>
	void OnEnable(){
		mm = MainManager.Instance;
		mm.SetVisibilityAdvertisingIcon(false);
		mm.SetVisibilityAdvertisingBanner(false);
		resetFlag = false;
		SetInput ();
	}
}
