/*
 * Runs the achievement panel. While the panel is enabled, it blocks page swiping and stage
 * choosing, and each frame it keeps a draggable progress bar and the scrolled content list in
 * step. It opens and closes a share popup by scaling it. OpenShare stores the achievement id that
 * Share later reads, so it must run first. Every popup tween shows the NoClick blocker first and
 * hides it again in CanClick when the tween ends. Share grants a gift when IsGiveShareGift allows
 * it, then picks the share text and image name for the stored id and the current language.
 */
using UnityEngine;
using System;

public class AchievementCtrl : MonoBehaviour {
  public GameObject AchName;
  public GameObject ShareRew;
  public GameObject[] ShareObj;
  /// <summary>
  /// Set in Awake to the latest instance, so other code can reach the panel without holding a
  /// reference.
  /// </summary>
  public static AchievementCtrl Instance;
  public GameObject Progress;
  public GameObject Content;
  public GameObject ShareScene;
  public tk2dSprite AchieveName;
  public GameObject NoClick;
  public tk2dUIScrollableArea move;
  /// <summary>
  /// ClickY and ProgressY hold the pointer's world y and the bar's local y, captured in
  /// ProgressDown. While dragging, Update adds the pointer's movement since then to the bar's
  /// starting y.
  /// </summary>
  private float ClickY;
  private float ProgressY;
  /// <summary>
  /// Id passed to OpenShare; Share uses it to choose the text and the image name.
  /// </summary>
  private int AchieveID;
  /// <summary>
  /// True while the bar is being dragged. It switches Update between making the bar follow the
  /// content and making the bar drive the content.
  /// </summary>
  private bool bo_ProClick;
  public AudioClip M_back;
  public AudioClip M_click;
  private string content;
  private string URL;
  void Awake() {
    Instance = this;
  }
  void OnEnable() {
    // Language 0 and the other languages use different positions for the name and reward labels.
    if (LanguageCtrl.LanguageID == 0) {
      AchName.transform.localPosition = new Vector3(0.56f, 1.51f, -0.001f);
      ShareRew.transform.localPosition = new Vector3(1.4f, -1.86f, -0.001f);
    }
    else {
      AchName.transform.localPosition = new Vector3(0.96f, 1.46f, -0.001f);
      ShareRew.transform.localPosition = new Vector3(-0.16f, -1.86f, -0.001f);
    }
    // Raised here and lowered in OnDisable, so each enable/disable pair leaves it unchanged.
    SceneCtrl.SecondScenceNum ++;
    ChallengeChoose.bo_choosestage = false;
    // The panel is offset to x = -15 when opened over the title scene, and sits at 0 otherwise.
    if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Title) {
      CSTransform.SetLocalPositionX(transform, -15f);
    }
    else {
      CSTransform.SetLocalPositionX(transform, 0f);
    }
    // Stops ChangePage from handling swipes behind this panel until OnDisable sets it back.
    ChangePage.bo_use = false;
  }
  void OnDisable() {
    SceneCtrl.SecondScenceNum --;
    ChallengeChoose.bo_choosestage = true;
    // Stops any share popup scale tween that is still in progress.
    iTween.Stop(ShareScene);
    ChangePage.bo_use = true;
  }
  void Update() {
    // When not dragging, the content's y is clamped to 0..5.15 and mapped onto the bar from 1.15
    // down to -1.15. For example, content at 2.575 gives t = 0.5, so the bar sits at 0.
    if (bo_ProClick == false) {
      CSTransform.SetLocalPositionY(Progress.transform, Mathf.Lerp(1.15f, -1.15f, Mathf.Clamp(Content.transform.localPosition.y, 0f, 5.15f) / 5.15f));
    }
    else {
      // When dragging, the bar follows the pointer's vertical movement since the drag began,
      // clamped to ±1.15. The content is then set from the bar by the inverse mapping: a bar at
      // 1.15 gives content 0, and a bar at -1.15 gives 5.15.
      CSTransform.SetLocalPositionY(Progress.transform, Mathf.Clamp(ProgressY + Camera.main.ScreenToWorldPoint(Input.mousePosition).y - ClickY, -1.15f, 1.15f));
      CSTransform.SetLocalPositionY(Content.transform, Mathf.Lerp(5.15f, 0f, (Progress.transform.localPosition.y + 1.15f) / 2.3f));
    }
  }
  void Down() {
    EffectMusicController.Instance.Play(M_back);
  }
  void Click() {
    EffectMusicController.Instance.Play(M_click);
  }
  void Close() {
    SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.Achievement);
  }
  void ProgressDown() {
    // Disables the scroll area so its own drag handling does not move the content while the bar
    // drives it.
    move.enabled = false;
    bo_ProClick = true;
    ClickY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
    ProgressY = Progress.transform.localPosition.y;
  }
  void ProgressUp() {  
    // Hands control back to the scroll area, and Update goes back to deriving the bar from the
    // content.
    bo_ProClick = false;
    move. enabled = true;
  }
  public void OpenShare(int id) {
    // The blocker stays up until CanClick runs at the end of the 0.2 s scale-up.
    NoClick.SetActive(true);
    AchieveID = id;
    // Sprites are laid out ten per language, offset by id minus one. For example, id 9 in language
    // 1 gives sprite 8 + 10 = 18.
    AchieveName.spriteId = id - 1 + LanguageCtrl.LanguageID * 10;
    // ignoretimescale keeps the tween running even when the time scale is zero. iTween sends
    // CanClick to this object when the tween finishes.
    iTween.ScaleTo(ShareScene, iTween.Hash(
      "y", 1,
      "time", 0.2f,
      "easetype", iTween.EaseType.linear,
      "ignoretimescale", true,
      "oncompletetarget", this.gameObject,
      "oncomplete", "CanClick"
    ));
  }
  void CloseShare() {
    // Scales the popup back to zero height, using the same blocker and CanClick hand-off as
    // OpenShare.
    NoClick.SetActive(true);
    iTween.ScaleTo(ShareScene, iTween.Hash(
      "y", 0,
      "time", 0.2f,
      "easetype", iTween.EaseType.linear,
      "ignoretimescale", true,
      "oncompletetarget", this.gameObject,
      "oncomplete", "CanClick"
    ));
  }  
  void Share() {
    // With no network reported, neither the gift nor the text is handled.
    if (Application.internetReachability != NetworkReachability.NotReachable) {
      // Cleared first, so it ends up true only when this call hands out the gift.
      ButtonCtrl.isGiveGift = false;
      if (SingletonBehaviour<SystemModel>.Instance.IsGiveShareGift()) {
        ButtonCtrl.isGiveGift = true;
        // The gift is two Clover; afterwards both share objects are hidden and SignModel.SaveTime
        // is called.
        DateCtrl.Clover += 2;
        GameEventManager.TriggerCheckNum();
        ShareObj[0].SetActive(false);
        ShareObj[1].SetActive(false);
        SingletonBehaviour<SignModel>.Instance.SaveTime();
      }
      // Only ids 9 to 18 have texts; any other id leaves content as it was after the last call.
      if (LanguageCtrl.LanguageID == 0) {
        switch (AchieveID) {
          case 9:
            content = "完成成就：新手上路·序章通过 新手上路啦，嘟、嘟、都给我闪开！";
            break;
          case 10:
            content = "完成成就：潜力无限·序章满星通关 就是这个节奏，满星小菜一碟！";
            break;
          case 11:
            content = "完成成就：深入丛林·第一章普通通关 So Easy ！哪里不过点哪里！";
            break;
          case 12:
            content = "完成成就：荆棘达人·第一章普通满星通关 这种满星的感觉就是爽！";
            break;
          case 13:
            content = "完成成就：丛林之王·第一章噩梦通关 我是要成为丛林之王的男人~~";
            break;
          case 14:
            content = "完成成就：荆棘的传说·第一章噩梦满星通关 鲜花、掌声在哪里？我就是传说!";
            break;
          case 15:
            content = "完成成就：小心蜘蛛·第二章普通通关 你看到我的蜘蛛了吗？";
            break;
          case 16:
            content = "完成成就：蜘蛛侠·第二章普通满星通关 是时候伸张正义了！";
            break;
          case 17:
            content = "完成成就：虐蛛之王·第二章噩梦通关 呔，妖精哪里走!灭了你们这些蜘蛛精";
            break;
          case 18:
            content = "完成成就：盘丝大仙·第二章噩梦满星通关 盘丝大仙？五百年前？";
            break;
        }
      }
      else {
        switch (AchieveID) {
          case 9:
            content = "Reach achievement: Newbie Guide-Clear all stages in 'Mushroom Cave'. I am a Newbie!";
            break;
          case 10:
            content = "Reach achievement: Potential-Get all stars in 'Mushroom Cave'. Full stars? It's a piece of cake!";
            break;
          case 11:
            content = "Reach achievement: Go on adventure-Clear all stages in 'Throne Garden'(Common mode). Come on, it's so easy!";
            break;
          case 12:
            content = "Reach achievement: Conquer thrones-Get all stars in 'Throne Garden'(Common mode). Thrones? Just some plants!";
            break;
          case 13:
            content = "Reach achievement: King of Forest-Clear all stages in 'Throne Garden'(Hell mode). Howl~ howl howl~ I am the King of forest!";
            break;
          case 14:
            content = "Reach achievement: God of thrones-Get all stars in 'Throne Garden'(Hell mode). D**n Thrones~ Finally get away from them!";
            break;
          case 15:
            content = "Reach achievement: Spiders!-Clear all stages in 'Spider Forest'(Common mode). Did you see my spiders?";
            break;
          case 16:
            content = "Reach achievement: Spider Man-Get all stars in 'Spider Forest'(Common mode). Too ~ too ~ too many spiders!";
            break;
          case 17:
            content = "Reach achievement: Queen of spiders-Clear all stages in 'Spider Forest'(Hell mode). Spiders are nightmare! Clear them!";
            break;
          case 18:
            content = "Reach achievement: God of spiders-Get all stars in 'Spider Forest'(Hell mode). God of spiders?";
            break;
        }
      }
      // The image index counts from 1 at id 9; for example, id 12 gives achievement_4.jpg.
      URL = "achievement_" + (AchieveID - 8) + ".jpg";
    }
  }
  /// <summary>
  /// Completion target for both popup tweens; it removes the input blocker.
  /// </summary>
  void CanClick() {
    NoClick.SetActive(false);
  }
}
