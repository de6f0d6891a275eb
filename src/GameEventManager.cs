/// <summary>
/// A static hub that lets game objects signal each other without holding references to one another.
/// Notifications without data are events of the GameEvent delegate, while notifications carrying a
/// float or an int are plain Action fields. Each one has a matching Trigger method that invokes it
/// only when at least one handler is attached, so raising a notification nobody listens to does
/// nothing instead of throwing. Listeners such as LanguageCtrl and Leaf attach in OnEnable and
/// detach in OnDisable, so only enabled components react.
/// </summary>
public static class GameEventManager
{
    #region 委托
    /// <summary>
    /// Shared signature for every notification without data: handlers take no arguments and return
    /// nothing, so no result can flow back to the code that triggers it.
    /// </summary>
    public delegate void GameEvent();

    //游戏开始
    public static event GameEvent GameStart;
    public static event GameEvent GameRestart;

    //游戏结束
    public static event GameEvent GameOver;
    //游戏成功
    public static event GameEvent GameSuccess;

    //清理
    public static event GameEvent ClearAll;
    public static event GameEvent CheckDate;
    public static event GameEvent CheckLvBt;
    #endregion

    /// <summary>
    /// Because these use the event keyword, only this class can raise them, so other code must go
    /// through the matching Trigger method and may only add or remove handlers with += and -=.
    /// </summary>
    public static event GameEvent CheckNum;
    public static event GameEvent CheckReward;
    public static event GameEvent CheckAchieve;
    public static event GameEvent CheckLanguage;
    public static event GameEvent Fly;
    public static event GameEvent Turn;
    public static event GameEvent Appear_Score;
    public static event GameEvent GetProp;
    public static event GameEvent EnterDoor;
    public static event GameEvent Relive;
    public static event GameEvent Skill_crash;
    public static event GameEvent Skill_turn;
    public static event GameEvent Skill_stay;
    public static event GameEvent Boss_behurt;
    public static event GameEvent Boss_attack1;
    public static event GameEvent Boss_attack2;
    public static event GameEvent CheckSkill;

    /// <summary>
    /// Unlike the events, these are public Action fields, so any class can invoke them directly or
    /// assign them with =, which would drop every handler already attached; subscribe with += and
    /// -= instead.
    /// </summary>
    public static System.Action<float> CameraShake;
    public static System.Action<float> CheckIcon;
    public static System.Action<float> CheckFly;
    public static System.Action<int> PageMove;
    public static System.Action<int> CheckPlayer;
    public static System.Action<int> CheckPlayerAll;
    //触发器
    public static void TriggerGameStart()
    {
        // Invoking a delegate with no handlers would throw, so each Trigger checks for null first;
        // handlers then run in the order they were added, and an exception in one stops the rest.
        if (GameStart != null)
        {
            GameStart();
        }
    }

    public static void TriggerGameRestart()
    {
        if (GameRestart != null)
        {
            GameRestart();
        }
    }

    public static void TriggerGameOver()
    {
        if (GameOver != null)
        {
            GameOver();
        }
    }

    public static void TriggerGameSuccess()
    {
        if (GameSuccess != null)
        {
            GameSuccess();
        }
    }



    public static void TriggerClearAll()
    {
        if (ClearAll != null)
        {
            ClearAll();
        }
    }

    public static void TriggerCheckDate()
    {
        if (CheckDate != null)
        {
            CheckDate();
        }
    }

    public static void TriggerCheckLvBt()
    {
        if (CheckLvBt != null)
        {
            CheckLvBt();
        }
    }

    public static void TriggerEnterDoor()
    {
        if (EnterDoor != null)
        {
            EnterDoor();
        }
    }

    /// <summary>
    /// Leaf handles this by restarting its random animation countdown.
    /// </summary>
    public static void TriggerRelive()
    {
        if (Relive != null)
        {
            Relive();
        }
    }

    /// <summary>
    /// GiftPackage raises this right after it changes DateCtrl counters, so listeners can react to
    /// the new values.
    /// </summary>
    public static void TriggerCheckNum()
    {
        if (CheckNum != null)
        {
            CheckNum();
        }
    }

    public static void TriggerCheckSkill()
    {
        if (CheckSkill != null)
        {
            CheckSkill();
        }
    }

    /// <summary>
    /// The value reaches every handler unchanged; nothing here checks or clamps it.
    /// </summary>
    public static void TriggerCheckIcon(float value)
    {
        if (CheckIcon != null)
        {
            CheckIcon(value);
        }
    }

    public static void TriggerCheckFly(float value)
    {
        if (CheckFly != null)
        {
            CheckFly(value);
        }
    }

    public static void TriggerPageMove(int value)
    {
        if (PageMove != null)
        {
            PageMove(value);
        }
    }

    public static void TriggerCheckPlayer(int value)
    {
        if (CheckPlayer != null)
        {
            CheckPlayer(value);
        }
    }

    public static void TriggerCheckPlayerAll(int value)
    {
        if (CheckPlayerAll != null)
        {
            CheckPlayerAll(value);
        }
    }


    public static void TriggerCheckReward()
    {
        if (CheckReward != null)
        {
            CheckReward();
        }
    }


    public static void TriggerCheckAchieve()
    {
        if (CheckAchieve != null)
        {
            CheckAchieve();
        }
    }

    /// <summary>
    /// Each enabled LanguageCtrl responds by reapplying which Chinese and English objects are
    /// active.
    /// </summary>
    public static void TriggerCheckLanguage()
    {
        if (CheckLanguage != null)
        {
            CheckLanguage();
        }
    }

    public static void TriggerFly()
    {
        if (Fly != null)
        {
            Fly();
        }
    }

    public static void TriggerTurn()
    {
        if (Turn != null)
        {
            Turn();
        }
    }

    public static void TriggerAppear_Score()
    {
        if (Appear_Score != null)
        {
            Appear_Score();
        }
    }

    public static void TriggerGetProp()
    {
        if (GetProp != null)
        {
            GetProp();
        }
    }

    public static void TriggerSkill_crash()
    {
        if (Skill_crash != null)
        {
            Skill_crash();
        }
    }

    public static void TriggerSkill_turn()
    {
        if (Skill_turn != null)
        {
            Skill_turn();
        }
    }

    public static void TriggerSkill_stay()
    {
        if (Skill_stay != null)
        {
            Skill_stay();
        }
    }

    public static void TriggerBoss_behurt()
    {
        if (Boss_behurt != null)
        {
            Boss_behurt();
        }
    }

    public static void TriggerBoss_attack1()
    {
        if (Boss_attack1 != null)
        {
            Boss_attack1();
        }
    }

    public static void TriggerBoss_attack2()
    {
        if (Boss_attack2 != null)
        {
            Boss_attack2();
        }
    }

    /// <summary>
    /// The float is forwarded unchanged; what it means is decided only by the subscribed handlers.
    /// </summary>
    public static void TriggerCameraShake(float t)
    {
        if (CameraShake != null)
        {
            CameraShake(t);
        }
    }


}
