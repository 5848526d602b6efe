/*
 * Unity component that holds sprites assigned in the Inspector and, in Start, packs them into
 * arrays and dictionaries so callers can pick a sprite by number. Instance finds the GameObject
 * named "ResourceSprite" on first access and caches its component. The hidden collections stay
 * null until this component's Start has run, so code reading them earlier, such as another
 * component's Start that Unity happens to run first, sees null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceSprite : MonoBehaviour {
	
	private static ResourceSprite instance;
	/// <summary>
	/// Lazy lookup: if no active object named "ResourceSprite" exists, Find returns null and
	/// GetComponent throws a NullReferenceException; once found, the cached reference is reused.
	/// </summary>
	public static ResourceSprite Instance {
		get {
			if (instance == null) {
				instance = GameObject.Find("ResourceSprite").GetComponent<ResourceSprite>();
			}
			return instance;
		}
	}
	
	// 数字依存系
	public Sprite num_0;
	public Sprite num_1;
	public Sprite num_2;
	public Sprite num_3;
	public Sprite num_4;
	public Sprite num_5;
	public Sprite num_6;
	public Sprite num_7;
	public Sprite num_8;
	public Sprite num_9;
	/// <summary>
	/// Index equals the digit, so digit d is numList[d]; showing 42 means taking numList[4] then
	/// numList[2].
	/// </summary>
	[HideInInspector] public Sprite[]	numList;

	public Sprite fontNum_0;
	public Sprite fontNum_1;
	public Sprite fontNum_2;
	public Sprite fontNum_3;
	public Sprite fontNum_4;
	public Sprite fontNum_5;
	public Sprite fontNum_6;
	public Sprite fontNum_7;
	public Sprite fontNum_8;
	public Sprite fontNum_9;
	/// <summary>
	/// Same 0 to 9 layout as numList, for a second digit style.
	/// </summary>
	[HideInInspector] public Sprite[]	fontNumList;

	public Sprite comboNum_0;
	public Sprite comboNum_1;
	public Sprite comboNum_2;
	public Sprite comboNum_3;
	public Sprite comboNum_4;
	public Sprite comboNum_5;
	public Sprite comboNum_6;
	public Sprite comboNum_7;
	public Sprite comboNum_8;
	public Sprite comboNum_9;
	/// <summary>
	/// Same digit-indexed layout, used for combo counts.
	/// </summary>
	[HideInInspector] public Sprite[]	comboNumList;
	
	public Sprite chapterNum_0;
	public Sprite chapterNum_1;
	public Sprite chapterNum_2;
	public Sprite chapterNum_3;
	public Sprite chapterNum_4;
	public Sprite chapterNum_5;
	public Sprite chapterNum_6;
	public Sprite chapterNum_7;
	public Sprite chapterNum_8;
	public Sprite chapterNum_9;
	/// <summary>
	/// Same digit-indexed layout, for chapter numbers.
	/// </summary>
	[HideInInspector] public Sprite[]	chapterNumList;

	public Sprite levelNum_0;
	public Sprite levelNum_1;
	public Sprite levelNum_2;
	public Sprite levelNum_3;
	public Sprite levelNum_4;
	public Sprite levelNum_5;
	public Sprite levelNum_6;
	public Sprite levelNum_7;
	public Sprite levelNum_8;
	public Sprite levelNum_9;
	/// <summary>
	/// Same digit-indexed layout, for level numbers.
	/// </summary>
	[HideInInspector] public Sprite[]	levelNumList;

	// アイテム
	public Sprite item_0;
	public Sprite item_1;
	public Sprite item_2;
	public Sprite item_3;
	public Sprite item_4;
	public Sprite item_5;
	public Sprite item_6;
	public Sprite item_7;
	public Sprite item_8;
	public Sprite item_9;
	public Sprite item_10;
	public Sprite item_11;
	public Sprite item_12;
	public Sprite item_13;
	public Sprite item_14;
	public Sprite item_15;
	public Sprite item_16;
	public Sprite item_17;
	public Sprite item_18;
	public Sprite item_19;
	/// <summary>
	/// Twenty entries, where item_n sits at index n; any index outside 0 to 19 throws
	/// IndexOutOfRangeException.
	/// </summary>
	[HideInInspector] public Sprite[]	itemList;

	public Sprite monsterFire_0;
	public Sprite monsterFire_1;
	public Sprite monsterFire_2;
	/// <summary>
	/// Keys 0 to 2 map to monsterFire_0 to _2; looking up any other key with the indexer throws
	/// KeyNotFoundException.
	/// </summary>
	[HideInInspector] public Dictionary<int, Sprite> monsterFireList;

	public Sprite monsterWater_0;
	public Sprite monsterWater_1;
	public Sprite monsterWater_2;
	/// <summary>
	/// Same three keys as monsterFireList, for the water variant.
	/// </summary>
	[HideInInspector] public Dictionary<int, Sprite> monsterWaterList;

	public Sprite monsterSilhouette_0;
	public Sprite monsterSilhouette_1;
	public Sprite monsterSilhouette_2;
	/// <summary>
	/// Same three keys, for silhouettes.
	/// </summary>
	[HideInInspector] public Dictionary<int, Sprite> monsterSilhouetteList;

	/// <summary>
	/// Single sprites like these are never packed into a collection and are read straight from
	/// their fields.
	/// </summary>
	public Sprite treasure;
	public Sprite book;
	
	public Sprite sign_fire;
	public Sprite sign_water;
	public Sprite sign_other;

	public Sprite vessel_1;
	public Sprite vessel_2;
	public Sprite vessel_3;
	public Sprite vessel_4;
	public Sprite vessel_5;
	public Sprite vessel_6;
	public Sprite vessel_7;
	public Sprite vessel_8;
	public Sprite vessel_9;
	public Sprite vessel_10;
	/// <summary>
	/// Numbering starts at 1 but the array at 0, so vessel_n is vesselList[n-1]; vessel_10 is at
	/// index 9.
	/// </summary>
	[HideInInspector] public Sprite[]	vesselList;

	public Sprite fever_01;
	public Sprite fever_02;
	/// <summary>
	/// fever_01 is at index 0 and fever_02 at index 1.
	/// </summary>
	[HideInInspector] public Sprite[] feverList;

	/// <summary>
	/// The NG and OK effect frames have no collection and are used through their fields.
	/// </summary>
	public Sprite effNG1;
	public Sprite effNG2;
	public Sprite effNG3;
	public Sprite effNG4;

	public Sprite effOK1;
	public Sprite effOK2;
	public Sprite effOK3;
	public Sprite effOK4;

	public Sprite piyotaWalk1;
	public Sprite piyotaWalk2;
	public Sprite piyotaWalk3;
	
	public Sprite piyotaFly1;
	public Sprite piyotaFly2;
	public Sprite piyotaFly3;
	
	public Sprite piyotaFever1;
	public Sprite piyotaFever2;
	public Sprite piyotaFever3;
	
	/// <summary>
	/// Three frames each, where frame n is at index n-1.
	/// </summary>
	[HideInInspector] public Sprite[] piyotaWalkList;
	[HideInInspector] public Sprite[] piyotaFlyList;
	[HideInInspector] public Sprite[] piyotaFeverList;

	public Sprite telopStart;
	public Sprite telopFever;
	public Sprite telopEnd;
	
	public Sprite iconObtenix;
	public Sprite iconAmasan;
	public Sprite iconHerabuna;
	public Sprite iconMaoudarui;
	public Sprite iconKaraage;
	public Sprite iconHiyokogourmet;
	public Sprite iconNekonoongaeshi;


	/// <summary>
	/// Copies the field references as they are at Start; assigning a field afterwards does not
	/// change the collections already built.
	/// </summary>
	void Start () {
		// 数字
		numList = new Sprite[]{num_0, num_1, num_2, num_3, num_4, num_5, num_6, num_7, num_8, num_9}; 
		fontNumList = new Sprite[]{fontNum_0, fontNum_1, fontNum_2, fontNum_3, fontNum_4, fontNum_5, fontNum_6, fontNum_7, fontNum_8, fontNum_9}; 
		comboNumList = new Sprite[]{comboNum_0, comboNum_1, comboNum_2, comboNum_3, comboNum_4, comboNum_5, comboNum_6, comboNum_7, comboNum_8, comboNum_9};
		chapterNumList = new Sprite[]{chapterNum_0, chapterNum_1, chapterNum_2, chapterNum_3, chapterNum_4, chapterNum_5, chapterNum_6, chapterNum_7, chapterNum_8, chapterNum_9};
		levelNumList = new Sprite[]{levelNum_0, levelNum_1, levelNum_2, levelNum_3, levelNum_4, levelNum_5, levelNum_6, levelNum_7, levelNum_8, levelNum_9};

		// アイテム 系統ごとに
		itemList = new Sprite[]{
			item_0, 
			item_1, 
			item_2, 
			item_3, 
			item_4, 
			item_5, 
			item_6, 
			item_7, 
			item_8, 
			item_9, 
			item_10, 
			item_11, 
			item_12, 
			item_13, 
			item_14, 
			item_15, 
			item_16, 
			item_17, 
			item_18, 
			item_19
		}; 

		// 器
		vesselList = new Sprite[]{
			vessel_1, 
			vessel_2, 
			vessel_3, 
			vessel_4, 
			vessel_5, 
			vessel_6, 
			vessel_7, 
			vessel_8, 
			vessel_9, 
			vessel_10
		}; 

		// モンスター
		monsterFireList = new Dictionary<int, Sprite>(){
			{0, monsterFire_0},
			{1, monsterFire_1},
			{2, monsterFire_2},
		}; 
		monsterWaterList = new Dictionary<int, Sprite>(){
			{0, monsterWater_0},
			{1, monsterWater_1},
			{2, monsterWater_2},
		}; 
		monsterSilhouetteList = new Dictionary<int, Sprite>(){
			{0, monsterSilhouette_0},
			{1, monsterSilhouette_1},
			{2, monsterSilhouette_2},
		}; 

		feverList = new Sprite[]{fever_01, fever_02}; 
		
		piyotaWalkList = new Sprite[]{piyotaWalk1, piyotaWalk2, piyotaWalk3}; 
		piyotaFlyList = new Sprite[]{piyotaFly1, piyotaFly2, piyotaFly3}; 
		piyotaFeverList = new Sprite[]{piyotaFever1, piyotaFever2, piyotaFever3}; 
	}
}
