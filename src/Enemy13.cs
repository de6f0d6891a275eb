/*
 * Drives an enemy that walks sideways, hops, dashes, reverses and pauses on random timers, and
 * reacts to tagged terrain such as water, webs, fountains, waterfalls, turn markers and hazards
 * through its trigger and collision callbacks. OnEnable resets it through Date_Initial, but it
 * only moves and thinks once the GameStart event sets bo_alive and enables its collider. Each
 * Update runs Date_Up for timers and walking, then advances the dash and pause timers, picks the
 * sprite frame from vertical speed and lets AICtrl choose the next action, while FixedUpdate
 * applies its own gravity. The *_percent fields are live multipliers that terrain callbacks lower
 * and exit callbacks restore from the *_effect values.
 */
using UnityEngine;
using System.Collections;

public class Enemy13 : MonoBehaviour
{
	public GameObject star;
    public ParticleSystem[] Trail;
    public ParticleSystem Skill_Stay;
    public GameObject shield;
    /// <summary>
    /// Read by Date_Initial to decide whether the shield starts shown.
    /// </summary>
    public bool bo_shield;
    public ParticleSystem Power, PSexplode;
    public GameObject Splash_in, Splash_out, DangerCollider;
    /// <summary>
    /// True for dangerTime seconds after a collision hit; while set, player dashes do no damage and
    /// Date_Up can switch DangerCollider on.
    /// </summary>
    private bool bo_danger;
    /// <summary>
    /// invincibleTime is the 0.5 s after a hit during which further hits are ignored and
    /// DangerCollider stays off; dangerTime is the length of the danger window.
    /// </summary>
    private float invincibleTime, dangerTime;
    public AudioClip M_in;
    public AudioClip M_out;
    public AudioClip M_Skill_crash;
    public AudioClip M_Skill_turn;
    public AudioClip M_Skill_stay;
    public AudioClip M_Fly;
    public AudioClip M_Touch_turn;
    public AudioClip M_Touch_die;
    public AudioClip M_Touch_land;
    public AudioClip M_BeHit;

	/// <summary>
	/// Scratch vectors filled field by field and then assigned to the scale, the velocity or the
	/// applied force.
	/// </summary>
	private Vector3 localScale, flyVec, forceVec, otherVec;														// 區域座標

	/// <summary>
	/// Set to 2 by SetEffect; OnCollisionStay takes Smooth * deltaTime off the speed multiplier per
	/// second of ground contact.
	/// </summary>
	public static float Smooth;																			// 平滑

	/// <summary>
	/// Its sign is used in every horizontal move and step-back; Turn and Skill_turn flip it
	/// together with the sprite's x scale.
	/// </summary>
	public int P_direction;																				// 前進方向(1右,-1左)
    /// <summary>
    /// Base value, normal multiplier and current multiplier; the same pattern is used for lift and
    /// gravity below.
    /// </summary>
    private float P_speed, P_speed_effect, P_speed_percent;													// 移動速度
    private float P_fly, P_fly_effect, P_fly_percent;                                                       // 飛行高度
    private float P_mass, P_mass_effect, P_mass_percent;													// 重力
	/// <summary>
	/// Base sprite frame; P_ID + 1 is the rising frame, and hits switch the base to 5 until the
	/// danger window ends.
	/// </summary>
	private int P_ID = 3;																					// 圖片編號
	private tk2dSprite P_sprite;																		// 敵人物件

	/// <summary>
	/// While either timer is above zero, walking in Date_Up and gravity in FixedUpdate are both
	/// suspended.
	/// </summary>
	private float S_crashtime, S_staytime;																// 原地暈時間
	private TrailRenderer S_crasheffect;																// 衝刺特效

	private Vector3 P_Scale;																			// 改變方向
	private RaycastHit hit;
	private bool bo_alive;                                                                              // 活著
    /// <summary>
    /// Counts down outside the danger window; at zero it turns on bo_stay.
    /// </summary>
    private float safeTime = 10;
    /// <summary>
    /// Position saved at the end of each Date_Up; the turn handlers step back from it by 0.1 before
    /// reversing.
    /// </summary>
    private Vector3 P_P;                                                                                // 位置
    /// <summary>
    /// Both cooldowns climb to 0.5 and the matching sounds play only above 0.2, which spaces
    /// repeated landing and bump sounds.
    /// </summary>
    private float CD_touch_walk;                                                                        // 碰地音效CD
    private float CD_touch_Untagged;                                                                    // 碰轉向音效CD

    private bool bo_onweb;                                                                              // 在蜘蛛網上
    private bool bo_inwater;                                                                            // 在水上
    private bool bo_fountain;                                                                           // 在噴泉上
    private bool bo_becatch;                                                                            // 被抓住
    private bool bo_turn;                                                                               // 轉向
    private bool bo_onland;                                                                             // 在地上
    /// <summary>
    /// In stay mode AICtrl favours Skill_stay, and stayNum makes each pause one second longer than
    /// the last.
    /// </summary>
    private bool bo_stay;
    private int stayNum;
    /// <summary>
    /// staytime accumulates time spent touching a turn marker; ActCD is the delay before the next
    /// AI action and ActID is its random roll.
    /// </summary>
    private float staytime, ActCD, ActID;

    private void Awake()
    {
        // Caches the sprite and zeroes the scratch vectors once; the per-spawn reset happens in
        // Date_Initial.
        iTween.Init(gameObject);
		P_sprite = GetComponent<tk2dSprite>();
		localScale = Vector3.zero;
		flyVec = Vector3.zero;
		forceVec = Vector3.zero;
		otherVec = Vector3.zero;
    }

	/// <summary>
	/// Resets every stat, flag and timer each time the object is enabled. Power.startSize serves as
	/// health: it starts at 0.3, each player hit takes off 0.1, and a hit that finds it at 0.1 or
	/// less kills the enemy. The collider is disabled and bo_alive cleared, so nothing moves or
	/// reacts until GameStart runs.
	/// </summary>
	private void Date_Initial ()																			// 初始資料
	{
        Power.startSize = 0.3f;
        Power.startColor = new Color(1, 1, 1, 1);
        Power.Play();
		P_speed = 3;
        P_fly = 4;
        P_mass = 10;
		P_speed_effect = 1;
        P_fly_effect = 1;
        P_mass_effect = 1;
		// P_Scale faces the sprite along P_direction, and the tween grows it to that scale over
		// 0.5 s.
		P_Scale = new Vector3(1 * P_direction,1,1);
		GetComponent<CapsuleCollider>().radius = 0.26f;
		GetComponent<CapsuleCollider>().height = 1f;

		iTween.ScaleTo(gameObject,P_Scale,0.5f);

        if (bo_shield)
        {
            iTween.FadeTo(shield, 1, 1);
            shield.SetActive(true);
        }
        else
        {
            shield.SetActive(false);
        }

		S_crasheffect = GetComponent<TrailRenderer>();
		transform.localEulerAngles = new Vector3(0, 0, 0);

		// Z position and all rotations are frozen and built-in gravity is off, because FixedUpdate
		// supplies its own downward force.
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		rigidbody.useGravity = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;

		P_sprite.color = new Color(1, 1, 1, 1);

		P_ID = 3;
        P_sprite.spriteId = P_ID;

		bo_alive = false;
		GetComponent<Collider>().enabled = false;

        bo_becatch = false;
        bo_onweb = false;
        bo_inwater = false;
        bo_fountain = false;
        bo_danger = false;
        safeTime = 10;
        bo_stay = false;
        stayNum = 0;

        S_crashtime = 0;
        S_staytime = 0;
		SetEffect();
        bo_turn = true;
        // The first AI action comes 0.5 to 1 s after enabling.
        ActCD = Random.Range(0.5f, 1);
	}

	/// <summary>
	/// Copies the normal multipliers into the live ones, so speed, lift and gravity start
	/// unmodified.
	/// </summary>
	private void SetEffect ()																				// 特殊設定(平滑值)
	{
		Smooth = 2;
        P_speed_percent = P_speed_effect;
        P_fly_percent = P_fly_effect;
        P_mass_percent = P_mass_effect;
	}

	/// <summary>
	/// Runs two alternating phases. Outside danger, safeTime counts down from 10 with
	/// DangerCollider kept off, then sets bo_stay. Inside danger, dangerTime counts down and
	/// DangerCollider turns on once invincibility has expired; when it runs out the enemy enters
	/// stay mode, returns to sprite 3 and a white Power effect, and safeTime restarts at 10.
	/// </summary>
	private void Date_Up ()																				// 不斷更新的資料
	{
        if (!bo_danger)
        {
            if (safeTime > 0) 
            {
                safeTime -= Time.deltaTime;
                DangerCollider.SetActive(false);
            }
            else
            {
                bo_stay = true;
            }
        }
        else
        {
            if (dangerTime > 0)
            {
                dangerTime -= Time.deltaTime;
                if (invincibleTime <= 0)
                {
                    DangerCollider.SetActive(true);
                }
            }
            else
            {
                bo_stay = true;
                P_ID = 3;
                Power.startColor = new Color(1, 1, 1, 1);
                bo_danger = false;
                safeTime = 10;
            }
        }
        if (invincibleTime > 0)
        {
            invincibleTime -= Time.deltaTime;
        }
        // Walks only when not dashing or paused; at speed 3, multiplier 1 and 0.02 s per frame the
        // enemy moves 0.06 units per frame in P_direction.
        if (S_crashtime <= 0 && S_staytime <= 0)
        {
            transform.Translate(P_speed * P_direction * P_speed_percent * Time.deltaTime, 0, 0);
		}

        // Cooldowns stop climbing at 0.5, which keeps them bounded while staying above the 0.2
        // threshold the sound checks use.
        if (CD_touch_walk < 0.5) CD_touch_walk += Time.deltaTime;
        if (CD_touch_Untagged < 0.5) CD_touch_Untagged += Time.deltaTime;

        P_P = transform.position;
	}

	#region 事件監聽
	/// <summary>
	/// Subscribes to game events, then resets state and restarts the trail, so a reused object
	/// starts fresh.
	/// </summary>
	void OnEnable ()
	{
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		GameEventManager.GameSuccess += GameSuccess;
		Date_Initial();
        CheckTrail();
	}

	/// <summary>
	/// Unsubscribes the handlers and stops any running tweens on this object.
	/// </summary>
	void OnDisable ()
	{
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
        GameEventManager.GameSuccess -= GameSuccess;
        iTween.Stop(gameObject);
        P_P = new Vector3(10, 10, 10);
	}

    /// <summary>
    /// Sets the camera speed to 2, clears Prop_Skill.skill, and turns on the collider and bo_alive,
    /// which lets Update, FixedUpdate and the alive branches of the callbacks run.
    /// </summary>
    void GameStart()
    {
        CameraCtrl.speed = 2;
        Prop_Skill.skill = 0;
		GetComponent<Collider>().enabled = true;
		bo_alive = true;
    }

	void GameOver ()
	{
	}

	void GameSuccess ()
	{

	}
	#endregion

	/// <summary>
	/// Ends any pause and dash and picks a hop for the current medium. In open air it restores the
	/// speed and lift multipliers and sets velocity straight up, 4 * 1 = 4 units/s. In water it
	/// applies a 0.8 upward impulse and keeps speed at 0.6 or more. On a web it uses the capped
	/// lift, 4 * 0.5 = 2 units/s.
	/// </summary>
	void Fly ()																							// 小敵飛
	{
        S_staytime = 0;
        if (!bo_onweb)
        {
            if (!bo_inwater)
            {
                P_speed_percent = P_speed_effect;
                P_fly_percent = P_fly_effect;
                flyVec.x = 0;
                flyVec.y = P_fly * P_fly_percent;
                rigidbody.velocity = flyVec;
            }
            else
            {
                if (P_speed_percent < 0.6f)
                {
                    P_speed_percent = 0.6f;
                }
                rigidbody.AddForce(new Vector3(0, 0.8f, 0), ForceMode.Impulse);
            }
        }
        else
        {
            flyVec.x = 0;
            P_speed_percent = P_speed_effect;
            flyVec.y = P_fly * P_fly_percent;
            rigidbody.velocity = flyVec;
        }
        bo_becatch = false;
		EffectMusicController.Instance.Play(M_Fly);
        S_crashtime = 0;
	}

    /// <summary>
    /// Reverses heading and mirrors the sprite by negating its x scale; Skill_turn does the same
    /// with a different sound.
    /// </summary>
    void Turn()
    {
        S_staytime = 0;
        EffectMusicController.Instance.Play(M_Touch_turn);
        P_direction *= -1;
        localScale.x = transform.localScale.x * -1;
        localScale.y = transform.localScale.y;
        localScale.z = 1;
        transform.localScale = localScale;
    }

	/// <summary>
	/// Starts a 0.15 s dash; Update then moves it 8 * P_direction units/s with the multiplier set
	/// to 1, about 1.2 units in total. Zeroing velocity and pausing gravity keep the dash level.
	/// </summary>
	void Skill_crash ()																					// 技能:衝刺
	{
        S_staytime = 0;
        bo_becatch = false;
		EffectMusicController.Instance.Play(M_Skill_crash);
		S_crashtime = 0.15f;
        rigidbody.velocity = Vector3.zero;
	}

	void Skill_turn ()																					// 技能:反彈
	{
        S_staytime = 0;
		EffectMusicController.Instance.Play(M_Skill_turn);
		P_direction *= -1;
		localScale.x = transform.localScale.x * -1;
		localScale.y = transform.localScale.y;
		localScale.z = 1;
		transform.localScale = localScale;
	}

	/// <summary>
	/// In stay mode each pause is one second longer than the last (3, 4, 5 s …) until a hit resets
	/// stayNum; otherwise every pause lasts 3 s.
	/// </summary>
	void Skill_stay ()																					// 技能:暫停
	{
		EffectMusicController.Instance.Play(M_Skill_stay, 1, 3);
		if(bo_stay)
        {
            S_staytime = 3 + stayNum * 1;
            stayNum += 1;
        }
        else
        {
            S_staytime = 3;
        }
	}

    /// <summary>
    /// Custom gravity of P_mass * P_mass_percent as an acceleration: 10 normally, 5 on a web, 25
    /// under an open waterfall. In water the multiplier turns negative, so the force points up;
    /// sinking at -3 gives +30 of buoyancy.
    /// </summary>
    void FixedUpdate ()                                                                                 // 原力
    {
        if (bo_alive)
        {
            if (S_crashtime <= 0 && S_staytime <= 0)
            {
                forceVec.y = -1 * P_mass_percent * P_mass;
                rigidbody.AddForce(forceVec, ForceMode.Acceleration);
            }
        }
    }

    /// <summary>
    /// Freezes the body completely for S_staytime seconds, then restores constraints with Z
    /// rotation left free.
    /// </summary>
    IEnumerator stay()
    {
        bo_becatch = false;
        rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        yield return new WaitForSeconds(S_staytime);
        rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
    }

	/// <summary>
	/// Order matters: Date_Up updates the timers and walks first, then the dash and pause timers
	/// advance, the sprite frame is chosen and AICtrl may start a new action for the next frame.
	/// </summary>
	void Update ()
	{
        if (bo_alive)
        {
            Date_Up();
            if (S_crashtime > 0)
            {
                S_crashtime -= Time.deltaTime;
                transform.Translate((8) * P_direction * P_speed_percent * Time.deltaTime, 0, 0);
                S_crasheffect.enabled = true;
                // Resetting the multiplier here means the first dash frame uses whatever the
                // multiplier was, and later frames use 1.
                P_speed_percent = 1;
            }
            else
            {
                S_crasheffect.enabled = false;
            }
			if (S_staytime > 0)
			{
                Skill_Stay.gameObject.SetActive(true);
                bo_becatch = false;
				S_staytime -= Time.deltaTime;
                // Velocity is zeroed every paused frame, which holds the enemy in place while
                // gravity is also suspended.
                rigidbody.velocity = Vector3.zero;
			}
			else 
			{
                Skill_Stay.gameObject.SetActive(false);
			}
			// Out of water the frame is left alone while an Enemy7 holds it, because OnTriggerStay
			// sets the held frame itself; in water the frame always follows vertical speed.
			if(!bo_inwater)
			{
                if (!bo_becatch)
                {
                    if (rigidbody.velocity.y > 0.01f)
                    {
                        P_sprite.spriteId = (P_ID + 1);
                    }
                    else if (rigidbody.velocity.y <= 0.01f)
                    {
                        P_sprite.spriteId = (P_ID);
                    }
                }
			}
            else
            {
                if (rigidbody.velocity.y > 0.01f)
                {
                    P_sprite.spriteId = (P_ID + 1);
                }
                else if (rigidbody.velocity.y <= 0.01f)
                {
                    P_sprite.spriteId = (P_ID);
                }
            }
            AICtrl();
        }
	}

    /// <summary>
    /// The sound and splash checks run before the bo_alive test, so they also fire for a dead
    /// enemy.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Untagged") && other.name != "Sprite0")
        {
            EffectMusicController.Instance.Play(M_Touch_turn);
        }
        if (other.CompareTag("Water"))
        {
            if (rigidbody.velocity.y < -2f)
            {
                EffectMusicController.Instance.Play(M_in);
                // The offset cancels the current height, so the splash always appears at world y =
                // -1.61; from y = 0.5 the offset is -2.11.
                Instantiate(Splash_in, transform.position + new Vector3(0, -1.61f - transform.position.y, -0.52f), Quaternion.identity);
            }
        }

		if (bo_alive)
		{
            // Touching a stopstay object, a turn marker, the player or another Enemy13 ends any
            // pause.
            if (other.name == "stopstay" || other.CompareTag("turnL") || other.CompareTag("turnR") || other.CompareTag("Player") || other.CompareTag("Enemy13"))
            {
                S_staytime = 0;
            }

            // The trigger version of a player hit shrinks Power and plays the burst, but unlike
            // the collision handlers it does not start the danger window, play the hit sound or
            // spawn a star.
            if (other.gameObject.CompareTag("Player") && PlayerCtrl.S_crashtime > 0 && !bo_danger)
            {
                if (Power.startSize > 0.1)
                {
                    if (invincibleTime <= 0)
                    {
                        invincibleTime = 0.5f;
                        Power.startSize -= 0.1f;
                        PSexplode.Play();
                    }
                }
                else
                {
                    ChallengeDoor.bo_open = true;
                    Die();
                }
            }

            // Steps 0.1 back against the heading before reversing, so from P_P.x = 5 heading right
            // the enemy lands at 4.9.
            if (other.CompareTag("touch_turn"))
            {
                bo_turn = false;
                CSTransform.SetPositionX(transform, P_P.x - P_direction * 0.1f);
                Turn();
            }
            // An active shield absorbs the hazard and is removed by shielddisappear; without one,
            // a hazard trigger kills only in the Main_Challenge scene.
            if (other.CompareTag("touch_die"))
            {
                if (shield.activeSelf)
                {
                    StartCoroutine("shielddisappear");
                }
                else if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge)
                {
                    Die();
                }
            }

            if (other.CompareTag("web"))
            {
                // Halves velocity once on entry; OnTriggerStay caps the multipliers while inside.
                rigidbody.velocity *= 0.5f;
            }
            
            // An Enemy7 can grab the enemy only when it is not paused; OnTriggerStay then carries
            // it.
            if (other.CompareTag("Enemy7") && S_staytime <= 0)
            {
                bo_becatch = true;
                rigidbody.velocity = Vector3.zero;
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        // Bump and landing sounds are throttled by their cooldowns, and the landing sound plays
        // only while falling and not already grounded.
        if (other.gameObject.CompareTag("Untagged") && CD_touch_Untagged > 0.2f)
        {
            CD_touch_Untagged = 0;
            EffectMusicController.Instance.Play(M_Touch_turn);
        }
        if (other.gameObject.CompareTag("touch_walk"))
        {
            if (rigidbody.velocity.y < 0 && !bo_onland && CD_touch_walk > 0.2f)
            {
                EffectMusicController.Instance.Play(M_Touch_land);
                CD_touch_walk = 0;
            }
        }
        if (bo_alive)
        {

            // A full collision hit removes 0.1 of Power, spawns a star, switches to the danger
            // sprite and red effect, leaves stay mode and starts a 10 s danger window in which
            // further dashes do nothing.
            if (other.gameObject.CompareTag("Player") && PlayerCtrl.S_crashtime > 0 && !bo_danger)
            {
                if (Power.startSize > 0.1f)
                {
                    if (invincibleTime <= 0)
                    {
                        invincibleTime = 0.5f;
                        Power.startSize -= 0.1f;
                        PSexplode.Play();
						EffectMusicController.Instance.Play(M_BeHit, 1);
						Instantiate(star, new Vector3(transform.position.x + 0.047f, transform.position.y + 0.488f, 0.01f), Quaternion.identity);
                        P_ID = 5;
                        bo_stay = false;
                        stayNum = 0;
                        Power.startColor = new Color(1, 0, 0, 1);
                        dangerTime = 10;
                        bo_danger = true;
                    }
                }
                else
                {
                    ChallengeDoor.bo_open = true;
                    Die();
                }
            }
            if (other.gameObject.CompareTag("Player"))
            {
                S_staytime = 0;
            }
            if (other.gameObject.CompareTag("touch_turn"))
            {
                bo_turn = false;
                CSTransform.SetPositionX(transform, P_P.x - P_direction * 0.1f);
                Turn();
            }
            // turnL reverses only an enemy moving right and turnR only one moving left, so these
            // markers act in one direction.
            if (other.gameObject.CompareTag("turnL") && P_direction > 0)
            {
                bo_turn = false;
                CSTransform.SetPositionX(transform, P_P.x - P_direction * 0.1f);
                Turn();
            }
            if (other.gameObject.CompareTag("turnR") && P_direction < 0)
            {
                bo_turn = false;
                CSTransform.SetPositionX(transform, P_P.x - P_direction * 0.1f);
                Turn();
            }
            // Unlike the trigger path, a hazard collision without a shield kills in any scene.
            if (other.gameObject.CompareTag("touch_die"))
            {
                if (shield.activeSelf)
                {

                    StartCoroutine("shielddisappear");
                }
                else
                {
                    Die();
                }
            }
            // Landing on ground not named "smooth" zeroes the speed multiplier, so the enemy
            // stands still until Fly or leaving the ground restores it.
            if (other.gameObject.CompareTag("touch_walk") && other.gameObject.name != "smooth")
            {
                bo_onland = true;
                P_speed_percent = 0;
            }
            // Slopes set velocity outright: heading right with both multipliers at 1 gives (1, -6)
            // on "down" and (1, 6) on "up".
            if (other.gameObject.CompareTag("down"))
            {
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
            // A dead enemy keeps its collider, so slopes still push it, at half the vertical
            // strength and against its last heading, for example (-1, -3).
            if (other.gameObject.CompareTag("down"))
            {
                flyVec.x = -P_direction * P_speed_percent;
                flyVec.y = -3 * P_mass_percent;
                rigidbody.velocity = flyVec;
            }
            if (other.gameObject.CompareTag("up"))
            {
                flyVec.x = -P_direction * P_speed_percent;
                flyVec.y = 3 * P_mass_percent;
                rigidbody.velocity = flyVec;
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Casts up to 10 units upward; the waterfall test reads the result to see whether an
        // Enemy9 is above.
        Physics.Raycast(transform.position, Vector3.up, out hit, 10);
		if (bo_alive)
		{
            // Under a waterfall gravity becomes 2.5 times normal (25) unless an Enemy9 is above,
            // in which case it stays normal.
            if (other.CompareTag("WaterFall"))
            {
                Physics.Raycast(transform.position, Vector3.up, out hit, 10);
                if (hit.transform != null && (hit.transform.name == "Enemy9" || hit.transform.name == "Enemy9(Clone)"))
                {
                    P_mass_percent = P_mass_effect;
                }
                else
                {
                    P_mass_percent = 2.5f;
                }
            }
            if (other.CompareTag("touch_turn"))
            {

                // After 0.2 s of continuous contact with a turn marker it steps back and turns
                // again; leaving the marker resets the timer.
                staytime += Time.deltaTime;
                if (staytime > 0.2f)
                {
                    staytime = 0;
                    bo_turn = false;
                    transform.position = new Vector3(P_P.x - P_direction * 0.1f, P_P.y, 0);
                    Turn();
                }
            }

            // Caps speed, lift and gravity at half while on a web, except during a dash or when
            // already stopped.
            if (other.CompareTag("web") && S_crashtime <= 0 && P_speed_percent != 0)
            {
                bo_onweb = true;
                if (P_speed_percent > 0.5f)
                {
                    P_speed_percent = 0.5f;
                }
                if (P_fly_percent > 0.5f)
                {
                    P_fly_percent = 0.5f;
                }
                if (P_mass_percent > 0.5f)
                {
                    P_mass_percent = 0.5f;
                }
            }
            // Water is ignored while in a fountain. Speed drains by one per second down to about
            // 0.1, lift is capped at 0.2, and gravity becomes the sinking speed (a negative
            // multiplier) or -0.1, which pushes upward.
            if (other.CompareTag("Water") && !bo_fountain)
            {
                bo_inwater = true;
				if(P_speed_percent > 0.1f)
				{
					P_speed_percent -= Time.deltaTime;
				}
                if (P_fly_percent > 0.2f)
                {
                    P_fly_percent = 0.2f;
                }
                if (rigidbody.velocity.y < -0.2f)
                {
                    P_mass_percent = rigidbody.velocity.y;
                }
                else
                {
                    P_mass_percent = -0.1f;
                }
            }
            // Like water but with a stronger -0.5 lift when not sinking, giving +5 of upward
            // force, and no lift cap.
            if (other.CompareTag("Fountain"))
            {
                bo_fountain = true;
                if (P_speed_percent > 0.1f)
                {
                    P_speed_percent -= Time.deltaTime;
                }
                if (rigidbody.velocity.y < -0.2f)
                {
                    P_mass_percent = rigidbody.velocity.y;
                }
                else
                {
                    P_mass_percent = -0.5f;
                }
            }
            // While held, the enemy is snapped 0.5 below the Enemy7 and pulled slightly toward the
            // camera on Z, with velocity zeroed each physics step.
            if (other.gameObject.CompareTag("Enemy7") && bo_becatch && S_staytime <= 0)
            {
                P_sprite.spriteId = P_ID + 1;
                rigidbody.velocity = Vector3.zero;
                transform.position = other.gameObject.transform.position;
                CSTransform.SetPositionY(transform, other.transform.position.y - 0.5f);
                CSTransform.SetPositionZ(transform, -0.00001f);
            }
        }
    }

    void OnCollisionStay(Collision other)
    {
        if (bo_alive)
        {
            // Repeating the hit check on contact lets a player who keeps dashing against the enemy
            // land another hit once invincibility and the danger window end.
            if (other.gameObject.CompareTag("Player") && PlayerCtrl.S_crashtime > 0 && !bo_danger)
            {
                if (Power.startSize > 0.1f)
                {
                    if (invincibleTime <= 0)
                    {
                        invincibleTime = 0.5f;
                        Power.startSize -= 0.1f;
                        PSexplode.Play();
						EffectMusicController.Instance.Play(M_BeHit, 1);
						Instantiate(star, new Vector3(transform.position.x + 0.047f, transform.position.y + 0.488f, 0.01f), Quaternion.identity);
                        P_ID = 5;
                        bo_stay = false;
                        stayNum = 0;
                        Power.startColor = new Color(1, 0, 0, 1);
                        dangerTime = 10;
                        bo_danger = true;
                    }
                }
                else
                {
                    ChallengeDoor.bo_open = true;
                    Die();
                }
            }
            // Ground friction: the multiplier falls by 2 per second, so on "smooth" ground a speed
            // multiplier of 1 reaches 0 in 0.5 s.
            if (other.gameObject.CompareTag("touch_walk") && P_speed_percent > 0)
            {
                P_speed_percent -= Smooth * Time.deltaTime;
            }
            if (other.gameObject.CompareTag("touch_turn"))
            {
                
                staytime += Time.deltaTime;
                if (staytime > 0.2f)
                {
                    staytime = 0;
                    bo_turn = false;
                    transform.position = new Vector3(P_P.x - P_direction * 0.1f, P_P.y, 0);
                    Turn();
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Water"))
        {
            // Exit splashes need an upward speed above 1.2 and always spawn at world y = -1.87.
            if (rigidbody.velocity.y > 1.2f)
            {
				EffectMusicController.Instance.Play(M_out);
				Instantiate(Splash_out, transform.position + new Vector3(0, -1.87f - transform.position.y, -0.52f), Quaternion.identity);
            }
        }
		
        // Each exit undoes what the matching stay or enter handler set, restoring the normal
        // multipliers or clearing the flag.
        if (bo_alive)
        {
            if (other.CompareTag("touch_turn"))
            {
                staytime = 0;
                bo_turn = true;
            }
            if (other.CompareTag("web"))
            {
                P_speed_percent = P_speed_effect;
                P_fly_percent = P_fly_effect;
                P_mass_percent = P_mass_effect;
                bo_onweb = false;
            }
            if (other.CompareTag("Water"))
            {
                P_mass_percent = P_mass_effect;
                bo_inwater = false;
            }
            if (other.CompareTag("Fountain"))
            {
                bo_fountain = false;
                P_mass_percent = P_mass_effect;
            }
            if (other.CompareTag("WaterFall"))
            {
                P_mass_percent = P_mass_effect;
            }
            if (other.CompareTag("Enemy7"))
            {
                bo_becatch = false;
            }
        }
    }

    /// <summary>
    /// Leaving a turn marker re-arms turning; leaving ground restores the normal speed multiplier.
    /// </summary>
    void OnCollisionExit(Collision other)
    {
        if (bo_alive)
        {
            if (other.gameObject.CompareTag("touch_turn") || other.gameObject.CompareTag("turnL") || other.gameObject.CompareTag("turnR"))
            {
                staytime = 0;
                bo_turn = true;
            }
            if (other.gameObject.CompareTag("touch_walk"))
            {
                bo_onland = false;
                P_speed_percent = P_speed_effect;
            }
        }
    }

	/// <summary>
	/// Stops the Power effect and camera, resets time scale, clears bo_alive so Update and
	/// FixedUpdate stop acting, then knocks the body back at (-2 * P_direction, 5) with real
	/// gravity, a black sprite and Z rotation freed so it can tumble.
	/// </summary>
	private void Die ()																					// 死亡
	{
		EffectMusicController.Instance.Play(M_Touch_die, 0.35f);
        Power.Stop();
        S_staytime = 0;
        Skill_Stay.gameObject.SetActive(false);
		CameraCtrl.bo_move = false;
		Time.timeScale = 1;
		bo_alive = false;
		flyVec.x = P_direction * -2;
		flyVec.y = 5;
		rigidbody.velocity = flyVec;
		rigidbody.useGravity = true;
		S_crasheffect.enabled = false;
        P_sprite.color = new Color(0, 0, 0, 1);
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
	}

    public void Stop()
    {
        rigidbody.velocity = Vector3.zero;
    }

    /// <summary>
    /// Stops every trail effect and plays only the first, so Trail needs at least one entry.
    /// </summary>
    void CheckTrail()
    {
        foreach (ParticleSystem tmp in Trail)
        {
            tmp.Stop();
        }
        Trail[0].Play();
    }

    /// <summary>
    /// Turns the enemy back from the hazard and fades the shield over 0.5 s; turning is re-armed
    /// after 0.1 s and the shield is hidden after 0.5 s in total.
    /// </summary>
    IEnumerator shielddisappear()
    {
        bo_becatch = false;
        bo_turn = false;
        CSTransform.SetPositionX(transform, P_P.x - P_direction * 0.1f);
        Turn();
        iTween.FadeTo(shield, 0, 0.5f);
        yield return new WaitForSeconds(0.1f);
        bo_turn = true;
        yield return new WaitForSeconds(0.4f);
        shield.SetActive(false);
    }

    /// <summary>
    /// ActCD counts down, but in stay mode it waits while a pause runs. On expiry a new 0.5 to 1 s
    /// delay is set and an integer from 0 to 99 is rolled. Normally 60% fly and 10% each turn,
    /// dash, pause or nothing; in stay mode 50% fly, 10% turn, 10% dash, 20% pause and 10% nothing.
    /// A roll of 65 turns normally but dashes in stay mode.
    /// </summary>
    void AICtrl()
    {
        if (ActCD > 0)
        {
            if (!bo_stay)
            {
                ActCD -= Time.deltaTime;
            }
            else if (S_staytime <= 0)
            {
                ActCD -= Time.deltaTime;
            }
        }
        else
        {
            ActCD = Random.Range(0.5f, 1);
            ActID = Random.Range(0, 100);
            if (!bo_stay)
            {
                if (ActID < 60)
                {
                    Fly();
                }
                else if (ActID < 70)
                {
                    Skill_turn();
                }
                else if (ActID < 80)
                {
                    Skill_crash();
                }
                else if (ActID < 90)
                {
                    Skill_stay();
                }
            }
            else
            {
                if (ActID < 50)
                {
                    Fly();
                }
                else if (ActID < 60)
                {
                    Skill_turn();
                }
                else if (ActID < 70)
                {
                    Skill_crash();
                }
                else if (ActID < 90)
                {
                    Skill_stay();
                }
            }
        }
    }
}
