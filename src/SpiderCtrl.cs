/*
 * Runs the spider boss scene: enabling resets the scene, places the player, spawns the boss at
 * (5,0,0) and hooks game events. Each frame it shows the score, spawns small spiders on a timer
 * and climbs a difficulty ladder by score band. Each BossLv step writes the static tuning values
 * below, which other scripts read; for example, Skill_stab reads stab_attackCD. Hard mode runs the
 * same bands with steps 4 to 10 instead of 1 to 7.
 */
using UnityEngine;

public class SpiderCtrl : MonoBehaviour {

    public Enemy7M spider;
    float spiderCD;
    float spidercd;
    bool bo_spide = false;
    public GameObject Player;
    public GameObject PlayerCtrl;
    public GameObject NoClick;
    public GameObject[] Prop;
    public Boss_Stage2 Boss_Spider;
    public tk2dTextMesh score;
    public GameObject Addscore;
    public GameObject Prompt;
    /// <summary>
    /// Index of the next ladder step. Each BossLv method increments it, so each step runs once per
    /// enable.
    /// </summary>
    int BossLv = 0;

    /// <summary>
    /// Static tuning shared with other scripts. BossLv1 writes these same starting values, which
    /// matters because statics keep whatever a previous run left in them.
    /// </summary>
    static public float per_web = 0;
    static public float per_bite = 45;
    static public float per_stab1 = 30, per_stab2 = 0;
    static public float AttactCD = 0, stab_attackCD = 0;
    static public bool bo_stab = false;

    static public bool bo_playanim = false;

    void Date_Initial()
    {
        Prompt.SetActive(false);
        BossLv = 0; 
        SceneCtrl.CurrentScene = SceneCtrl.SceneName.Main_Spider;
        PlayerCtrl.SetActive(true);
        Player.transform.position = new Vector3(-4.42f, 1.84f, 0.00001f);
        // With the intro animation, props stay hidden and NoClick blocks input for 10 seconds,
        // after which CanStart finishes setup.
        if (bo_playanim)
        {
            foreach (GameObject PP in Prop)
                PP.SetActive(false);
            NoClick.SetActive(true);
            Invoke("CanStart", 10f);
        }
        else
        {
            foreach (GameObject PP in Prop)
                PP.SetActive(true);
        }
    }

    private void OnEnable()
    {
        GameEventManager.GameOver += GameOver;
        GameEventManager.Boss_behurt += Boss_behurt;
        Date_Initial();
 
        Boss_Spider.Spawn(new Vector3(5, 0, 0));
    }

    private void OnDisable()
    {
        GameEventManager.GameOver -= GameOver;
        GameEventManager.Boss_behurt -= Boss_behurt;
        // Cancels a pending CanStart so it cannot fire after the scene is disabled.
        CancelInvoke("CanStart");
    }

    private void GameOver()
    {
        SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.End);
    }

    private void Boss_behurt()
    {
        Instantiate(Addscore, new Vector3(4.4f, 2, -1), Quaternion.identity);
    }

    /// <summary>
    /// Normal mode only unblocks input and shows the prompt, leaving props hidden. Hard mode skips
    /// the prompt and reaches the ClosePrompt end state directly.
    /// </summary>
    private void CanStart()
    {
        if (ButtonCtrl.bo_hard == false)
        {
            Prompt.SetActive(true);
            NoClick.SetActive(false);
        }
        else
        {
            foreach (GameObject PP in Prop)
                PP.SetActive(true);
            CameraCtrl.bo_move = true;

            NoClick.SetActive(false);
        } 
    }

    private void ClosePrompt()
    {
        Prompt.SetActive(false);
        foreach (GameObject PP in Prop)
            PP.SetActive(true);
        CameraCtrl.bo_move = true;
    }

    private void Update ()
    {
        if (DateCtrl.Score > 0)
            score.text = DateCtrl.Score.ToString();
        else
            score.text = string.Empty;

        // When spidercd reaches 0 or below, it is reset to spiderCD and a spider drops from y 4.5
        // at a random x in -3.2..2.2. At BossLv3, for example, that is one spider every 20
        // seconds.
        if (bo_spide)
        {
            if (spidercd > 0)
                spidercd -= Time.deltaTime;
            else
            {
                spidercd = spiderCD;
                spider.Spawn(new Vector3(Random.Range(-3.2f, 2.2f), 4.5f, 0));
            }
        }
        // Score bands are 50 wide, and a band's step runs only when BossLv equals the band index,
        // so steps run in order and once each. For example, at score 60, band 1 sees BossLv 1 and
        // calls BossLv2. That sets BossLv to 2, so later frames do nothing until the score reaches
        // 100.
        if (ButtonCtrl.bo_hard == false)
        {
            if (DateCtrl.Score < 50)
            {
                if (BossLv == 0)
                    BossLv1();
            }
            else if (DateCtrl.Score < 100)
            {
                if (BossLv == 1)
                    BossLv2();
            }
            else if (DateCtrl.Score < 150)
            {
                if (BossLv == 2)
                    BossLv3();
            }
            else if (DateCtrl.Score < 200)
            {
                if (BossLv == 3)
                    BossLv4();
            }
            else if (DateCtrl.Score < 250)
            {
                if (BossLv == 4)
                    BossLv5();
            }
            else if (DateCtrl.Score < 300)
            {
                if (BossLv == 5)
                    BossLv6();
            }
            else
            {
                if (BossLv == 6)
                    BossLv7();
            }
        }
        else
        {
            // Hard mode uses the same bands and BossLv checks but calls steps three levels higher:
            // BossLv4 at band 0, up to BossLv10 at 300 and above.
            if (DateCtrl.Score < 50)
                {
                    if (BossLv == 0)
                        BossLv4();
                }
                else if (DateCtrl.Score < 100)
                {
                    if (BossLv == 1)
                        BossLv5();
                }
                else if (DateCtrl.Score < 150)
                {
                    if (BossLv == 2)
                        BossLv6();
                }
                else if (DateCtrl.Score < 200)
                {
                    if (BossLv == 3)
                        BossLv7();
                }
                else if (DateCtrl.Score < 250)
                {
                    if (BossLv == 4)
                        BossLv8();
                }
                else if (DateCtrl.Score < 300)
                {
                    if (BossLv == 5)
                        BossLv9();
                }
                else
                {
                    if (BossLv == 6)
                        BossLv10();
                }
        }
    }

    /// <summary>
    /// Baseline step, with spider spawning and bo_stab off.
    /// </summary>
    private void BossLv1()
    {
        AttactCD = 3;
        per_web = 0;
        per_bite = 45;
        per_stab1 = 30;
        per_stab2 = 0;
        bo_spide = false;
        bo_stab = false;
        BossLv++;
    }

    private void BossLv2()
    {
        AttactCD = 3;
        per_web = 10;
        per_bite = 50;
        per_stab1 = 30;
        per_stab2 = 5;
        bo_spide = false;
        bo_stab = false;
        BossLv++;
    }

    /// <summary>
    /// First step to turn on spider spawning, every 20 seconds.
    /// </summary>
    private void BossLv3()
    {
        AttactCD = 2.5f;
        per_web = 15;
        per_bite = 55;
        per_stab1 = 35;
        per_stab2 = 10;
        bo_spide = true;
        spiderCD = 20;
        bo_stab = false;
        BossLv++;
    }

    private void BossLv4()
    {
        AttactCD = 2.5f;
        per_web = 20;
        per_bite = 60;
        per_stab1 = 35;
        per_stab2 = 15;
        bo_spide = true;
        spiderCD = 18;
        bo_stab = false;
        BossLv++;
    }

    /// <summary>
    /// First step to set bo_stab, with stab_attackCD 12, which Skill_stab turns into a 12 to 18
    /// second cooldown.
    /// </summary>
    private void BossLv5()
    {
        AttactCD = 2;
        per_web = 0;
        per_bite = 65;
        per_stab1 = 40;
        per_stab2 = 20;
        bo_spide = true;
        spiderCD = 17;
        bo_stab = true;
        stab_attackCD = 12;
        BossLv++;
    }

    private void BossLv6()
    {
        AttactCD = 2;
        per_web = 25;
        per_bite = 70;
        per_stab1 = 40;
        per_stab2 = 25;
        bo_spide = true;
        spiderCD = 16;
        bo_stab = true;
        stab_attackCD = 10;
        BossLv++;
    }

    private void BossLv7()
    {
        AttactCD = 1.5f;
        per_web = 30;
        per_bite = 75;
        per_stab1 = 45;
        per_stab2 = 35;
        bo_spide = true;
        spiderCD = 15;
        bo_stab = true;
        stab_attackCD = 8;
        BossLv++;
    }

    private void BossLv8()
    {
        AttactCD = 1.5f;
        per_web = 35;
        per_bite = 80;
        per_stab1 = 45;
        per_stab2 = 50;
        bo_spide = true;
        spiderCD = 14;
        bo_stab = true;
        stab_attackCD = 7;
        BossLv++;
    }

    private void BossLv9()
    {
        AttactCD = 1;
        per_web = 40;
        per_bite = 85;
        per_stab1 = 50;
        per_stab2 = 65;
        bo_spide = true;
        spiderCD = 12;
        bo_stab = true;
        stab_attackCD = 6;
        BossLv++;
    }

    /// <summary>
    /// Last step. BossLv becomes 7, which no band checks, so these values hold for the rest of the
    /// run.
    /// </summary>
    private void BossLv10()
    {
        AttactCD = 1;
        per_web = 50;
        per_bite = 90;
        per_stab1 = 50;
        per_stab2 = 80;
        bo_spide = true;
        spiderCD = 10;
        bo_stab = true;
        stab_attackCD = 5;
        BossLv++;
    }
}
