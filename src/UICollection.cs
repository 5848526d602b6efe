/*
 * Routes pointer events on collection-screen objects to the Collection component, choosing the
 * action by the object's own name. Tab buttons and map-number images act at once on pointer down.
 * Chapter and delete buttons set pushFlag on down, act on up only while it is still set, and clear
 * it when the pointer leaves, so a press dragged off the button does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UICollection : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler  {

	MainManager mm;
	Collection collection;
	/// <summary>
	/// Per-object press state; each button carries its own instance.
	/// </summary>
	bool pushFlag = false;

	void Start () {
		mm = MainManager.Instance;
		// Collection is looked up once; if it is not found, every handler returns at once.
		if (GameObject.Find ("Collection")) {
			collection = GameObject.Find ("Collection").GetComponent<Collection> ();
		}
	}

	public void OnPointerDown(PointerEventData eventData){
		if (!collection) {
			return;
		}
		// Checked before the exact names, so any object whose name contains "No" is handled as a
		// map-number image.
		if (gameObject.name.IndexOf("No") != -1) {
			//選ばれたマップ番号選択時（イメージボタン）
			collection.PressGoodsNo(gameObject, eventData.pressPosition);
		} else if (gameObject.name == "Chapter_pro_story") {
			//アイテム一覧物語章選択時（ボタン）
			if(collection.GetMode() == Collection.Mode.story){
				// Chapter buttons respond only in story mode; a press in any other mode leaves
				// pushFlag unset, so the release does nothing.
				pushFlag = true;
			}
		} else if (gameObject.name == "Chapter_epi_story") {
			//アイテム一覧物語章選択時（ボタン）
			if(collection.GetMode() == Collection.Mode.story){
				pushFlag = true;
			}
		} else if (gameObject.name == "Chapter_book_story") {
			//アイテム一覧物語章選択時（ボタン）
			if(collection.GetMode() == Collection.Mode.story){
				pushFlag = true;
			}
		} else if (gameObject.name == "Goods(Button)") {
			//アイテム一覧物語タブ選択時（イメージボタン）
			if(collection.GetMode() != Collection.Mode.goods){
				// The mode changes and the sound plays only when a different tab is pressed;
				// pressing the active tab does nothing.
				collection.SetMode(Collection.Mode.goods);
				SoundManager.Instance.PlaySE(SoundManager.se.SE_DECISION);
			}
		} else if (gameObject.name == "Story(Button)") {
			//アイテム一覧物語選択時（イメージボタン）
			if(collection.GetMode() != Collection.Mode.story){
				collection.SetMode(Collection.Mode.story);
				SoundManager.Instance.PlaySE(SoundManager.se.SE_DECISION);
			}
		} else if (gameObject.name == "Delete") {
			//記録削除ボタン
			pushFlag = true;
		}
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		if (!collection) {
			return;
		}
		if (gameObject.name == "Chapter_pro_story") {
			//アイテム一覧物語章選択時（ボタン）
			if(collection.GetMode() == Collection.Mode.story && pushFlag){
				// The chapter number is whatever follows the first eight characters of the
				// parent's name; a parent name whose remainder is not a number makes int.Parse
				// throw.
				int chapter = int.Parse(gameObject.transform.parent.name.Substring(8));
				collection.PressStoryChapter(gameObject, eventData.pressPosition, chapter, false);
			}
		} else if (gameObject.name == "Chapter_epi_story") {
			//アイテム一覧物語章選択時（ボタン）
			if(collection.GetMode() == Collection.Mode.story && pushFlag){
				int chapter = int.Parse(gameObject.transform.parent.name.Substring(8));
				// Same as the button above except the last argument is true.
				collection.PressStoryChapter(gameObject, eventData.pressPosition, chapter, true);
			}
		} else if (gameObject.name == "Chapter_book_story") {
			//アイテム一覧物語章選択時（ボタン）
			if(collection.GetMode() == Collection.Mode.story && pushFlag){
				int chapter = int.Parse(gameObject.transform.parent.name.Substring(8));
				collection.PressBook(gameObject, eventData.pressPosition, chapter);
			}
		} else if (gameObject.name == "Delete") {
			//記録削除ボタン
			if(pushFlag){
				mm.ShowAdvertisingInterstitial(MainManager.INTERSTITIAL_PLACE_COLLECTION);
				SoundManager.Instance.PlaySE(SoundManager.se.SE_DECISION);
			}
		}
	}
	public void OnPointerExit(PointerEventData eventData)
	{
		if (!collection) {
			return;
		}
		// Chapter buttons are cleared on exit only in story mode, while Delete is always cleared.
		if (gameObject.name == "Chapter_pro_story") {
			//アイテム一覧物語章選択時（ボタン）
			if(collection.GetMode() == Collection.Mode.story){
				pushFlag = false;
			}
		} else if (gameObject.name == "Chapter_epi_story") {
			//アイテム一覧物語章選択時（ボタン）
			if(collection.GetMode() == Collection.Mode.story){
				pushFlag = false;
			}
		} else if (gameObject.name == "Chapter_book_story") {
			//アイテム一覧物語章選択時（ボタン）
			if(collection.GetMode() == Collection.Mode.story){
				pushFlag = false;
			}
		} else if (gameObject.name == "Delete") {
			//記録削除ボタン
			pushFlag = false;
		}
	}
}
