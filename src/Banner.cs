/*
 * Drives a tappable banner through none, fadein, into and fadeout: it slides in from the right,
 * bobs in place, slides back out and hides, while flipping between two sprites. Update only
 * advances while Area is in play mode; SetId chooses the sprite pair and Fadein starts the cycle.
 * A tap during fadein or into triggers the banner's effect on Area or MainManager and sends it
 * back out.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Banner : MonoBehaviour, IPointerDownHandler {

  public const int BANNER_1 = 1;
  public const int BANNER_2 = 2;
  public const int BANNER_3 = 3;
  public const int BANNER_4 = 4;
  public const int BANNER_5 = 5;

  public enum Mode{
    none,
    fadein,
    into,
    fadeout
  }
  public Sprite banner_a01;
  public Sprite banner_a02;
  public Sprite banner_b01;
  public Sprite banner_b02;
  public Sprite banner_c01;
  public Sprite banner_c02;
  public Sprite banner_d01;
  public Sprite banner_d02;
  public Sprite banner_e01;
  public Sprite banner_e02;

  private Sprite[] banner1List;
  private Sprite[] banner2List;
  private Sprite[] banner3List;
  private Sprite[] banner4List;
  private Sprite[] banner5List;
  /// <summary>
  /// Points at one of the five pairs built in Start; spriteNum toggles between its two entries.
  /// </summary>
  private Sprite[] bannerList;

  private int id;
  private Mode mode;
  /// <summary>
  /// Frames since the last SetMode; zero marks the first frame of a mode.
  /// </summary>
  private int count;
  private float time;
  private int spriteNum;
  private float moveTime;

  private bool isIntoUp;

  // Use this for initialization
  void Start () {

    banner1List = new Sprite[]{ banner_a01, banner_a02 };
    banner2List = new Sprite[]{ banner_b01, banner_b02 };
    banner3List = new Sprite[]{ banner_c01, banner_c02 };
    banner4List = new Sprite[]{ banner_d01, banner_d02 };
    banner5List = new Sprite[]{ banner_e01, banner_e02 };

    bannerList = new Sprite[2];

    SetMode(Mode.none);
  }

  // Update is called once per frame
  void Update () {

    if(Area.Instance.GetMode() != Area.Mode.play){
      return;
    }

    // The mode blocks run in sequence within one frame, so a mode set by an earlier block is
    // handled by a later one in the same frame, e.g. fadeout reaching x 700 sets none with count 0
    // and the banner is hidden at once.
    if(mode == Mode.fadein){
      if(count == 0){
        if(id >= BANNER_1 && id <= BANNER_5){
          moveTime = 0f;
          spriteNum = 0;
          transform.GetComponent<UnityEngine.UI.Image>().sprite = bannerList[spriteNum];
          transform.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
          transform.localPosition = new Vector3(700f, 500f);
          gameObject.SetActive(true);
        }else{
          SetMode(Mode.none);
        }
      }else{
        // Movement is scaled to one unit per 1/60 second, so the trip from x 700 to 360 takes
        // about 340/60, near 5.7 seconds, at any frame rate.
        transform.localPosition += new Vector3(-1f, 0f) * Time.deltaTime * 60f;
        if(transform.localPosition.x <= 360f){
          transform.localPosition = new Vector3(360f, 500f);
          SetMode(Mode.into);
        }
      }
    }

    if(mode == Mode.into){
      // Bobs between y 470 and 530 at 0.6 units per 1/60 second, about 1.7 seconds per leg.
      if(isIntoUp){
        transform.localPosition += new Vector3(0f, 0.6f) * Time.deltaTime * 60f;
        if(transform.localPosition.y >= 530f){
          isIntoUp = false;
        }
      }else{
        transform.localPosition += new Vector3(0f, -0.6f) * Time.deltaTime * 60f;
        if(transform.localPosition.y <= 470f){
          isIntoUp = true;
        }
      }
    }

    if(mode == Mode.fadeout){
      transform.localPosition += new Vector3(1f, 0f) * Time.deltaTime * 60f;
      if(transform.localPosition.x >= 700f){
        SetMode(Mode.none);
      }
    }

    if(mode == Mode.none){
      if(count == 0){
        // Parks the banner off screen and deactivates it, which also stops Update until Fadein
        // reactivates it.
        transform.localPosition = new Vector3(1000f, 0f);
        gameObject.SetActive(false);
        isIntoUp = false;
      }
      return;
    }

    moveTime += Time.deltaTime;
    bool isChange = false;

    // Banners 1 to 3 swap sprites every second, banners 4 and 5 every 2.5 seconds.
    if(id == BANNER_1 || id == BANNER_2 || id == BANNER_3){
      if(moveTime >= 1f){
        isChange = true;
      }
    }else if(id == BANNER_4 || id == BANNER_5){
      if(moveTime >= 2.5f){
        isChange = true;
      }
    }

    if(isChange){
      moveTime = 0f;
      spriteNum = (spriteNum+1)%2;
      transform.GetComponent<UnityEngine.UI.Image>().sprite = bannerList[spriteNum];
      transform.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
    }

    time += Time.deltaTime;

    count++;
  }

  public Mode GetMode(){
    return mode;
  }
  public void SetMode(Mode mode){
    this.mode = mode;
    count = 0;
    time = 0f;
  }

  public int GetId(){
    return id;
  }
  /// <summary>
  /// An id outside 1 to 5 leaves bannerList as it was; Update then sends such a banner back to none
  /// on the first fadein frame.
  /// </summary>
  public void SetId(int id){
    this.id = id;
    if(id == BANNER_1){
      bannerList = banner1List;
    }else if(id == BANNER_2){
      bannerList = banner2List;
    }else if(id == BANNER_3){
      bannerList = banner3List;
    }else if(id == BANNER_4){
      bannerList = banner4List;
    }else if(id == BANNER_5){
      bannerList = banner5List;
    }
  }

  /// <summary>
  /// Activating first matters, since an inactive object gets no Update to run the fadein.
  /// </summary>
  public void Fadein(){
    gameObject.SetActive(true);
    SetMode(Mode.fadein);
  }

  public void Fadeout(){
    SetMode(Mode.fadeout);
  }

  public void None(){
    SetMode(Mode.none);
  }

  // タップされたバナーの効果
  public void OnPointerDown(PointerEventData eventData){
    // 開いているバナーだけ（一度タップしたバナーは消えるまで何もしない）
    if(mode != Mode.fadein && mode != Mode.into){
      return;
    }
    // Banners 1 to 3 start a fever; 4 and 5 ask MainManager for a movie instead. Each branch calls
    // Fadeout, which also blocks further taps, and resets the matching open counter on Area.
    MainManager mm = MainManager.Instance;
    Area area = Area.Instance;
    if(id == BANNER_1){
      area.FeverStart();
      Fadeout();
      area.ResetSaleOpenNum();
    }else if(id == BANNER_2){
      area.FeverStart();
      Fadeout();
      area.ResetSaleLeaderOpenNum();
    }else if(id == BANNER_3){
      // レビューを開いたら、設定画面と同じく以後は出さない
      Application.OpenURL(MainManager.STORE_TUNAKORO_URL);
      PlayerPrefs.SetInt("isReview", 1);
      area.isReview = true;
      mm.returnLeader = MainManager.RETURN_LEADER_REVIEW;
      area.FeverStart();
      Fadeout();
      area.ResetReviewOpenNum();
    }else if(id == BANNER_4){
      mm.returnLeader = MainManager.RETURN_LEADER_MOVIE;
      mm.ShowMovie(MainManager.MOVIE_TYPE_FEVER);
      Fadeout();
      area.ResetAdverOpenNum();
    }else if(id == BANNER_5){
      mm.ShowMovie(MainManager.MOVIE_TYPE_WARP);
      Fadeout();
      area.ResetWarpOpenNum();
    }
  }

}
