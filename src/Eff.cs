/*
 * Plays a four-picture OK or NG effect at 0.1 s per picture and then hides its object. SetMode
 * restarts the effect, and Update advances the time and picks the picture.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// OK or NG effect at a cart: four pictures one after another, then it hides itself.
/// </summary>
public class Eff : MonoBehaviour {
    // 1コマの表示時間
    private const float FRAME_TIME = 0.1f;

    public enum Mode {
        none = 0,
        ok = 1,
        ng = 2
    }
    private Mode mode = Mode.none;
    private float time = 0f;

    public void SetMode(Mode mode) {
        this.mode = mode;
        this.time = 0f;
        // Mode.none hides the object at once, so its Update stops.
        gameObject.SetActive(mode != Mode.none);
        SetSprite();
    }
    void Update() {
        // 演出していない時は隠す
        if (mode == Mode.none) {
            gameObject.SetActive(false);
            return;
        }
        time += Time.deltaTime;
        SetSprite();
    }
    private void SetSprite() {
        if (mode == Mode.none) {
            return;
        }
        ResourceSprite rs = ResourceSprite.Instance;
        Sprite[] list = mode == Mode.ok ? new Sprite[]{rs.effOK1, rs.effOK2, rs.effOK3, rs.effOK4} : new Sprite[]{rs.effNG1, rs.effNG2, rs.effNG3, rs.effNG4};
        // For example, time 0.25 gives picture 2, the third one. At 0.4 the index is 4, past the
        // last picture, so the effect ends.
        int index = Mathf.FloorToInt(time / FRAME_TIME);
        // 最後のコマが終わったら消える
        if (index >= list.Length) {
            SetMode(Mode.none);
            return;
        }
        GetComponent<Image>().sprite = list[index];
    }
}
