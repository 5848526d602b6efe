/*
 * Drives a collection screen with a goods grid and a story tab, both filled from PlayerPrefs,
 * where an item, story or book is owned when either its plain key or its "_money" key is above
 * zero. Start sizes the grid, shows the completion percentage and sets each chapter's images.
 * Update then builds grid tiles five per frame and runs per-mode work. SetMode resets count, the
 * number of frames since the last mode change, so each mode's count == 0 block is its entry step.
 * Press methods store a press, and Update opens a detail view on release; detail goods pages swap
 * by tween, and book text pages turn through SetDetailBookNext.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Collection : MonoBehaviour
{
	public enum Mode
	{
		goods,
		story,
		detailGoods,
		detailGoodsMove,
		detailBook
	}

	private Mode				mode;
	/// <summary>
	/// Frames since the last SetMode; Update adds one at the end of every frame, so count == 0 is
	/// true for exactly one pass after each mode change.
	/// </summary>
	private int					count;
	/// <summary>
	/// Stays -1 until SetDetailBook runs; book numbers are chapter * 100 + bookTextIndex, so
	/// chapter 2, book 3 reads the key book203.
	/// </summary>
	private int					bookTextIndex		= -1;
	private int					bookTextPageIndex	= -1;
	private MainManager			mm;
	private ResourceSprite		rs;
	private GameObject			goods;
	private GameObject			story;
	private GameObject			detailGoods;
	private GameObject			detailBook;
	private GameObject			goodsComplete;
	private GameObject			goodsButton;
	private GameObject			goodsBlackButton;
	private GameObject			storyButton;
	private GameObject			storyBlackButton;
	private GameObject			goodsSelected;
	private GameObject			goodsBlack;
	private GameObject			storySelected;
	private GameObject			storyBlack;
	private int					detailIndex;
	private int					pageIndex;
	private int					storyChapter;
	private bool				storyEpi;
	private List<string>		bookTextPageList;
	/// <summary>
	/// While true, Update instantiates grid tiles, with noNum as the next tile index.
	/// </summary>
	private bool				isGoodsNo;
	private GameObject			preNo;
	private int					noNum;
	/// <summary>
	/// Set after a tab's first ten frames; until then Update pins that tab's content at the top
	/// with inertia off, which happens only on the tab's first visit.
	/// </summary>
	private bool				initGoodsStopFlag;
	private bool				initStoryStopFlag;
	/// <summary>
	/// Resting position of the shown detail page; moves tween both pages relative to pageX.
	/// </summary>
	private float				pageX;
	private float				pageY;
	/// <summary>
	/// Counts completed detail moves; every seventh one shows an interstitial.
	/// </summary>
	private int					cnt;
	private bool				advance;
	/// <summary>
	/// Shared by all three press kinds and compared on release to tell a tap from a scroll.
	/// </summary>
	private Vector2				pressPosition;
	private GameObject			pressNo;
	private GameObject			pressChapter;
	private GameObject			pressBook;

	private void Start()
	{
		mm						= MainManager.Instance;
		rs						= ResourceSprite.Instance;
		goods					= transform.FindChild("UI/Goods").gameObject;
		story					= transform.FindChild("UI/Story").gameObject;
		detailGoods				= transform.FindChild("UI/DetailGoods").gameObject;
		detailBook				= transform.FindChild("UI/DetailBook").gameObject;
		goodsComplete			= transform.FindChild("UI/GoodsComplete").gameObject;
		goodsSelected			= transform.FindChild("UI/Goods(Button)/Selected(Image)").gameObject;
		goodsBlack				= transform.FindChild("UI/Goods(Button)/Black(Image)").gameObject;
		storySelected			= transform.FindChild("UI/Story(Button)/Selected(Image)").gameObject;
		storyBlack				= transform.FindChild("UI/Story(Button)/Black(Image)").gameObject;
		preNo					= Resources.Load("Prefab/Collection/No") as GameObject;
		isGoodsNo				= true;
		noNum					= 0;
		// Rows hold five tiles, 220 apart. With 23 items, (23 - 1) / 5 is integer division giving
		// 4, so the height is 240 + 880 = 1120.
		goods.transform.FindChild("Content").GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 240 + 220 * Mathf.Floor((SettingData.collectionGoodsList.Length - 1) / 5));

		// An item counts as owned by its "item" or its "item_money" key, as on the grid tiles and details.
		int haveNum = 0;
		for (int i = 0; i < SettingData.collectionGoodsList.Length; i++)
		{
			if (PlayerPrefs.GetInt("item" + i) > 0 || PlayerPrefs.GetInt("item_money" + i) > 0)
			{
				haveNum += 1;
			}
		}
		// The result is floored, so 7 of 23 items gives 30.43 and shows 30; full ownership shows
		// 100.
		int percentage = Mathf.FloorToInt(1f * haveNum / SettingData.collectionGoodsList.Length * 100);
		bool visible = false;
		// Leading zeros stay hidden until the first nonzero digit, and the last digit always
		// shows. For "030", Num0 is hidden and 3 and 0 show; for "000", a single 0 shows.
		string percentageStr = percentage.ToString().PadLeft(3, '0');
		for (int i = 0; i < 3; i++)
		{
			string str = percentageStr.Substring(i, 1);
			GameObject obj = goodsComplete.transform.FindChild("Num" + i + "(Image)").gameObject;
			if (str != "0")
			{
				visible = true;
			}
			else if (i == 2)
			{
				visible = true;
			}
			if (visible != obj.activeSelf)
			{
				obj.SetActive(visible);
			}
			if (visible)
			{
				obj.GetComponent<Image>().sprite = rs.numList[int.Parse(str)];
			}
		}
		// Chapters run from 0 through MAX_CHAPTER inclusive; when a story is not owned, its back
		// image shows in place of the story image.
		for (int i = 0; i <= MainManager.MAX_CHAPTER; i++)
		{
			bool proStory = PlayerPrefs.GetInt("proStory" + i) > 0 || PlayerPrefs.GetInt("proStory_money" + i) > 0;
			bool epiStory = PlayerPrefs.GetInt("epiStory" + i) > 0 || PlayerPrefs.GetInt("epiStory_money" + i) > 0;
			if (proStory)
			{
				story.transform.FindChild("Content/Chapter_" + i + "/Chapter_pro_story").gameObject.SetActive(true);
				story.transform.FindChild("Content/Chapter_" + i + "/Chapter_pro_back").gameObject.SetActive(false);
			}
			else
			{
				story.transform.FindChild("Content/Chapter_" + i + "/Chapter_pro_story").gameObject.SetActive(false);
				story.transform.FindChild("Content/Chapter_" + i + "/Chapter_pro_back").gameObject.SetActive(true);
			}
			if (epiStory)
			{
				story.transform.FindChild("Content/Chapter_" + i + "/Chapter_epi_story").gameObject.SetActive(true);
				story.transform.FindChild("Content/Chapter_" + i + "/Chapter_epi_back").gameObject.SetActive(false);
			}
			else
			{
				story.transform.FindChild("Content/Chapter_" + i + "/Chapter_epi_story").gameObject.SetActive(false);
				story.transform.FindChild("Content/Chapter_" + i + "/Chapter_epi_back").gameObject.SetActive(true);
			}
		}
		// A chapter's book image shows once any one of its books is owned; the break stops at the
		// first owned book.
		for (int i = 0; i <= MainManager.MAX_CHAPTER; i++)
		{
			bool book = false;
			for (int j = 0; j < SettingData.collectionBooksList[i].Length; j++)
			{
				// Uses the same chapter * 100 + index numbering as SetDetailBook, so chapter 2,
				// book 3 is 203.
				int bookNo = i * 100 + j;
				if (PlayerPrefs.GetInt("book" + bookNo) > 0 || PlayerPrefs.GetInt("book_money" + bookNo) > 0)
				{
					book = true;
					break;
				}
			}
			story.transform.FindChild("Content/Chapter_" + i + "/Chapter_book_story").gameObject.SetActive(book);
			story.transform.FindChild("Content/Chapter_" + i + "/Chapter_book_back").gameObject.SetActive(!book);
		}
		SoundManager.Instance.StopBGM();
		SoundManager.Instance.StopSE();
		SoundManager.Instance.PlayBGM(SoundManager.bgm.BGM_MENU);
		// The goods tab's entry step runs in Update on the next frame.
		SetMode(Mode.goods);
	}

	private void Update()
	{
		// Building five tiles a frame spreads the instantiation cost over several frames; noNum
		// carries over between frames until every item has a tile.
		if (isGoodsNo == true)
		{
			for (int i = 0; i < 5; i++)
			{
				GameObject no = Instantiate(preNo);
				// The "No" prefix is two characters, which Substring(2) strips when a tile's press
				// opens its detail.
				no.name = "No" + noNum;
				no.transform.SetParent(goods.transform.FindChild("Content"));
				// Subtracting 2 from the column centres each row on x 0. Tile 7 is column 2 and
				// row 7 / 5 = 1, so it sits at x 0, y -335.
				no.transform.localPosition = new Vector3(206 * (noNum % 5 - 2), -115f - 220 * Mathf.Floor(noNum / 5));
				no.transform.localScale = Vector3.one * 0.4f;
				// The label is one-based and two digits wide, so tile 7 shows 08.
				string num = (noNum + 1).ToString().PadLeft(2, '0');
				for (int j = 0; j < 2; j++)
				{
					no.transform.FindChild("Num" + j + "(Image)").GetComponent<Image>().sprite = rs.comboNumList[int.Parse(num.Substring(j, 1))];
				}
				no.transform.FindChild("Item(Image)").GetComponent<Image>().sprite = rs.itemList[noNum];
				no.transform.FindChild("Item(Image)").GetComponent<Image>().SetNativeSize();
				// Owned tiles show the item sprite; unowned tiles show a cover.
				if (PlayerPrefs.GetInt("item" + noNum) > 0 || PlayerPrefs.GetInt("item_money" + noNum) > 0)
				{
					no.transform.FindChild("Item(Image)").gameObject.SetActive(true);
					no.transform.FindChild("Cover(Image)").gameObject.SetActive(false);
				}
				else
				{
					no.transform.FindChild("Item(Image)").gameObject.SetActive(false);
					no.transform.FindChild("Cover(Image)").gameObject.SetActive(true);
				}

				noNum += 1;
				// The check runs after each tile, so a last row with fewer than five tiles stops
				// the batch midway.
				if (noNum == SettingData.collectionGoodsList.Length)
				{
					isGoodsNo = false;
					noNum = 0;
					break;
				}
			}
		}
		bool cont;
		do
		{
			cont = false;
			if (mode == Mode.goods)
			{
				// Entry step: shows only the goods panel and its completion counter, and switches
				// the tab highlight images.
				if (count == 0)
				{
					goods.SetActive(true);
					story.SetActive(false);
					detailGoods.SetActive(false);
					detailBook.SetActive(false);
					goodsComplete.SetActive(true);
					goodsSelected.SetActive(true);
					goodsBlack.SetActive(false);
					storySelected.SetActive(false);
					storyBlack.SetActive(true);
					// On the first visit, inertia stays off and the content is pinned from frame 0
					// through frame 10, so the newly sized content starts at the top. At frame 10
					// inertia returns, and the flag skips all of this on later visits.
					if (initGoodsStopFlag == false)
					{
						goods.GetComponent<ScrollRect>().inertia = false;
					}
				}
				else if (count == 10)
				{
					if (initGoodsStopFlag == false)
					{
						goods.GetComponent<ScrollRect>().inertia = true;
						initGoodsStopFlag = true;
					}
				}
				if (count <= 10 && initGoodsStopFlag == false)
				{
					goods.transform.FindChild("Content").GetComponent<RectTransform>().localPosition = Vector3.zero;
				}
				// A press becomes a tap only when the release is within 30 pixels vertically of
				// the press; a longer drag counts as scrolling. Either way, the press is cleared
				// on release.
				if (pressNo != null)
				{
					if (mm.IsSmartphone() == true)
					{
						if (Input.touchCount > 0)
						{
							// Reads only the first touch.
							Touch touch = Input.touches[0];
							if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
							{
								if (Mathf.Abs(touch.position.y - pressPosition.y) < 30)
								{
									OpenDetailGoods(int.Parse(pressNo.name.Substring(2)));
								}
								pressNo = null;
							}
						}
					}
					else
					{
						if (Input.GetMouseButtonUp(0))
						{
							if (Mathf.Abs(Input.mousePosition.y - pressPosition.y) < 30)
							{
								OpenDetailGoods(int.Parse(pressNo.name.Substring(2)));
							}
							pressNo = null;
						}
					}
				}
			}
			if (mode == Mode.story)
			{
				if (count == 0)
				{
					goods.SetActive(false);
					story.SetActive(true);
					detailGoods.SetActive(false);
					detailBook.SetActive(false);
					goodsComplete.SetActive(false);
					goodsSelected.SetActive(false);
					goodsBlack.SetActive(true);
					storySelected.SetActive(true);
					storyBlack.SetActive(false);
					if (initStoryStopFlag == false)
					{
						story.GetComponent<ScrollRect>().inertia = false;
					}
				}
				else if (count == 10)
				{
					if (initStoryStopFlag == false)
					{
						story.GetComponent<ScrollRect>().inertia = true;
						initStoryStopFlag = true;
					}
				}
				if (count <= 10 && initStoryStopFlag == false)
				{
					story.transform.FindChild("Content").GetComponent<RectTransform>().localPosition = Vector3.zero;
				}
				// A pending chapter press is handled before any book press; a book press waits
				// until no chapter press is pending.
				if (pressChapter != null)
				{
					if (mm.IsSmartphone() == true)
					{
						if (Input.touchCount > 0)
						{
							Touch touch = Input.touches[0];
							if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
							{
								if (Mathf.Abs(touch.position.y - pressPosition.y) < 30)
								{
									OpenStory(storyChapter, storyEpi);
								}
								pressChapter = null;
							}
						}
					}
					else
					{
						if (Input.GetMouseButtonUp(0))
						{
							if (Mathf.Abs(Input.mousePosition.y - pressPosition.y) < 30)
							{
								OpenStory(storyChapter, storyEpi);
							}
							pressChapter = null;
						}
					}
				}
				else if (pressBook != null)
				{
					if (mm.IsSmartphone() == true)
					{
						if (Input.touchCount > 0)
						{
							Touch touch = Input.touches[0];
							if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
							{
								if (Mathf.Abs(touch.position.y - pressPosition.y) < 30)
								{
									OpenDetailBook();
								}
								pressBook = null;
							}
						}
					}
					else
					{
						if (Input.GetMouseButtonUp(0))
						{
							if (Mathf.Abs(Input.mousePosition.y - pressPosition.y) < 30)
							{
								OpenDetailBook();
							}
							pressBook = null;
						}
					}
				}
			}
			if (mode == Mode.detailGoods)
			{
				// Entry step: fills the current page, puts it at the saved position and hides the
				// other page.
				if (count == 0)
				{
					SetDetailGoods(pageIndex, detailIndex);
					detailGoods.transform.FindChild("Page" + pageIndex).transform.localPosition = new Vector3(pageX, pageY);
					detailGoods.transform.FindChild("Page" + ((pageIndex + 1) % 2)).gameObject.SetActive(false);
				}
			}
			if (mode == Mode.detailGoodsMove)
			{
				if (count == 0)
				{
					// The current page keeps its item and the other page gets the neighbour,
					// wrapped around. Going back from item 0 with 23 items gives (0 - 1 + 23) % 23
					// = 22.
					int advanceNum = advance == true ? 1 : -1;
					for (int i = 0; i < 2; i++)
					{
						int index = (pageIndex + i) % 2;
						int listIndex = (detailIndex + advanceNum * i + SettingData.collectionGoodsList.Length) % SettingData.collectionGoodsList.Length;
						SetDetailGoods(index, listIndex);
					}
					for (int i = 0; i < 2; i++)
					{
						int index = (pageIndex + i) % 2;
						GameObject obj = detailGoods.transform.FindChild("Page" + index).gameObject;
						// When advancing, the current page slides from pageX to pageX - 1080 while
						// the other page comes in from pageX + 1080 to pageX; going back mirrors
						// both.
						float start = 1080 * i * advanceNum + pageX;
						float finish = (-1080 + 1080 * i) * advanceNum + pageX;
						obj.transform.localPosition = new Vector3(start, pageY);
						iTween.MoveTo(obj, iTween.Hash("x", finish, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "OnMoveDetailGoodsComplete", "oncompletetarget", this.gameObject));
					}
					// Once the tweens start, pageIndex and detailIndex switch to the incoming
					// page, so the next move starts from it.
					pageIndex = (pageIndex + 1) % 2;
					detailIndex = (detailIndex + advanceNum + SettingData.collectionGoodsList.Length) % SettingData.collectionGoodsList.Length;
				}
			}
			if (mode == Mode.detailBook)
			{
				if (count == 0)
				{
					SetDetailBook();
				}
			}
		} while (cont);
		count += 1;
	}

	public Mode GetMode()
	{
		return mode;
	}

	/// <summary>
	/// Shows and hides nothing itself; the new mode's entry step runs in Update on the next frame.
	/// </summary>
	public void SetMode(Mode mode)
	{
		this.mode = mode;
		count = 0;
	}

	/// <summary>
	/// Always opens on Page0 at x 0, keeping Page0's own y.
	/// </summary>
	public void OpenDetailGoods(int detailIndex)
	{
		SetMode(Mode.detailGoods);
		detailGoods.SetActive(true);
		this.detailIndex = detailIndex;
		pageIndex = 0;
		pageX = 0;
		pageY = detailGoods.transform.FindChild("Page0").localPosition.y;
	}

	public void CloseDetailGoods()
	{
		detailGoods.SetActive(false);
		SetMode(Mode.goods);
	}

	public void MoveDetailGoods(bool advance)
	{
		this.advance = advance;
		SetMode(Mode.detailGoodsMove);
	}

	public void OnMoveDetailGoodsComplete()
	{
		// Both pages' tweens end here; only the first ends the move, so each move counts once.
		if (mode != Mode.detailGoodsMove)
		{
			return;
		}
		SetMode(Mode.detailGoods);
		// The seventh completed move shows an interstitial and restarts the count.
		cnt += 1;
		if (cnt == 7)
		{
			cnt = 0;
			mm.ShowAdvertisingInterstitial(MainManager.INTERSTITIAL_PLACE_COLLECTION_DETAIL_MOVE);
		}
	}

	/// <summary>
	/// SetDetailBook runs on the next frame, using the storyChapter stored by PressBook.
	/// </summary>
	public void OpenDetailBook()
	{
		SetMode(Mode.detailBook);
	}

	public void CloseDetailBook()
	{
		detailBook.SetActive(false);
		SetMode(Mode.story);
	}

	/// <summary>
	/// Keeps only the first press until release handling in Update clears it; any other press in
	/// between is ignored.
	/// </summary>
	public void PressGoodsNo(GameObject pressNo, Vector2 pressPosition)
	{
		if (this.pressNo == null)
		{
			this.pressNo = pressNo;
			this.pressPosition = pressPosition;
		}
	}

	/// <summary>
	/// storyChapter and storyEpi are kept for OpenStory in case the release counts as a tap.
	/// </summary>
	public void PressStoryChapter(GameObject pressChapter, Vector2 pressPosition, int chapter, bool epi)
	{
		if (this.pressChapter == null)
		{
			this.pressChapter = pressChapter;
			this.pressPosition = pressPosition;
			storyChapter = chapter;
			storyEpi = epi;
		}
	}

	/// <summary>
	/// Sets storyChapter, which is shared with chapter presses, for SetDetailBook to read.
	/// </summary>
	public void PressBook(GameObject pressBook, Vector2 pressPosition, int chapter)
	{
		if (this.pressBook == null)
		{
			this.pressBook = pressBook;
			this.pressPosition = pressPosition;
			storyChapter = chapter;
		}
	}

	/// <summary>
	/// Hands the chapter to MainManager, resets the pressed image's scale and stops its TweenScale,
	/// then hides this whole screen and the banner.
	/// </summary>
	public void OpenStory(int chapter, bool epi)
	{
		mm.StartCollectionStory(chapter, epi);
		Transform trans = transform.FindChild("UI/Story/Content/Chapter_" + chapter + "/Chapter_" + (epi == true ? "epi" : "pro") + "_story");
		trans.localScale = Vector3.one;
		trans.GetComponent<TweenScale>().enabled = false;
		gameObject.SetActive(false);
		mm.SetVisibilityAdvertisingBanner(false);
	}

	/// <summary>
	/// pi picks Page0 or Page1 and di picks the item. In a move, the last call is for the incoming
	/// item, so UIDetail.itemIndex ends on the item left showing.
	/// </summary>
	private void SetDetailGoods(int pi, int di)
	{
		UIDetail.itemIndex = di;
		bool have = PlayerPrefs.GetInt("item" + di) > 0 || PlayerPrefs.GetInt("item_money" + di) > 0;
		GameObject obj = detailGoods.transform.FindChild("Page" + pi).gameObject;
		// An unowned item shows its hint centred and hides the image, rarity and share icons.
		if (have == false)
		{
			obj.transform.FindChild("Item(Image)").gameObject.SetActive(false);
			obj.transform.FindChild("Rare").gameObject.SetActive(false);
			obj.transform.FindChild("Twitter(Image)").gameObject.SetActive(false);
			obj.transform.FindChild("Facebook(Image)").gameObject.SetActive(false);
			obj.transform.FindChild("Line(Image)").gameObject.SetActive(false);
			obj.transform.FindChild("Name(Text)").GetComponent<Text>().text = "???";
			obj.transform.FindChild("Season(Text)").GetComponent<Text>().text = string.Empty;
			obj.transform.FindChild("Description(Text)").localPosition = new Vector3(0, -80);
			obj.transform.FindChild("Description(Text)").GetComponent<Text>().alignment = TextAnchor.UpperCenter;
			obj.transform.FindChild("Description(Text)").GetComponent<Text>().text = SettingData.collectionGoodsList[di]["hint"].ToString();
			obj.transform.FindChild("Possesion(Text)").GetComponent<Text>().text = "所持数 : 0";
		}
		else
		{
			obj.transform.FindChild("Item(Image)").gameObject.SetActive(true);
			obj.transform.FindChild("Rare").gameObject.SetActive(true);
			obj.transform.FindChild("Twitter(Image)").gameObject.SetActive(true);
			obj.transform.FindChild("Facebook(Image)").gameObject.SetActive(true);
			obj.transform.FindChild("Line(Image)").gameObject.SetActive(true);
			obj.transform.FindChild("Name(Text)").GetComponent<Text>().text = SettingData.collectionGoodsList[di]["name"].ToString();
			obj.transform.FindChild("Season(Text)").GetComponent<Text>().text = SettingData.collectionGoodsList[di]["season"].ToString();
			obj.transform.FindChild("Item(Image)").GetComponent<Image>().sprite = rs.itemList[di];
			obj.transform.FindChild("Description(Text)").localPosition = new Vector3(60, -150);
			obj.transform.FindChild("Description(Text)").GetComponent<Text>().alignment = TextAnchor.UpperLeft;
			obj.transform.FindChild("Description(Text)").GetComponent<Text>().text = SettingData.collectionGoodsList[di]["description"].ToString();
			// The count shown reads only the "item" key, so an item owned through "item_money"
			// alone shows 0.
			obj.transform.FindChild("Possesion(Text)").GetComponent<Text>().text = "所持数 : " + PlayerPrefs.GetInt("item" + di);
		}
		// The first score stars out of five show, so a score of 3 shows Score0 to Score2.
		int score = int.Parse(SettingData.collectionGoodsList[di]["score"].ToString());
		for (int i = 0; i < 5; i++)
		{
			obj.transform.FindChild("Rare/Score/Score" + i + "(Image)").gameObject.SetActive(i < score);
		}
		obj.SetActive(true);
	}

	/// <summary>
	/// Starts at the chapter's first owned book; if none is owned, it closes straight back to the
	/// story tab.
	/// </summary>
	public void SetDetailBook()
	{
		detailBook.SetActive(true);
		bookTextIndex = 0;
		bookTextPageIndex = 0;
		while (true)
		{
			if (bookTextIndex == SettingData.collectionBooksList[storyChapter].Length)
			{
				CloseDetailBook();
				return;
			}
			int bookTextNo = storyChapter * 100 + bookTextIndex;
			if (PlayerPrefs.GetInt("book" + bookTextNo) == 0 && PlayerPrefs.GetInt("book_money" + bookTextNo) == 0)
			{
				bookTextIndex += 1;
				continue;
			}
			break;
		}
		Hashtable ht = SettingData.collectionBooksList[storyChapter][bookTextIndex];
		bookTextPageList = (List<string>)ht["text"];
		// A book always opens on its first page.
		detailBook.transform.FindChild("Text(Text)").GetComponent<Text>().text = bookTextPageList[bookTextPageIndex];
	}

	/// <summary>
	/// Moves one page on, or past a book's last page to the first page of the next owned book.
	/// Returns false, leaving the text unchanged, when the chapter has no more.
	/// </summary>
	public bool SetDetailBookNext()
	{
		bookTextPageIndex += 1;
		if (bookTextPageIndex == bookTextPageList.Count)
		{
			while (true)
			{
				bookTextIndex += 1;
				if (bookTextIndex == SettingData.collectionBooksList[storyChapter].Length)
				{
					return false;
				}
				int bookTextNo = storyChapter * 100 + bookTextIndex;
				if (PlayerPrefs.GetInt("book" + bookTextNo) == 0 && PlayerPrefs.GetInt("book_money" + bookTextNo) == 0)
				{
					continue;
				}
				Hashtable ht = SettingData.collectionBooksList[storyChapter][bookTextIndex];
				bookTextPageList = (List<string>)ht["text"];
				bookTextPageIndex = 0;
				break;
			}
		}
		detailBook.transform.FindChild("Text(Text)").GetComponent<Text>().text = bookTextPageList[bookTextPageIndex];
		return true;
	}
}
