/*
 * Holds one baggage piece's kind and color, picks its sprite from the shared ResourceSprite lists,
 * and can attach a settings record (a Hashtable) for treasure and book pieces. Set must run before
 * SetSpecial, because SetSpecial reads the id that Set stores; distance is plain state for callers
 * to read and write.
 */
using UnityEngine;
using System.Collections;

public class Baggage : MonoBehaviour {

  public const int ID_MONSTER_0 = 0;
  public const int ID_MONSTER_1 = 1;
  public const int ID_MONSTER_2 = 2;
  public const int ID_TREASURE = 30;
  public const int ID_BOOK = 31;
  public const int ID_MONSTER_FIRE = 50;
  public const int ID_MONSTER_WATER = 51;
  public const int ID_OTHER = 52;

  public const int COLOR_RED = 1;
  public const int COLOR_BLUE = 2;
  public const int COLOR_BLACK = 0;

  public const int STATE_NONE = 0;
  public const int STATE_MOVE = 1;
  public const int STATE_DROP = 2;
  public const int STATE_TO_DROP_1 = 3;
  public const int STATE_TO_DROP_2 = 4;
  public const int STATE_TO_LEAVE_FROM_MOVE = 5;
  public const int STATE_TO_LEAVE_FROM_DROP = 6;
  public const int STATE_TO_LEAVE_FROM_FEVER = 7;

  private int id;
  private int color;
  private float distance;

  private Hashtable special;

  [HideInInspector] public int toDropAnim;
  [HideInInspector] public bool fever;

  public int GetId(){
    return id;
  }
  public int GetColor(){
    return color;
  }
  /// <summary>
  /// Monster ids 0 to 2 index the fire or water list by color, so a monster given COLOR_BLACK, or
  /// any id outside these cases, ends up with a null sprite. The same sprite goes to both the
  /// SpriteRenderer and the UI Image.
  /// </summary>
  public void Set(int id, int color){
    this.id = id;
    this.color = color;
    Sprite sprite = null;
    switch(id){
      case ID_MONSTER_0:
      case ID_MONSTER_1:
      case ID_MONSTER_2:
        if(color == COLOR_RED){
          sprite = ResourceSprite.Instance.monsterFireList[id];
        }else if(color == COLOR_BLUE){
          sprite = ResourceSprite.Instance.monsterWaterList[id];
        }
        break;
      case ID_TREASURE:
        sprite = ResourceSprite.Instance.treasure;
        break;
      case ID_BOOK:
        sprite = ResourceSprite.Instance.book;
        break;
    }
    GetComponent<SpriteRenderer>().sprite = sprite;
    GetComponent<UnityEngine.UI.Image>().sprite = sprite;
    GetComponent<UnityEngine.UI.Image>().SetNativeSize();
  }

  public float GetDistance(){
    return distance;
  }
  public void SetDistance(float distance){
    this.distance = distance;
  }

  public Hashtable GetSpecial(){
    return special;
  }
  /// <summary>
  /// For treasure, searches the goods list for the entry whose "id" equals sId, the loop's local id
  /// shadowing the field; for a book, sId indexes the current chapter's book list. With no match,
  /// or any other kind, the previous record stays.
  /// </summary>
  public void SetSpecial(int sId){
    if(id == ID_TREASURE){
      for(int i = 0; i < SettingData.collectionGoodsList.Length; i++){
        int id = (int)SettingData.collectionGoodsList[i]["id"];
        if(id == sId){
          special = SettingData.collectionGoodsList[i];
          break;
        }
      }
    }else if(id == ID_BOOK){
      special = SettingData.collectionBooksList[MainManager.Instance.chapter][sId];
    }
  }
  public void ResetSpecial(){
    special = null;
  }
}
