/*
 * Shows a car's sign, the child named Sign(Image), as a monster or sign sprite chosen by id and
 * color.
 */
using UnityEngine;

public class Car : MonoBehaviour {

  private int id;
  private int color;

  public int GetId(){
    return id;
  }
  public int GetColor(){
    return color;
  }
  /// <summary>
  /// Monsters take a silhouette when black, the default, else the fire or water sprite; the three
  /// sign ids lift the image 15 units. Position is reset on every call, so a reused car loses an
  /// earlier offset; treasure, book or unknown ids get a null sprite.
  /// </summary>
  public void Set(int id, int color = Baggage.COLOR_BLACK){
    this.id = id;
    this.color = color;
    Sprite sprite = null;
    Vector3 signPos = Vector3.zero;
    switch(id){
      case Baggage.ID_MONSTER_0:
      case Baggage.ID_MONSTER_1:
      case Baggage.ID_MONSTER_2:
        if(color == Baggage.COLOR_BLACK){
          sprite = ResourceSprite.Instance.monsterSilhouetteList[id];
        }else if(color == Baggage.COLOR_RED){
          sprite = ResourceSprite.Instance.monsterFireList[id];
        }else if(color == Baggage.COLOR_BLUE){
          sprite = ResourceSprite.Instance.monsterWaterList[id];
        }
        break;
      case Baggage.ID_MONSTER_FIRE:
        sprite = ResourceSprite.Instance.sign_fire;
        signPos = new Vector3(0f, 15f);
        break;
      case Baggage.ID_MONSTER_WATER:
        sprite = ResourceSprite.Instance.sign_water;
        signPos = new Vector3(0f, 15f);
        break;
      case Baggage.ID_OTHER:
        sprite = ResourceSprite.Instance.sign_other;
        signPos = new Vector3(0f, 15f);
        break;
    }
    transform.FindChild("Sign(Image)").GetComponent<UnityEngine.UI.Image>().sprite = sprite;
    transform.FindChild("Sign(Image)").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
    transform.FindChild("Sign(Image)").localPosition = signPos;
  }
}
