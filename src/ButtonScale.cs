/*
 * Gives a pressed feel by tweening a target's scale: down to the rest scale times pressed on
 * pointer down, and back to the rest scale on pointer up or exit, each with an ease-in-out over
 * duration.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScale : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler {

  public Transform tweenTarget;

  public Vector3 hover = new Vector3(1f, 1f, 1f);
  public Vector3 pressed = new Vector3(0.95f, 0.95f, 0.95f);
  public float duration = 0.2f;

  private Vector3 mScale;
  private bool mStarted = false;

  /// <summary>
  /// Captures the rest scale once; the handlers call this themselves if an event arrives before
  /// Unity's Start, so mScale is never read unset. Example: rest (2, 2, 1) with pressed 0.95
  /// shrinks to (1.9, 1.9, 0.95).
  /// </summary>
  void Start(){
    if (!mStarted){
      mStarted = true;
      if (tweenTarget == null) tweenTarget = transform;
      mScale = tweenTarget.localScale;
    }
  }

  public void OnPointerDown(PointerEventData eventData){
    if (enabled){
      if (!mStarted) Start();
      TweenScale.Begin(tweenTarget.gameObject, duration, Vector3.Scale(mScale, pressed)).method = UITweener.Method.EaseInOut;
    }
  }

  public void OnPointerUp(PointerEventData eventData){
    if (enabled){
      if (!mStarted) Start();
      TweenScale.Begin(tweenTarget.gameObject, duration, mScale).method = UITweener.Method.EaseInOut;
    }
  }

  public void OnPointerEnter(PointerEventData eventData){
    if (enabled){
    }
  }

  public void OnPointerExit(PointerEventData eventData){
    if (enabled){
      if (!mStarted) Start();

      TweenScale.Begin(tweenTarget.gameObject, duration, mScale).method = UITweener.Method.EaseInOut;
    }
  }
}
