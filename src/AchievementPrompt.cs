/*
 * Shows a short achievement toast. Each enabled instance attaches to the main camera, takes its
 * name text from the static id and the current language, and takes its level sprite from
 * DateCtrl.Achieve. It then scales in, holds, and scales out before destroying itself. The static
 * num counts prompts that are enabled and not yet disabled, and it sets each new prompt's start
 * delay so that prompts shown together appear one after another.
 */
using UnityEngine;
using System.Collections;

public class AchievementPrompt : MonoBehaviour {
	public tk2dSprite lv;
	public TextMesh nameT;
	/// <summary>
	/// Shared by all instances; it must be set before a prompt is enabled, because OnEnable reads
	/// it.
	/// </summary>
	public static int id;
	/// <summary>
	/// Count of enabled prompts, raised in OnEnable and lowered in OnDisable.
	/// </summary>
	public static int num;
	private float delay;

	void OnEnable() {
		transform.parent = GameObject.FindGameObjectWithTag("MainCamera").transform;
		CSTransform.SetLocalPositionX(transform, 0f);
		num ++;
		// Adds two seconds of stagger per earlier prompt still alive; for example, the third
		// concurrent prompt waits 4 s. The delay is fixed at enable and does not shrink when
		// earlier prompts go away.
		delay = (num - 1) * 2f;
		Name();
		// The level sprite index comes straight from the value stored for this achievement.
		lv.spriteId = DateCtrl.Achieve[id];
		StartCoroutine("pass");
	}

	void OnDisable() {
		// Frees a slot so that prompts enabled later get a shorter delay, and stops this prompt's
		// scale tween.
		num --;
		iTween.Stop(gameObject);
	}

	void Destroy() {
		Destroy(gameObject);
	}

  void Update() {
  }

	void Name() {
			// Only ids 0 to 18 have names; any other id leaves the text as it was set in the
			// scene.
			if (LanguageCtrl.LanguageID == 0) {
				switch(id) {
					case 0:
						nameT.text = "跳跃达人";
						break;
					case 1:
						nameT.text = "碰来碰去";
						break;
					case 2:
						nameT.text = "死亡是神马";
						break;
					case 3:
						nameT.text = "信春哥";
						break;
					case 4:
						nameT.text = "土豪去哪了";
						break;
					case 5:
						nameT.text = "土豪我们做朋友";
						break;
					case 6:
						nameT.text = "翻滚吧咕啾";
						break;
					case 7:
						nameT.text = "我想静静";
						break;
          			case 8:
          				nameT.text = "咻";
          				break;
          			case 9:
          				nameT.text = "新手上路";
          				break;
          			case 10:
          				nameT.text = "潜力无限";
          				break;
          			case 11:
          				nameT.text = "深入丛林";
          				break;
          			case 12:
          				nameT.text = "荆棘达人";
          				break;
          			case 13:
          				nameT.text = "丛林之王";
          				break;
          			case 14:
          				nameT.text = "荆棘的传说";
          				break;
          			case 15:
          				nameT.text = "小心蜘蛛";
          				break;
          			case 16:
          				nameT.text = "蜘蛛侠";
          				break;
          			case 17:
          				nameT.text = "虐蛛之王";
          				break;
          			case 18:
          				nameT.text = "盘丝大仙";
          				break;
				}
			}
			else {
				switch(id) {
					case 0:
						nameT.text = "Jumper";
						break;
					case 1:
						nameT.text = "Impacts";
						break;
					case 2:
						nameT.text = "Date Azrael";
						break;
					case 3:
						nameT.text = "Revive";
						break;
					case 4:
						nameT.text = "Spend Money";
						break;
					case 5:
						nameT.text = "Spend Money Lavishly";
						break;
					case 6:
						nameT.text = "Tumble";
						break;
					case 7:
						nameT.text = "Have a rest";
						break;
					case 8:
						nameT.text = "Hurry up";
						break;
					case 9:
						nameT.text = "Newbie Guide";
						break;
				 	case 10:
						nameT.text = "Potencial";
						break;
					case 11:
						nameT.text = "Go on adventure";
						break;
					case 12:
						nameT.text = "Conquer thrones";
						break;
					case 13:
						nameT.text = "King of Forest";
						break;
					case 14:
						nameT.text = "God of thrones";
						break;
					case 15:
						nameT.text = "Spiders!";
						break;
					case 16:
						nameT.text = "Spider Man";
						break;
					case 17:
						nameT.text = "Queen of spiders";
						break;
					case 18:
						nameT.text = "God of spiders";
						break;
				}
			}
	}

	IEnumerator pass() {
		// After the delay, the prompt scales in over 0.2 s, scales out 1.7 s after the scale-in
		// starts, and is destroyed 0.2 s later, 1.9 s in all.
		yield return new WaitForSeconds(delay);
		iTween.ScaleTo(gameObject, iTween.Hash(
			"y", 1f,
			"time", 0.2f,
			"easetype", iTween.EaseType.linear
		));
		yield return new WaitForSeconds(1.7f);
		iTween.ScaleTo(gameObject, iTween.Hash(
			"y", 0f,
			"time", 0.2f,
			"easetype", iTween.EaseType.linear
		));
		yield return new WaitForSeconds(0.2f);
		Destroy();
	}
}
