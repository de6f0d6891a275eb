/*
 * Runs the player character: it moves the character sideways each frame, applies its own downward
 * force in physics steps, and changes speed, lift and weight multipliers as the character touches
 * tagged objects. OnEnable subscribes the eight GameEventManager handlers and resets state through
 * Date_Initial, with the collider off and bo_alive false. Only GameStart turns on the collider and
 * bo_alive, which unlocks Update movement, FixedUpdate force and most contact reactions. Static
 * fields such as P_P, bo_alive, bo_inwater and the crash and stay timers publish state to other
 * classes. Reaching a "target" sets bo_success, and FixedUpdate then pulls the character into the
 * door until an iTween completion calls TriggerSuccess.
 */
using UnityEngine;
using System.Collections;

public class PlayerCtrl : MonoBehaviour
{
	/// <summary>
	/// Shown only after a success in Main_Challenge; hidden on enable, on disable and on game over.
	/// </summary>
	public GameObject ShareVideo;
	public GameObject P_Control;
	/// <summary>
	/// Parent that the character is moved back under when it leaves a platform named "Move".
	/// </summary>
	public GameObject P_Player;//移動動畫
	/// <summary>
	/// Indexed by the PlayerPrefs value "Trail_Show"; CheckTrail stops every entry and plays only
	/// that one.
	/// </summary>
	public ParticleSystem[] Trail;
	public ParticleSystem Skill_Stay;
	public GameObject shield;
	public PlayerDie P_Die;
	public GameObject PropBt;
	public GameObject PowerM;//電量動畫
	public GameObject Splash_in;//水飛濺效果
	public GameObject Splash_out;//水飛濺效果
	public AudioClip M_in;
	public AudioClip M_out;
	public AudioClip M_Skill_crash;
	public AudioClip M_Skill_turn;
	public AudioClip M_Skill_stay;
	public AudioClip M_Fly;
	public AudioClip M_Touch_turn;
	public AudioClip M_Touch_die;
	public AudioClip M_Touch_land;
	public AudioClip M_Touch_door;
	public AudioClip M_Touch_star;
	public AudioClip M_Touch_key;
	public AudioClip M_Touch_prop;
	public AudioClip M_Touch_score;
    public Occlusion oc;

    /// <summary>
    /// Scratch vector reused by Turn and Skill_turn to flip the sprite through a negated x scale.
    /// </summary>
    private Vector3 localScale;
	private Vector3 flyVec;
	private Vector3 forceVec;
    private Vector3 otherVec;

	/// <summary>
	/// Either +1 (moves along +x) or -1; every horizontal Translate multiplies by it, and each turn
	/// negates it.
	/// </summary>
	public static int P_direction;
	public static int P_ID;
	/// <summary>
	/// Base speed, lift and weight are statics. Each *_effect is the baseline multiplier, set to 1
	/// in Date_Initial and restored when a hazard is left. Each *_percent is the live multiplier
	/// that web, water, fountain, waterfall and ground contact change.
	/// </summary>
	public static float P_speed;//角色速度
	public static float P_speed_effect;
	private float P_speed_percent;//角色減速特效
	public static float P_fly;//角色飛行力量
	public static float P_fly_effect;
	private float P_fly_percent;
	public static float P_mass;//角色重量
	public static float P_mass_effect;
	private float P_mass_percent;//角色減重特效
	private tk2dSprite P_sprite;
	/// <summary>
	/// Countdowns in seconds; while either is above zero, Date_Up skips normal movement and
	/// FixedUpdate skips the downward force.
	/// </summary>
	public static float S_crashtime;//衝撞計時
	public static float S_staytime;//停留計時
	private TrailRenderer S_crasheffect;//衝撞特效

	private Vector3 P_Scale;
	private RaycastHit hit;
	public static bool bo_alive;//角色是否死亡
	/// <summary>
	/// While true, FixedUpdate's call to Success keeps pulling the character into the door.
	/// </summary>
	private bool bo_success;//判斷觸掰畫面
	/// <summary>
	/// Set by Die only when stars were collected; Update then spawns P_Die once, and bo_relive
	/// latches so it is not repeated.
	/// </summary>
	private bool bo_die;//是否死亡
	private bool bo_relive;
	
	public static bool bo_isprompt;
	public static Vector3 P_P;//角色位置
	/// <summary>
	/// Date_Up raises these two cooldowns and caps them at 0.5 s; sounds need them above 0.2, so
	/// landing and bump sounds play at most once per 0.2 s.
	/// </summary>
	private float CD_touch_walk;
	private float CD_touch_Untagged;
	public static bool bo_onweb;
	public static bool bo_inwater;//判斷角色是否在水裡
	public static bool bo_fountain;//判斷角色是否在噴泉內
	public static bool bo_becatch;//判斷角色是否被蜘蛛抓到
	private bool bo_turn;//觸發轉向允許
	private bool bo_onland;//判斷角色是否在地面
	/// <summary>
	/// Seconds spent inside or against a touch_turn object; reset when the turn fires or the object
	/// is left.
	/// </summary>
	private float staytime;

	/// <summary>
	/// Rate per second at which ground contact drains P_speed_percent; SetEffect sets it to 2,
	/// which takes a multiplier from 1 to 0 in 0.5 s.
	/// </summary>
	public static float Smooth = 0;//平滑度

	private void Awake()
	{
		iTween.Init(gameObject);
		P_sprite = GetComponent<tk2dSprite>();

		localScale = Vector3.zero;
		flyVec = Vector3.zero;
		forceVec = Vector3.zero;
        otherVec = Vector3.zero;
	}

	/// <summary>
	/// Full reset run from OnEnable, so enabling the object again restarts the character. The
	/// slower prop drops time scale to 0.75. The smaller prop shrinks the scale to 0.8 and the
	/// capsule collider.
	/// </summary>
	private void Date_Initial()
	{
		if(End_Prop.bo_slower)
		{
			Time.timeScale = 0.75f;
		}
		else
		{
			Time.timeScale = 1.0f;
		}
		if(End_Prop.bo_smaller)//角色縮小
		{
			P_speed_effect = 1.0f;
			P_fly_effect = 1.0f;
			P_mass_effect = 1.0f;
			P_Scale = new Vector3(0.8f, 0.8f, 1);

			GetComponent<CapsuleCollider>().radius = 0.2f;
			GetComponent<CapsuleCollider>().height = 1.5f;
		}
		else
		{
			P_speed_effect = 1.0f;
			P_fly_effect = 1.0f;
			P_mass_effect = 1.0f;
			P_Scale = new Vector3(1, 1, 1);

			GetComponent<CapsuleCollider>().radius = 0.26f;
			GetComponent<CapsuleCollider>().height = 1.0f;
		}
		iTween.ScaleTo(gameObject, P_Scale, 0.5f);
		// CheckPower hides PowerM and shows it again 0.1 s later.
		StartCoroutine("CheckPower");
		
		if(End_Prop.bo_shield)
		{
			iTween.FadeTo(shield, 1.0f, 1.0f);
			shield.SetActive(true);
		}
		else
		{
			shield.SetActive(false);
		}
		// Collider stays off until GameStart, so nothing is hit before the round begins.
		collider.enabled = false;
		S_crasheffect = GetComponent<TrailRenderer>();
		transform.localEulerAngles = new Vector3(0,0,0);//初始角度
		// Rotation and z are frozen, and built-in gravity is off because FixedUpdate applies its
		// own weight force scaled by P_mass_percent.
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		rigidbody.useGravity = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		P_sprite.color = new Color(1, 1, 1, 1);
		// P_ID is the resting or falling frame; Update switches to P_ID + 1 while rising.
		P_sprite.spriteId = P_ID;
		bo_alive = false;//判斷角色是否死亡
		bo_becatch = false;//判斷角色是否被蜘蛛抓到
		bo_onweb = false;
		bo_inwater = false;//判斷角色是否在水裡
		bo_fountain = false;
		ButtonCtrl.bo_SkillStay = false;
		P_direction = 1;//角色方向
		S_crashtime = 0;//衝撞計時
		S_staytime = 0;//停留計時
		// Must run after the *_effect values above are set, since it copies them into the live
		// percents.
		SetEffect();
		bo_turn = true;
		P_Control.SetActive(true);
		bo_success = false;
		bo_die = false;
		bo_relive = false;
		End_Prop.bo_relive = false;
	}

	private void SetEffect()//特效數值設定
	{
		Smooth = 2.0f;
		P_speed_percent = P_speed_effect;
		P_fly_percent = P_fly_effect;
		P_mass_percent = P_mass_effect;
	}

	/// <summary>
	/// Called only from Update while bo_alive. Example: P_speed 3, P_direction -1 and
	/// P_speed_percent 0.5 move the character 1.5 units per second along -x.
	/// </summary>
	private void Date_Up()//角色每幀數值更新
	{
		if(S_crashtime <= 0 && S_staytime <= 0)
		{
			transform.Translate(P_speed * P_direction * P_speed_percent * Time.deltaTime, 0, 0);//角色移動
		}
		if(CD_touch_walk < 0.5f)
		{
			CD_touch_walk += Time.deltaTime;
		}
		if(CD_touch_Untagged < 0.5f)
		{
			CD_touch_Untagged += Time.deltaTime;
		}
		// Turn handlers read P_P to push the character 0.1 units back against its direction before
		// flipping.
		P_P = transform.position;//抓角色位置
	}

	private void OnEnable()
	{
		// OnDisable removes the same eight handlers, so a disabled player receives no events.
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		GameEventManager.GameSuccess += GameSuccess;
		GameEventManager.Fly += Fly;
		GameEventManager.Turn += Turn;
		GameEventManager.Skill_crash += Skill_crash;
		GameEventManager.Skill_turn += Skill_turn;
        GameEventManager.Skill_stay += Skill_stay;

		Date_Initial();
		CheckTrail();
		ShareVideo.SetActive(false);
    }

    private void OnDisable()
	{
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.GameSuccess -= GameSuccess;
		GameEventManager.Fly -= Fly;
		GameEventManager.Turn -= Turn;
		GameEventManager.Skill_crash -= Skill_crash;
		GameEventManager.Skill_turn -= Skill_turn;
		GameEventManager.Skill_stay -= Skill_stay;
		iTween.Stop(gameObject);

		P_P = new Vector3(10.0f, 10.0f, 10);
		if(ShareVideo != null)
		{
			ShareVideo.SetActive(false);
		}
	}

	private void GameStart()
	{
		// LvTime is zeroed only when the timer flag is off; GameSuccess clears the flag, so the
		// next start after a success restarts the level time.
		if(!DateCtrl.bo_LvTime)
		{
			DateCtrl.LvTime = 0;
			DateCtrl.bo_LvTime = true;
		}
		CameraCtrl.speed = 2.0f;
		Prop_Skill.skill = 0;
		collider.enabled = true;
		bo_alive = true;//角色開始
	}

	/// <summary>
	/// PropBt appears only in Main_Thistle and Main_Spider. The knockback runs only when Die has
	/// not already set bo_die: the character is sent up and backward, gravity is turned on and the
	/// sprite turns black.
	/// </summary>
	private void GameOver()
	{
		if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Thistle || SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider)
		{
			ShareVideo.SetActive(false);
			PropBt.SetActive(true);
		}
		else
		{
			ShareVideo.SetActive(false);
			PropBt.SetActive(false);
		}
		S_staytime = 0;
		Skill_Stay.gameObject.SetActive(false);
		PowerM.SetActive(false);

        End_Prop.bo_restart = true;
		if(!bo_die)//死亡判斷
		{
			CameraCtrl.bo_move = false;
			Time.timeScale = 1.0f;
			EffectMusicController.Instance.Play(M_Touch_die,0.35f);
			P_Control.SetActive(false);
			bo_alive = false;
			collider.isTrigger = false;
			// Example: with P_direction 1 the velocity becomes (-2, 5), up and against the travel
			// direction.
			rigidbody.velocity = new Vector2(P_direction * -2, 5);//往上撞
			rigidbody.useGravity = true;
			S_crasheffect.enabled = false;
			P_sprite.color = new Color(0, 0, 0, 1);
			// z rotation is left free so the body can spin while it falls.
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;//凍結z座標
		}
	}

	private void GameSuccess()
	{
		DateCtrl.bo_LvTime = false;
		if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge)
		{
			PropBt.SetActive(true);
			ShareVideo.SetActive(true);
		}
		else
		{
			PropBt.SetActive(false);
			ShareVideo.SetActive(false);
        }

		if(ChallengeChoose.StageN == 0)
        {
			//第一群完成後，顯示ＡＰＰＲＥＶＩＥＷ
			//如果當前為第一群且關卡為第八關在加上角色資料中沒有存取“ShowAppReview”這個值的話
			if (ChallengeCtrl.ChallengeLv == 8 && !PlayerPrefs.HasKey("ShowAppReview"))
            {
				//就馬上存取ShowAppReview = 0
				PlayerPrefs.SetInt("ShowAppReview", 0);
			}
        }

		if (SingletonBehaviour<SignModel>.Instance.IsNextDay() && SceneCtrl.CurrentScene != SceneCtrl.SceneName.Teach && Random.Range(0f, 100f) < 50)
		{
		}
	}

	/// <summary>
	/// Horizontal travel comes from Translate, so x velocity is zeroed and only y is set. On a web,
	/// speed is restored but lift keeps the web cap: with P_fly 6 and P_fly_percent 0.5 the upward
	/// velocity is 3.
	/// </summary>
	private void Fly()
	{
		if(!bo_onweb)
		{
			if(!bo_inwater)
			{
				// Outside water, a flap restores the speed and lift multipliers to baseline and
				// replaces the velocity with a fixed upward speed.
				P_speed_percent = P_speed_effect;
				P_fly_percent = P_fly_effect;
				flyVec.x = 0;
				flyVec.y = P_fly * P_fly_percent;
				rigidbody.velocity = flyVec;
			}
			else
			{
				// In water the speed multiplier is raised to at least 0.6. An impulse is added to
				// the current velocity rather than replacing it, so repeated taps add up.
				if(P_speed_percent < 0.6f)
				{
					P_speed_percent = 0.6f;
				}
				
                rigidbody.AddForce(new Vector3(0,0.8f,0), ForceMode.Impulse);
			}
		}
		else
		{
			flyVec.x = 0;
			P_speed_percent = P_speed_effect;
			flyVec.y = P_fly * P_fly_percent;
			rigidbody.velocity = flyVec;
		}
		DateCtrl.Instance.If_achieve(0,1);//挑戰任務成就-飛行部分(G25最新)1/20/2017
		bo_becatch = false;
		EffectMusicController.Instance.Play(M_Fly);
		// Flapping ends a crash dash at once.
		S_crashtime = 0;
	}

	/// <summary>
	/// Cancels the stay skill, then flips direction and mirrors the sprite; z scale is forced to 1.
	/// </summary>
	private void Turn()
	{
		S_staytime = 0;
		ButtonCtrl.bo_SkillStay = false;
		DateCtrl.Instance.If_achieve(1, 1);
		EffectMusicController.Instance.Play(M_Touch_turn);
		P_direction *= -1;
		localScale.x = transform.localScale.x * -1;
		localScale.y = transform.localScale.y;
		localScale.z = 1;
		transform.localScale = localScale;
	}

	/// <summary>
	/// Starts a 0.15 s dash. Update moves the character 8 × direction × percent units per second
	/// and forces percent to 1, so the dash covers about 1.2 units. Velocity is zeroed and the
	/// weight force is skipped during the dash.
	/// </summary>
	private void Skill_crash()
	{
		bo_becatch = false;
		EffectMusicController.Instance.Play(M_Skill_crash);
		S_crashtime = 0.15f;
		rigidbody.velocity = Vector3.zero;
	}

	/// <summary>
	/// Flips like Turn but keeps the stay skill running and records no achievement.
	/// </summary>
	private void Skill_turn()
	{
		EffectMusicController.Instance.Play(M_Skill_turn);
		P_direction *= -1;
		localScale.x = transform.localScale.x * -1;
		localScale.y = transform.localScale.y;
		localScale.z = 1;
		transform.localScale = localScale;
	}

	/// <summary>
	/// Holds the character for 3 s; Update counts this down and zeroes velocity each frame.
	/// </summary>
	private void Skill_stay()
	{
		EffectMusicController.Instance.Play(M_Skill_stay, 1f, 3);
		S_staytime = 3;
	}

	/// <summary>
	/// Replaces gravity with an acceleration of -P_mass_percent × P_mass. In water the percent can
	/// be negative, which pushes up: a percent of -0.1 with P_mass 10 gives +1. When sinking at -3,
	/// the percent becomes -3, giving +30 of braking.
	/// </summary>
	private void FixedUpdate()
	{
		if(bo_alive && S_crashtime <= 0 && S_staytime <= 0)
		{
			forceVec.y = (-1) * P_mass_percent * P_mass;
			rigidbody.AddForce(forceVec, ForceMode.Acceleration);
		}
		// Runs every physics step whether or not the character is alive.
		Success();
	}

	/// <summary>
	/// A 300 s hold that lasts until StillResume clears it.
	/// </summary>
	public void Still()
	{
		S_staytime = 300;
	}

	public void StillResume()
	{
		S_staytime = 0;
	}

	IEnumerator stay()
	{
		bo_becatch = false;
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		yield return new WaitForSeconds(S_staytime);
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
    }

    void ShowOcclusion()
    {
        oc.gameObject.SetActive(true);
        Occlusion.Instance.ShowDeath();
    }

    // Update is called once per frame
    private void Update()
    {
        // Runs once per death because bo_relive latches. The spawn height is clamped: a death at y
        // 3 spawns P_Die at y 2.1.
        if(bo_die && !bo_relive)//死亡
        {
            if(this.transform.position.y >= 2.1f)
            {
                otherVec.x = this.transform.position.x;
                otherVec.y = 2.1f;
                otherVec.z = this.transform.position.z;
                P_Die.Spawn(otherVec);
            }
            else
            {
                P_Die.Spawn(this.transform.position);
		    }
		    bo_relive = true;
		    End_Prop.bo_restart = false;
            // GetInt returns 0 when "firstDead" is missing.
            if(PlayerPrefs.GetInt("firstDead", 0) == 0)
            {
                Invoke("ShowOcclusion", 0.8f);
            }
        }

        if (bo_alive)
        {
            Date_Up();

            // Forcing the multiplier to 1 means the character walks at full speed after the dash
            // until something lowers it again.
            if (S_crashtime > 0)
            {
                S_crashtime -= Time.deltaTime;
                transform.Translate(8 * P_direction * P_speed_percent * Time.deltaTime, 0, 0);
                S_crasheffect.enabled = true;
                P_speed_percent = 1;
            }
            else
            {
                S_crasheffect.enabled = false;
            }

            // While holding, the collider becomes a trigger so solid objects don't block it; it
            // turns solid again once the countdown ends.
            if (S_staytime > 0)
            {
                Skill_Stay.gameObject.SetActive(true);
                bo_becatch = false;
                collider.isTrigger = true;
                S_staytime -= Time.deltaTime;
                rigidbody.velocity = Vector3.zero;
            }
            else
            {
                Skill_Stay.gameObject.SetActive(false);
                collider.isTrigger = false;
            }

            // Shows the rising frame above 0.01 upward speed. Out of water this is skipped while
            // caught, since OnTriggerStay sets the frame itself.
            if (!bo_inwater)
            {
                if (!bo_becatch)
                {
                    if (rigidbody.velocity.y > 0.01f)
                    {
                        P_sprite.spriteId = P_ID + 1;
                    }
                    else if (rigidbody.velocity.y <= 0.01f)
                    {
                        P_sprite.spriteId = P_ID;
                    }
                }
            }
            else
            {
                if (rigidbody.velocity.y > 0.01f)
                {
                    P_sprite.spriteId = P_ID + 1;
                }
                else if (rigidbody.velocity.y <= 0.01f)
                {
                    P_sprite.spriteId = P_ID;
                }
            }
        }
    }

	private void OnTriggerEnter(Collider other)
	{
		// "Score(Clone)" plays the score sound, "Sprite0" plays nothing, and any other untagged
		// trigger plays the turn sound.
		if(other.CompareTag("Untagged"))
		{
			if(other.name == "Score(Clone)")
			{
				EffectMusicController.Instance.Play(M_Touch_score);
			}
			else if(other.name != "Sprite0")
			{
				EffectMusicController.Instance.Play(M_Touch_turn);
			}
		}
		
		if(other.CompareTag("star") && bo_alive)
		{
			EffectMusicController.Instance.Play(M_Touch_star);
		}
		if(other.CompareTag("key") && bo_alive)
		{
			EffectMusicController.Instance.Play(M_Touch_key);
		}
		if(other.CompareTag("prop") && bo_alive)
		{
			EffectMusicController.Instance.Play(M_Touch_prop);
		}

		if(other.CompareTag("Water"))//下水
		{
			// A splash appears only when entering faster than 2 units per second downward. The
			// offset cancels the current y, so the splash always sits at y -1.61: from y 0.4 the
			// offset is -2.01.
			if(rigidbody.velocity.y < -2)
			{
				EffectMusicController.Instance.Play(M_in);

				Instantiate(Splash_in, transform.position + new Vector3(0, -1.61f - transform.position.y, -0.52f), Quaternion.identity);
			}
		}

		if(bo_alive)
		{
			// Touching any of these ends the stay skill early.
			if(other.name == "stopstay" || other.CompareTag("turnL") || other.CompareTag("turnR") || other.CompareTag("Enemy13") || other.CompareTag("Enemy5"))
			{
				S_staytime = 0;
				ButtonCtrl.bo_SkillStay = false;
			}
			// Example: P_P.x 5 with direction 1 moves the character to 4.9, then raises the Turn
			// event that this component handles.
			if(other.CompareTag("touch_turn"))
			{
				bo_turn = false;
				CSTransform.SetPositionX(transform, P_P.x - P_direction * 0.1f);
				GameEventManager.TriggerTurn();
			}
			
			// An active shield absorbs the hit and turns the character around. Without it,
			// Main_Challenge uses Die and other scenes end the game.
			if(other.CompareTag("touch_die"))
			{
				if(shield.activeSelf)//防護罩
				{
					StartCoroutine("shielddisappear");
				}
				else
				{
					DateCtrl.Instance.If_achieve(2,1);//挑戰任務成就-被撞(G25最新)1/20/2017
					if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge)
					{
						Die();
					}
					else
					{
						GameEventManager.TriggerGameOver();
					}
				}
			}
			// Entering the door stops the character and disables its collider. bo_success then
			// hands motion to Success.
			if(other.CompareTag("target"))
			{
				Time.timeScale = 1.0f;
				GameEventManager.TriggerEnterDoor();
				collider.enabled = false;
				bo_alive = false;
				Power.power_left = 0;//消失
				rigidbody.velocity = Vector3.zero;
				P_Control.SetActive(false);
				bo_success = true;
				ChallengeDoor.bo_enter = true;//贏得場景畫面暫停
				Trail[PlayerPrefs.GetInt("Trail_Show")].Stop();
				EffectMusicController.Instance.Play(M_Touch_door);
			}
			if(other.CompareTag("web"))
			{
				// Halves velocity once on entry; OnTriggerStay caps the multipliers while inside.
				rigidbody.velocity *= 0.5f;
			}
			if(other.CompareTag("Enemy7"))
			{
				// The stay skill makes the character immune to being caught.
				if(S_staytime <= 0)
				{
					bo_becatch = true;
					rigidbody.velocity = Vector3.zero;
				}
			}
		}
	}

	private void OpenPrompt()
	{
		bo_isprompt = false;
		if(ChallengeChoose.StageN == -1 && ((ChallengeCtrl.ChallengeLv + 24) == 8) && PlayerPrefs.GetInt("Challenge_LV" + ChallengeChoose.StageN.ToString()) == 8)
		{
			SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prompt);
			bo_isprompt = false;
		}
		// Example: ChallengeLv 48 passes because 48 % 24 == 0. The Prompt scene then opens if the
		// saved level for the current mode and stage is 24.
		if(ChallengeCtrl.ChallengeLv % 24 == 0 && ChallengeCtrl.ChallengeLv != 0)
		{
			if(!ButtonCtrl.bo_hard && PlayerPrefs.GetInt("Challenge_LV" + ChallengeChoose.StageN.ToString()) == 24)
			{
				SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prompt);
				bo_isprompt = false;
			}
			if(ButtonCtrl.bo_hard && PlayerPrefs.GetInt("Challenge_HLV" + ChallengeChoose.StageN.ToString()) == 24)
			{
				SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prompt);
				bo_isprompt = false;
			}
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.CompareTag("star") && bo_alive)
		{
			EffectMusicController.Instance.Play(M_Touch_star);
		}
		if(other.gameObject.CompareTag("Untagged") && CD_touch_Untagged > 0.2f)
		{
			CD_touch_Untagged = 0;
			EffectMusicController.Instance.Play(M_Touch_turn);
		}
		
		if(other.gameObject.CompareTag("touch_walk"))
		{
			// The landing sound needs a downward speed, no current ground contact and the cooldown
			// past 0.2 s.
			if(rigidbody.velocity.y < 0 && !bo_onland && CD_touch_walk > 0.2f)
			{
				EffectMusicController.Instance.Play(M_Touch_land);
				CD_touch_walk = 0;
			}
		}

		if(bo_alive)
		{
			if(other.gameObject.CompareTag("touch_turn"))
			{
				bo_turn = false;
				CSTransform.SetPositionX(transform, P_P.x - P_direction * 0.1f);
				GameEventManager.TriggerTurn();
			}
			// turnL reverses only a character moving along +x, and turnR only one moving along -x,
			// so each turns one way only.
			if(other.gameObject.CompareTag("turnL"))
			{
				if(P_direction > 0)
				{
					bo_turn = false;
					CSTransform.SetPositionX(transform, P_P.x - P_direction * 0.1f);
					GameEventManager.TriggerTurn();
				}
			}
			if(other.gameObject.CompareTag("turnR"))
			{
				if(P_direction < 0)
				{
					bo_turn = false;
					CSTransform.SetPositionX(transform, P_P.x - P_direction * 0.1f);
					GameEventManager.TriggerTurn();
				}
			}
			
			if(other.gameObject.CompareTag("touch_die"))
			{
				if(shield.activeSelf)//防護罩
				{
					StartCoroutine("shielddisappear");
				}
				else
				{
					DateCtrl.Instance.If_achieve(2,1);//挑戰任務成就-被撞(G25最新)1/20/2017
					if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge)
					{
						Die();
					}
					else
					{
						GameEventManager.TriggerGameOver();
					}
				}
			}
			
			// Landing stops walking by zeroing the speed multiplier, which is restored on leaving
			// the ground. A platform named "Move" becomes the parent, so the character rides with
			// it.
			if(other.gameObject.CompareTag("touch_walk") && other.gameObject.name != "smooth")
			{
				bo_onland = true;//當角色在地面時
				if(other.gameObject.name == "Move")
				{
					transform.parent = other.gameObject.transform;//動地板
				}
				P_speed_percent = 0;
			}
			if(other.gameObject.CompareTag("down"))
			{
				// Example: direction 1, speed multiplier 0.5 and weight multiplier 1 give a
				// velocity of (0.5, -6). When dead, the x sign flips and the vertical speed halves
				// to 3.
				flyVec.x = P_direction * P_speed_percent;
				flyVec.y = -6 * P_mass_percent;
				rigidbody.velocity = flyVec;
			}
			if(other.gameObject.CompareTag("up"))
			{
				flyVec.x = P_direction * P_speed_percent;
				flyVec.y = 6 * P_mass_percent;
				rigidbody.velocity = flyVec;
			}
		}
		else
		{
			if(other.gameObject.CompareTag("down"))
			{
				 flyVec.x = -P_direction * P_speed_percent;
				 flyVec.y = -3 * P_mass_percent;
				 rigidbody.velocity = flyVec;
			}
			if(other.gameObject.CompareTag("up"))
			{
				flyVec.x = -P_direction * P_speed_percent;
				flyVec.y = 3 * P_mass_percent;
				rigidbody.velocity = flyVec;
			}
		}
	}

	/// <summary>
	/// Inside a waterfall the weight multiplier is 2.5, unless a ray within 10 units straight up
	/// hits an object named "Enemy9", which keeps the baseline.
	/// </summary>
	private void OnTriggerStay(Collider other)
	{
		Physics.Raycast(transform.position, Vector3.up, out hit, 10);
		if(bo_alive)
		{
			if(other.CompareTag("WaterFall"))
			{
				Physics.Raycast(transform.position, Vector3.up, out hit, 10);
				if(hit.transform != null && (hit.transform.name == "Enemy9" || hit.transform.name == "Enemy9(Clone)"))
				{
					P_mass_percent = P_mass_effect;
				}
				else
				{
					P_mass_percent = 2.5f;
				}
			}

			// Still overlapping after more than 0.2 s forces another turn and sets z to 0.
			if(other.CompareTag("touch_turn"))
			{
				staytime += Time.deltaTime;
				if(staytime > 0.2f)
				{
					staytime = 0;
					bo_turn = false;
					transform.position = new Vector3(P_P.x - P_direction * 0.1f, P_P.y, 0);
					GameEventManager.TriggerTurn();
				}
			}

			if(other.CompareTag("web"))//蜘蛛網減速
			{
				// No cap is applied during a dash or while standing, when the speed multiplier is
				// 0.
				if(S_crashtime <= 0 && P_speed_percent != 0)
				{
					bo_onweb = true;
					if(P_speed_percent > 0.5f)
					{
						P_speed_percent = 0.5f;
					}

					if(P_fly_percent > 0.5f)
					{
						P_fly_percent = 0.5f;
					}

					if(P_mass_percent > 0.5f)
					{
						P_mass_percent = 0.5f;
					}
				}
			}

			if(other.CompareTag("Water"))//水中
			{
				// bo_fountain suppresses this branch while the character is also in a fountain.
				// Speed drains by 1 per second until it is no longer above 0.1, and lift is capped
				// at 0.2.
				if(!bo_fountain)
				{
					bo_inwater = true;
					if(P_speed_percent > 0.1f)
					{
						P_speed_percent -= Time.deltaTime;
					}
					
					if(P_fly_percent > 0.2f)
					{
						P_fly_percent = 0.2f;
					}

					if((rigidbody.velocity.y < -0.2f))
					{
						P_mass_percent = rigidbody.velocity.y;
					}
					else
					{
						P_mass_percent = -0.1f;
					}
				}
			}
			// Like water but with a stronger upward push of -0.5 when not sinking fast.
			if(other.CompareTag("Fountain"))//噴泉
			{
				bo_fountain = true;
				if(P_speed_percent > 0.1f)
				{
					P_speed_percent -= Time.deltaTime;
				}

				if((rigidbody.velocity.y < -0.2f))
				{
					P_mass_percent = rigidbody.velocity.y;
				}
				else
				{
					P_mass_percent = -0.5f;
				}
			}
			if(other.gameObject.CompareTag("Enemy7"))//蜘蛛
			{
				// A caught character is held 0.5 units below the spider and shown in its rising
				// frame.
				if(bo_becatch && S_staytime <= 0)
				{
					P_sprite.spriteId = P_ID+1;
					rigidbody.velocity = Vector3.zero;
					transform.position = other.gameObject.transform.position;//與蜘蛛同位置
					CSTransform.SetPositionY(transform, other.transform.position.y - 0.5f);//平移小幅度
					CSTransform.SetPositionZ(transform, -0.00001f);//防止出現讀取厚度物件的行為
				}
			}
		}
	}

	private void OnCollisionStay(Collision other)
	{
		if(bo_alive)
		{
			// Ground contact drains speed at Smooth per second.
			if(other.gameObject.CompareTag("touch_walk") && P_speed_percent > 0)
			{
				P_speed_percent -= Smooth * Time.deltaTime;
			}
			if(other.gameObject.CompareTag("touch_turn"))
			{
				staytime += Time.deltaTime;
				if(staytime > 0.2f)
				{
					staytime = 0;
					bo_turn = false;
					transform.position = new Vector3(P_P.x - P_direction * 0.1f, P_P.y, 0);
					GameEventManager.TriggerTurn();
				}
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Water"))
		{
			// The exit splash needs more than 1.2 upward speed and is placed at a fixed y of
			// -1.87, as on entry.
			if(rigidbody.velocity.y > 1.2f)
			{
				EffectMusicController.Instance.Play(M_out);

				Instantiate(Splash_out, transform.position + new Vector3(0, -1.87f - transform.position.y, -0.52f), Quaternion.identity);
			}
		}

		if(bo_alive)
		{
			// Leaving a hazard restores its baseline multipliers, and leaving a turn object resets
			// the turn timer.
			if(other.CompareTag("touch_turn"))
			{
				staytime = 0;
				bo_turn = true;
			}
			if(other.CompareTag("web"))
			{
				P_speed_percent = P_speed_effect;
				P_fly_percent = P_fly_effect;
				P_mass_percent = P_mass_effect;
				bo_onweb = false;
			}
			if(other.CompareTag("Water"))//出水
			{
				P_mass_percent = P_mass_effect;
				bo_inwater = false;
			}
			if(other.CompareTag("Fountain"))//噴泉
			{
				bo_fountain = false;
				P_mass_percent = P_mass_effect;
			}
			if(other.CompareTag("WaterFall"))
			{
				P_mass_percent = P_mass_effect;
			}
			if(other.CompareTag("Enemy7"))//蜘蛛
			{
				bo_becatch = false;
			}
		}
	}

	private void OnCollisionExit(Collision other)
	{
		if(bo_alive)
		{
			if(other.gameObject.CompareTag("touch_turn") 
			 || other.gameObject.CompareTag("turnL") 
			 || other.gameObject.CompareTag("turnR"))
			{
				staytime = 0;
				bo_turn = true;
			}

			// Leaving the ground restores walking speed and moves the character back under
			// P_Player when it leaves a "Move" platform.
			if(other.gameObject.CompareTag("touch_walk"))
			{
				bo_onland = false;
				if(other.gameObject.name == "Move")
				{
					transform.parent = P_Player.transform;
				}
				P_speed_percent = P_speed_effect;
			}
		}
	}

	/// <summary>
	/// Death in Main_Challenge. With zero stars it sets bo_die false and raises GameOver, whose
	/// handler then plays the knockback. With stars it sets bo_die true, so GameOver's knockback is
	/// skipped and Update spawns P_Die instead. Both paths raise EnterDoor.
	/// </summary>
	private void Die()
	{
		S_staytime = 0;
		Skill_Stay.gameObject.SetActive(false);
		if(Star.star_getnum == 0)
		{
			bo_die = false;
			GameEventManager.TriggerGameOver();
		}
		else
		{
			EffectMusicController.Instance.Play(M_Touch_die,0.35f);
			bo_die = true;
		}
		GameEventManager.TriggerEnterDoor();
		PowerM.SetActive(false);
		CameraCtrl.bo_move = false;
		Time.timeScale = 1.0f;
		P_Control.SetActive(false);
		bo_alive = false;
		collider.isTrigger = false;
		flyVec.x = P_direction * -2;
		flyVec.y = 5;
		rigidbody.velocity = flyVec;
		rigidbody.useGravity = true;
		S_crasheffect.enabled = false;
		P_sprite.color = new Color(0, 0, 0, 1);
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;//凍結z座標
	}

	/// <summary>
	/// Each physics step rotates the character -5 degrees around Door_P and sets its velocity to
	/// the offset to the door, so 3 units away gives 3 units per second. It also issues a 2 s
	/// ease-in shrink to zero scale whose completion calls TriggerSuccess.
	/// </summary>
	private void Success()//成功
	{
		if(bo_success)
		{
			P_sprite.spriteId = P_ID + 1;
			transform.RotateAround(ChallengeLVCtrl.Door_P, Vector3.forward, -5);
			rigidbody.velocity = ChallengeLVCtrl.Door_P - transform.position;
			iTween.ScaleTo(gameObject, iTween.Hash(
                "scale", new Vector3(0, 0, 0),
				"time", 2f,
				"easetype", iTween.EaseType.easeInCubic,
				"oncompletetarget", gameObject,
				"oncomplete", "TriggerSuccess"));
		}
	}

	public void Stop()
	{
		rigidbody.velocity = Vector3.zero;
	}

	/// <summary>
	/// Clearing bo_success stops Success from running. OpenPrompt runs before the GameSuccess event
	/// is raised.
	/// </summary>
	private void TriggerSuccess()
	{
		iTween.Stop(gameObject);
		bo_success = false;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.velocity = Vector3.zero;
		OpenPrompt();
		GameEventManager.TriggerGameSuccess();
	}

	private void CheckTrail()
	{
		foreach(ParticleSystem ps in Trail)
		{
			ps.Stop();
		}
		// GetInt returns 0 when "Trail_Show" is missing, so the first trail plays.
		Trail[PlayerPrefs.GetInt("Trail_Show")].Play();
    }
    
    IEnumerator CheckPower()
	{
		PowerM.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		PowerM.SetActive(true);
	}
	
	/// <summary>
	/// Turns the character around as a touch_turn contact does and fades the shield over 0.5 s. The
	/// shield stays active during the fade, so another hit within 0.5 s restarts this coroutine
	/// instead of killing the character.
	/// </summary>
	IEnumerator shielddisappear()
	{
		bo_becatch = false;
		bo_turn = false;
		CSTransform.SetPositionX(transform, P_P.x - P_direction * 0.1f);
		GameEventManager.TriggerTurn();
        iTween.FadeTo(shield, 0, 0.5f);
		yield return new WaitForSeconds(0.1f);
		bo_turn = true;
		yield return new WaitForSeconds(0.4f);
		shield.SetActive(false);
	}
}
