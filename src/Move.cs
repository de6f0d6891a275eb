/*
 * Moves an object back and forth between its world position at enable and TargetPositon. After
 * delay it runs MoveTo, whose completion calls BackCD; BackCD leads to MoveBack, whose completion
 * calls CD, which leads back to MoveTo, so the cycle repeats. A positive staytime or staytime_back
 * is stored in cd or cd_back, and Update turns it into a delayed Invoke and then clears it, so
 * each pause is scheduled only once.
 */
using UnityEngine;

public class Move : MonoBehaviour {

  public Vector3 TargetPositon;
  public float speed;
  public float speed_back;
  public float delay;
  public float staytime;
  public float staytime_back;
  private float cd;
  private float cd_back;
  public Style style;
  private Vector3 StartPosition;

  public enum Style {
    linear,
    outin,
    cubic,
    quad
  }

  void OnEnable() {
      // The start point is re-taken on every enable, so it is wherever the object is at that
      // moment.
      StartPosition = transform.position;
      Invoke("MoveTo", delay);
  }

  void MoveTo() {
    if (style == Style.linear) {
      // speed sets the travel rate, so trip time depends on distance; style chooses the easing.
      iTween.MoveTo(gameObject, iTween.Hash(
        "position", TargetPositon,
        "speed", speed,
        "easetype", iTween.EaseType.linear,
        "oncompletetarget", this.gameObject,
        "oncomplete", "BackCD"
      ));
    }
    if (style == Style.cubic) {
      iTween.MoveTo(gameObject, iTween.Hash(
        "position", TargetPositon,
        "speed", speed,
        "easetype", iTween.EaseType.easeOutCubic,
        "oncompletetarget", this.gameObject,
        "oncomplete", "BackCD"
      ));
    }
    if (style == Style.quad) {
      iTween.MoveTo(gameObject, iTween.Hash(
        "position", TargetPositon,
        "speed", speed,
        "easetype", iTween.EaseType.easeOutQuad,
        "oncompletetarget", this.gameObject,
        "oncomplete", "BackCD"
      ));
    }
  }

  void CD() {
    if (staytime > 0) {
      cd = staytime;
    }
    else {
      MoveTo();
    }
  }

  void BackCD() {
    if (staytime_back > 0) {
      cd_back = staytime_back;
    }
    else {
      MoveBack();
    }
  }

  void MoveBack() {
      if (style == Style.linear) {
        iTween.MoveTo(gameObject, iTween.Hash(
          "position", StartPosition,
          "speed", speed_back,
          "easetype", iTween.EaseType.linear,
          "oncompletetarget", this.gameObject,
          "oncomplete", "CD"
        ));
      }
      if (style == Style.cubic) {
        iTween.MoveTo(gameObject, iTween.Hash(
          "position", StartPosition,
          "speed", speed_back,
          "easetype", iTween.EaseType.easeOutCubic,
          "oncompletetarget", this.gameObject,
          "oncomplete", "CD"
        ));
      }
      if (style == Style.quad) {
        iTween.MoveTo(gameObject, iTween.Hash(
          "position", StartPosition,
          "speed", speed_back,
          "easetype", iTween.EaseType.easeOutQuad,
          "oncompletetarget", this.gameObject,
          "oncomplete", "CD"
        ));
      }
  }
  void Update() {
      // For example, a staytime_back of 2 makes MoveBack run 2 s after the outward trip ends.
      if (cd_back > 0) {
          Invoke("MoveBack", cd_back);
          cd_back = 0;
      }
      if (cd > 0) {
          Invoke("MoveTo", cd);
          cd = 0;
      }
  }
}
