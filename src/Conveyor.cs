/*
 * Moves items down the belt each frame and drops them into the cage below. Speed starts at the
 * motor level's minimum. A downward flick adds to it. On reaching the maximum it is held for a
 * time set by the oil level; otherwise it changes by the motor level's rate and is clamped between
 * minimum and maximum. During Area's fever it is taken from Area instead. Items enter through
 * MoveBaggage. At the belt's end each one takes the first empty cage slot and falls there in two
 * legs. Start rebuilds the cage from the saved slot string, and SetKing picks the king's picture
 * from the speed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The belt: its metre and speed, the items riding it, the cage (cloud) below it and the king.
/// Items live in the UI_Move canvas, whose local units are screen pixels from the centre.
/// </summary>
public class Conveyor : MonoBehaviour {
    // アレがベルトに乗っている距離(メーター)
    private const float BELT_LENGTH = 0.08f;
    // ベルトの始まりと終わり(UI_Moveのピクセル)
    private const float BELT_START_Y = 300f;
    private const float BELT_END_Y = -300f;
    // くもの上端、落ちる速さ(ピクセル/秒)、くもの中の大きさ
    private const float DROP_TOP_Y = -380f;
    private const float DROP_SPEED = 2000f;
    private const float DROP_SCALE = 0.5f;
    // くもの枠: 横5個、40ピクセルずつ下から積む
    private const int DROP_COLUMN = 5;
    // 王様のコマの時間
    private const float KING_FRAME_TIME = 0.2f;

    public enum Mode {
        none = 0,
        stop = 1,
        move = 2
    }
    private Mode mode = Mode.none;
    [HideInInspector]
    public int motorLevel;
    [HideInInspector]
    public int oilLevel;
    [HideInInspector]
    public int cageLevel;
    [HideInInspector]
    public int piyotaFeverNum = 0;
    /// <summary>
    /// Distance covered so far: loaded from saved data, grown by each frame's move and read through
    /// GetMeter.
    /// </summary>
    private float meter = 0f;
    private float speed = 0f;
    // 最高速度を保つ残り時間
    private float continuationTime = 0f;
    /// <summary>
    /// Items still riding the belt, in the order they were added.
    /// </summary>
    private List<Baggage> baggageMoveList = new List<Baggage>();
    /// <summary>
    /// Cage slots by index, null when a slot is empty; GetDropList pads it to the cage's slot
    /// count.
    /// </summary>
    private List<Baggage> dropList = new List<Baggage>();
    private GameObject baggagePrefab;
    private Transform uiMove;
    private Image vesselImage;
    /// <summary>
    /// Counter used only to give each new item a distinct name, such as "Baggage1" and then
    /// "Baggage2".
    /// </summary>
    private int baggageNum = 0;
    // フリック判定用
    private bool flickFlag = false;
    private Vector3 flickStartPos;
    private bool kingFever = false;
    /// <summary>
    /// Time spent in move mode; it picks the walk or fly picture of the king.
    /// </summary>
    private float kingTime = 0f;

    void Start() {
        // Expects a sibling of this object's parent named UI_Move, holding a child named
        // Vessel(Image).
        uiMove = this.transform.parent.parent.FindChild("UI_Move");
        vesselImage = uiMove.FindChild("Vessel(Image)").GetComponent<Image>();
        baggagePrefab = (GameObject)Resources.Load("Prefab/Game/Baggage");
        // AreaのAD()の後の保存データを読み込む
        meter = PlayerPrefs.GetFloat("meter");
        motorLevel = PlayerPrefs.GetInt("motorLevel");
        oilLevel = PlayerPrefs.GetInt("oilLevel");
        cageLevel = PlayerPrefs.GetInt("cageLevel");
        speed = SettingData.speedMinLevelList[motorLevel];
        // 5文字で1枠: id2桁、スペシャルid2桁、色1桁。空は"ee000"
        string dropListText = PlayerPrefs.GetString("dropList");
        // The slot count comes from GetDropList, which pads the list first. A saved string shorter
        // than that leaves the remaining slots empty, and saved entries beyond the slot count are
        // ignored.
        for (int i = 0; i < GetDropList().Count; i++) {
            if (dropListText.Length < (i + 1) * 5 || dropListText.Substring(i * 5, 5) == "ee000") {
                continue;
            }
            string str = dropListText.Substring(i * 5, 5);
            // Characters 0-1 are passed as id, character 4 as color and characters 2-3 as
            // specialId, in NewBaggage's parameter order.
            Baggage baggage = NewBaggage(int.Parse(str.Substring(0, 2)), int.Parse(str.Substring(4, 1)), int.Parse(str.Substring(2, 2)));
            // Restored items are put straight into their slot as landed, skipping the fall.
            baggage.toDropAnim = Baggage.STATE_DROP;
            baggage.transform.localPosition = GetDropPos(i);
            baggage.transform.localScale = Vector3.one * DROP_SCALE;
            dropList[i] = baggage;
        }
    }
    void Update() {
        Area area = this.transform.parent.GetComponent<Area>();
        bool isFlick = IsFlick();
        if (mode == Mode.move) {
            float speedMin = SettingData.speedMinLevelList[motorLevel];
            float speedMax = GetSpeedMax();
            if (area.feverTime > 0f) {
                // フィーバー中はフィーバーの速度
                speed = area.feverSpeed;
                continuationTime = 0f;
            } else {
                // 下にフリックで加速、最高速度で一定時間保ってから減速
                if (isFlick) {
                    // The flick boost is read from the current chapter's "flicker" entry and
                    // parsed on every flick.
                    speed += float.Parse(SettingData.chapterDataList[MainManager.Instance.chapter]["flicker"].ToString());
                    SoundManager.Instance.PlaySE(SoundManager.se.SE_CONVEYOR_ACCESS);
                    if (speed >= speedMax) {
                        speed = speedMax;
                        continuationTime = SettingData.continuationMaxTimeLevelList[oilLevel];
                    }
                }
                // While hold time remains the motor rate is not applied. The inertia sound plays
                // once, on the frame the timer runs out.
                if (continuationTime > 0f) {
                    continuationTime -= Time.deltaTime;
                    if (continuationTime <= 0f) {
                        SoundManager.Instance.PlaySE(SoundManager.se.SE_CONVEYOR_INERTIA);
                    }
                } else {
                    // The rate is given per frame at 60 fps and scaled by deltaTime, so the change
                    // per second does not depend on the frame rate.
                    speed += SettingData.accelBrakeLevelList[motorLevel] * Time.deltaTime * 60f;
                }
                speed = Mathf.Clamp(speed, speedMin, speedMax);
            }
            float move = speed * Area.CHOSEI * 60f * Time.deltaTime;
            meter += move;
            kingTime += Time.deltaTime;
            // ベルトの上のアレを進める、端まで来たら空いている枠に落とす
            for (int i = 0; i < baggageMoveList.Count; i++) {
                Baggage baggage = baggageMoveList[i];
                // Distance is capped at the belt length, and y runs linearly from 300 to -300. For
                // example, distance 0.02 gives 300 - 600 * 0.25 = 150.
                float distance = Mathf.Min(baggage.GetDistance() + move, BELT_LENGTH);
                baggage.SetDistance(distance);
                baggage.transform.localPosition = new Vector3(0f, Mathf.Lerp(BELT_START_Y, BELT_END_Y, distance / BELT_LENGTH));
                if (distance < BELT_LENGTH) {
                    continue;
                }
                // くもが一杯なら端で待つ
                int index = GetDropList().FindIndex(obj => obj == null);
                if (index != -1) {
                    // Stepping i back after RemoveAt keeps the next item from being skipped.
                    baggageMoveList.RemoveAt(i--);
                    dropList[index] = baggage;
                    baggage.toDropAnim = Baggage.STATE_TO_DROP_1;
                    baggage.transform.localScale = Vector3.one * DROP_SCALE;
                    // フィーバーのアレもベルトを離れたら数から外す(普通の車に戻れるように)
                    if (baggage.fever) {
                        baggage.fever = false;
                        area.feverBaggageCount--;
                    }
                }
            }
        }
        // くもに落ちる演出
        for (int i = 0; i < GetDropList().Count; i++) {
            Baggage baggage = dropList[i];
            if (baggage == null) {
                continue;
            }
            Vector3 pos = GetDropPos(i);
            // The first leg goes to the slot's column at the cage top, and the second goes down
            // into the slot.
            if (baggage.toDropAnim == Baggage.STATE_TO_DROP_1) {
                if (MoveTo(baggage, new Vector3(pos.x, DROP_TOP_Y))) {
                    baggage.toDropAnim = Baggage.STATE_TO_DROP_2;
                }
            } else if (baggage.toDropAnim == Baggage.STATE_TO_DROP_2) {
                if (MoveTo(baggage, pos)) {
                    baggage.toDropAnim = Baggage.STATE_DROP;
                    // 仕分けなかったアレが入るとコンボが切れる
                    if (baggage.GetSpecial() == null) {
                        area.combo = 0;
                    }
                    // Set on every landing, whether or not the combo was reset.
                    area.sFlag = true;
                }
            }
        }
        vesselImage.sprite = ResourceSprite.Instance.vesselList[cageLevel];
        SetKing();
    }
    /// <summary>
    /// A downward flick that starts on the belt counts once per touch, from its TouchPhase.Began.
    /// </summary>
    private bool IsFlick() {
        if (Input.touchCount == 0) {
            return false;
        }
        Vector3 pos = MainManager.Instance.mainCamera.ScreenToWorldPoint(Input.touches[0].position);
        if (Input.touches[0].phase == TouchPhase.Began) {
            flickStartPos = pos;
            // A touch arms the flick only if it starts inside the world rectangle x -5..5, y
            // -8..8.
            flickFlag = pos.x > -5f && pos.x < 5f && pos.y > -8f && pos.y < 8f;
            return false;
        }
        Vector3 move = pos - flickStartPos;
        // For example, a start at (0,2) and a current point at (0.5,0.5) give a move of
        // (0.5,-1.5): down by more than 1 and more vertical than horizontal, so it counts.
        if (flickFlag && move.y < -1f && -move.y > Mathf.Abs(move.x)) {
            flickFlag = false;
            return true;
        }
        return false;
    }
    private bool MoveTo(Baggage baggage, Vector3 target) {
        Vector3 d = target - baggage.transform.localPosition;
        // The step is DROP_SPEED * deltaTime, and the item snaps to the target once it is within
        // one step, so it never overshoots. At 60 fps the step is about 33.3 px, so 400 px take 12
        // frames.
        float step = DROP_SPEED * Time.deltaTime;
        if (d.magnitude <= step) {
            baggage.transform.localPosition = target;
            return true;
        }
        baggage.transform.localPosition += d.normalized * step;
        return false;
    }
    // くもの枠の位置
    private Vector3 GetDropPos(int index) {
        // Five slots per row, 100 px apart, with rows stacking 40 px upward. Index 0 is
        // (-200,-780), index 4 is (200,-780) and index 5 is (-200,-740).
        return new Vector3(-200f + 100f * (index % DROP_COLUMN), -780f + 40f * (index / DROP_COLUMN));
    }
    private Baggage NewBaggage(int id, int color, int specialId) {
        GameObject obj = Instantiate(baggagePrefab);
        baggageNum++;
        obj.name = "Baggage" + baggageNum;
        // worldPositionStays is false, so local positions are in UI_Move's pixel units.
        obj.transform.SetParent(uiMove, false);
        Baggage baggage = obj.GetComponent<Baggage>();
        baggage.Set(id, color);
        // specialId is applied only to treasures and books; any other id ignores it.
        if (id == Baggage.ID_TREASURE || id == Baggage.ID_BOOK) {
            baggage.SetSpecial(specialId);
        }
        return baggage;
    }
    private void SetKing() {
        Area area = this.transform.parent.GetComponent<Area>();
        ResourceSprite rs = ResourceSprite.Instance;
        if (kingFever) {
            area.piyotaImage.sprite = rs.piyotaFeverList[piyotaFeverNum];
        } else {
            // Comparing speed to the maximum exactly works because the clamp sets speed to that
            // exact value. For example, kingTime 0.9 gives frame 4, which is frame 0 of a
            // 4-picture list.
            Sprite[] list = speed == GetSpeedMax() ? rs.piyotaFlyList : rs.piyotaWalkList;
            area.piyotaImage.sprite = list[Mathf.FloorToInt(kingTime / KING_FRAME_TIME) % list.Length];
        }
        // 最高速度を保っている間は汗
        area.sweatImage.gameObject.SetActive(!kingFever && continuationTime > 0f && speed == GetSpeedMax());
    }
    public Mode GetMode() {
        return mode;
    }
    public void SetMode(Mode mode) {
        this.mode = mode;
    }
    public float GetMeter() {
        return meter;
    }
    public float GetSpeed() {
        return speed;
    }
    public float GetSpeedMax() {
        return SettingData.speedMaxLevelList[motorLevel];
    }
    /// <summary>
    /// Also clears the hold timer. In move mode without fever, the next frame's clamp lifts speed
    /// back to the minimum.
    /// </summary>
    public void SetSpeedZero() {
        speed = 0f;
        continuationTime = 0f;
    }
    public void SetSpeedToMinSpeed() {
        speed = SettingData.speedMinLevelList[motorLevel];
        continuationTime = 0f;
    }
    public Baggage MoveBaggage(int id, int color) {
        // -1 marks no special id.
        return MoveBaggage(id, color, -1);
    }
    /// <summary>
    /// Makes an item at the belt's start. specialId is read for treasures (30) and books (31).
    /// </summary>
    public Baggage MoveBaggage(int id, int color, int specialId) {
        Baggage baggage = NewBaggage(id, color, specialId);
        baggage.toDropAnim = Baggage.STATE_MOVE;
        baggage.SetDistance(0f);
        baggage.transform.localPosition = new Vector3(0f, BELT_START_Y);
        baggageMoveList.Add(baggage);
        return baggage;
    }
    public List<Baggage> GetBaggageMoveList() {
        return baggageMoveList;
    }
    /// <summary>
    /// One entry per cage slot, null when empty. It grows with the cage level.
    /// </summary>
    public List<Baggage> GetDropList() {
        // The list only grows; after a cage level goes down, the extra slots stay.
        while (dropList.Count < SettingData.dropCountMaxList[cageLevel]) {
            dropList.Add(null);
        }
        return dropList;
    }
    public int GetDropCount() {
        return GetDropList().FindAll(obj => obj != null).Count;
    }
    public int GetDropCountMax() {
        return SettingData.dropCountMaxList[cageLevel];
    }
    // 飛ばすアレを外す(飛んでいる間は残す)
    public void RemoveBaggageToAnim(Baggage baggage) {
        RemoveBaggage(baggage);
    }
    /// <summary>
    /// Only the item's own slot is emptied; the other items keep their slots.
    /// </summary>
    public void RemoveBaggage(Baggage baggage) {
        baggageMoveList.Remove(baggage);
        int index = dropList.FindIndex(obj => obj == baggage);
        if (index != -1) {
            dropList[index] = null;
        }
    }
    public void DestroyBaggage(Baggage baggage) {
        RemoveBaggage(baggage);
        Destroy(baggage.gameObject);
    }
    /// <summary>
    /// Resets the fever picture index and updates the king's picture at once instead of waiting for
    /// the next Update.
    /// </summary>
    public void SetKingFeverInit(bool isFever) {
        kingFever = isFever;
        piyotaFeverNum = 0;
        SetKing();
    }
}
