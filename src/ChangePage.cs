/*
 * Pages a row of content horizontally. The page index Page_N (0 to Page_Max - 1) sets a target
 * local x of Page_N * -Distance_page, reached with an eased tween in Move. Input comes from mouse
 * drags in Update, from the arrow buttons and from the PageMove event, and each path sets Page_N
 * before calling Move. The static bo_use turns drag and arrow-visibility handling off for every
 * instance at once.
 */
using UnityEngine;

public class ChangePage : MonoBehaviour {
    public static bool bo_use = true;
    public int Page_Max;
    [SerializeField]
    private int Page_N;
    public float Distance_page;
    public float Distance_back;
    public float MoveTime;
    public GameObject ArrowL;
    public GameObject ArrowR;
    public AudioClip Bt_Down;
    public AudioClip M_move;
    private Vector3 CurrentP;
    private Vector3 MouseDP;
    private Vector3 MouseP;
    private bool bo_click;

    void Update() {
        if(bo_use) {                   
            // The left arrow hides on the first page and the right arrow on the last.
            if (Page_N == 0) {
              ArrowL.SetActive(false);
            }
            else {
              ArrowL.SetActive(true);
            }
            if (Page_N == Page_Max - 1) {
              ArrowR.SetActive(false);
            }
            else {
              ArrowR.SetActive(true);
            }
            // On press, any page tween is stopped and the start positions are recorded, so the
            // drag is measured from here.
            if (Input.GetMouseButtonDown(0)) {
              CurrentP = transform.localPosition;
              iTween.Stop(gameObject);
              MouseDP = Camera.main.ScreenToWorldPoint(Input.mousePosition);
              MouseDP.z = 0;
              bo_click = true;
            }
            // On release, Move re-snaps the content to the current page.
            if (Input.GetMouseButtonUp(0)) {
              bo_click = false;
              Move();
            }
            if (bo_click) {
              if (Input.GetMouseButton(0)) {
                MouseP = Camera.main.ScreenToWorldPoint(Input.mousePosition);
              }
              // The content follows the pointer's x offset from the press point.
              CSTransform.SetLocalPositionX(transform, CurrentP.x + MouseP.x - MouseDP.x);              
              // Dragging right past Distance_back goes back one page, or springs back when on page
              // 0. The drag ends there, so one swipe turns at most one page.
              if(MouseP.x - MouseDP.x > Distance_back) {
                bo_click = false;                
                if(Page_N == 0) {
                  EffectMusicController.Instance.Play(M_move);
                  Move();
                }
                else {
                  EffectMusicController.Instance.Play(M_move);
                  Page_N --;
                  Move();
                }
              }
              // Dragging left mirrors this, moving toward the last page.
              if (MouseP.x - MouseDP.x  < -Distance_back) {
                bo_click = false;
                if(Page_N == Page_Max - 1) {
                  EffectMusicController.Instance.Play(M_move);
                  Move();
                }
                else {
                  EffectMusicController.Instance.Play(M_move);
                  Page_N ++;
                  Move();
                }
              }
            }
        }
    }

    void OnEnable() {
      GameEventManager.PageMove += MovePage;
    }

    void OnDisable() {
      GameEventManager.PageMove -= MovePage;
    }

    void MovePage(int value) {
        // Difference from the current page to the target page. For example, going from page 1 to
        // page 4 gives 3, so MoveWithWay steps forward three times; a difference of zero does
        // nothing.
        int change = value - Page_N;
        if (change > 0) {
            MoveWithWay(change);
        }
        else if (change < 0) {
            MoveWithWay(change);
        }
    }

    void Move() {
      // For example, page 2 with Distance_page 10 targets x = -20.
      iTween.MoveTo(gameObject, iTween.Hash(
        "x", Page_N * -Distance_page,
        "time", MoveTime,
        "islocal", true,
        "easetype", iTween.EaseType.easeOutBack
      ));
    }

    public void MoveEnd() {
      // Steps one page at a time up to the last page, then calls Move once more for that page.
      while (Page_N != Page_Max - 1) {
        Page_N ++;
        Move();
      }
      if (Page_N == Page_Max - 1) {
        Move();
      }
    }
        
    void MoveWithWay(int way) {
      // Moves Page_N one step per iteration in the direction of way's sign and calls Move after
      // each step, so the final call targets the destination page.
      int page_num = Mathf.Abs(way);
      while (page_num != 0) {
        page_num --;
        if (way > 0) {
            Page_N ++;
       }
       else {
            Page_N --;
       }
       Move();
      }
    }

    void ArrowDown() {
      EffectMusicController.Instance.Play(Bt_Down);
    }

    void ArrwoClick(tk2dUIItem arrow) {
      EffectMusicController.Instance.Play(M_move);
      // An arrow at negative local x means the previous page. At either end the page stays the
      // same and Move simply re-snaps.
      if (arrow.transform.localPosition.x < 0f) {
        if (Page_N == 0) {
          Move();
        }
        else {
          Page_N --;
          Move();
        }
      }
      else {
        if (Page_N == Page_Max - 1) {
          Move();
        }
        else {
          Page_N ++;
          Move();
        }
      }
    }
}
