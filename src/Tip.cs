/*
 * A single floating tip that shows one sprite, rises one unit, then fades out and destroys itself
 * after half a second.
 */
using UnityEngine;

public class Tip : MonoBehaviour
{
    public SpriteRenderer image;
    public tk2dTextMesh text;
    public Sprite[] images;

    public void Show(int spriteIndex)
    {
        // Nudges the tip 0.2 world units right of where it was placed.
        CSTransform.SetPositionX(transform, transform.position.x + 0.2f);
        image.sprite = images[spriteIndex];
        this.Move();
    }

    public void ShowSingle()
    {
    }

    private void Move()
    {
        iTween.MoveBy(gameObject,
                      iTween.Hash("y", 1f,
                                  "easetype", iTween.EaseType.easeOutCubic,
                                  "time", 0.6f,
                                  "delay", 0.1f,
                                  "oncomplete", "MyComplete",
                                  "oncompletetarget", gameObject));
  
    }

    private void MyComplete()
    {
        // FadeTo fades the object's renderers, while ValueTo drives FadeTo below for the text
        // mesh. Both last 0.5 seconds, matching the delayed Destroy.
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0,
                                              "easetype", iTween.EaseType.linear,
                                              "time", 0.5f
                                              ));

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 1f,
            "to", 0f,
            "easetype", iTween.EaseType.linear,
            "time", 0.5f,
            "onupdate", "FadeTo",
            "onupdatetarget", gameObject
            ));
        Destroy(gameObject, 0.5f);
    }

    /// <summary>
    /// Receives the falling 1-to-0 value each frame and writes it into the text's alpha only.
    /// </summary>
    void FadeTo(float value)
    {

        text.color = new Color(text.color.r, text.color.g, text.color.b, value);
    }
}
