/*
 * Runs the thistle scene. It pools six Thistle_All prefabs, resets the scene on enable, and places
 * a score pickup on alternating sides at each Appear_Score event. After GameStart, Update picks a
 * stage from the score band every frame; a stage sets thorn counts and Thistle_LV and spawns
 * another thistle while Thistle_num is under its cap. Hard mode starts at harder stages, shortens
 * Enemy5_cd faster and pulses a darkening overlay through the ToNight and ToWhite loop.
 */
using UnityEngine;

public class ThistleCtrl : MonoBehaviour {
    public GameObject Player;
    public GameObject PlayerCtrl;
    public GameObject Thistle_6;
    public GameObject Night;
    public GameObject Enemy5_E;
    /// <summary>
    /// Static, read by other scripts; Update rewrites it every frame from the score band.
    /// </summary>
    static public float Enemy5_cd = 0;
    public Score score;
    public tk2dTextMesh Thistle_scoreT;
    public Thistle_All Thistle1;
    public Thistle_All Thistle2;
    public Thistle_All Thistle3;
    public Thistle_All Thistle4;
    public Thistle_All Thistle5;
    public Thistle_All Thistle6;

    static public int P_direction = 0;
    static public int Thistle_LV = 0;
    bool bo_start = false;
    /// <summary>
    /// Holds ±4, and its sign flips on every Appear_Score.
    /// </summary>
    int Coin_CloverX = 0;
    static public int Thistle_num = 0;
    static public int Thistle_Style = 0;
    Vector3 Thistle_P;
    /// <summary>
    /// Peak overlay alpha for the night pulse, raised by score band in hard mode.
    /// </summary>
    float black = 0;

    private void Awake()
    {
        Thistle_Style = 0;
        Thistle1.CreatePool();
        Thistle2.CreatePool();
        Thistle3.CreatePool();
        Thistle4.CreatePool();
        Thistle5.CreatePool();
        Thistle6.CreatePool();
        iTween.Init(Thistle_6);
        for (int i = 0; i < 3; i++)
        {
            Thistle1.Spawn(new Vector3(10, 10, 10));
            Thistle2.Spawn(new Vector3(10, 10, 10));
            Thistle3.Spawn(new Vector3(10, 10, 10));
            Thistle4.Spawn(new Vector3(10, 10, 10));
            Thistle5.Spawn(new Vector3(10, 10, 10));
            Thistle6.Spawn(new Vector3(10, 10, 10));
        }
        // Zeroed after the warm-up spawns, so the stage caps start from zero whatever those spawns
        // did to it.
        Thistle_num = 0;
    }

    private void Date_Initial()
    {
        SceneCtrl.CurrentScene = SceneCtrl.SceneName.Main_Thistle;
        PlayerCtrl.SetActive(true);
        bo_start = false;
        Player.transform.position = new Vector3(-2f, 0.2f, 0.00001f);
        Thistle_6.transform.position = new Vector3(-2, 0, 0);
        Thistle_LV = 1;
        // Set to 4 so that the Appear_Score call in OnEnable flips it to -4. The first pickup goes
        // at x -4, the next at 4, and so on.
        Coin_CloverX = 4;
        Thistle_scoreT.text = string.Empty;
        Thistle_num = 0;

        CameraCtrl.bo_move = true;
        Night.renderer.material.color = new Color(0, 0, 0, 0);
        Enemy5_E.SetActive(false);
    }

    private void Date_Up()
    {
        if (bo_start)
        {
            if (DateCtrl.Score > 0)
                Thistle_scoreT.text = DateCtrl.Score.ToString();
            else
                Thistle_scoreT.text = string.Empty;
        }
    }

    void OnEnable()
    {
        GameEventManager.Appear_Score += Appear_Score;
        GameEventManager.GameStart += GameStart;
        GameEventManager.GameOver += GameOver;
 
        Date_Initial();
        Appear_Score();
        // Places one style-4 thistle at x 1..3, y 4, before play starts.
        Thistle_Appear(2, 4);
    }

    void OnDisable()
    {
        GameEventManager.Appear_Score -= Appear_Score;
        GameEventManager.GameStart -= GameStart;
        GameEventManager.GameOver -= GameOver;
        // Stops tweens on Thistle_6 and the Night loop, since ToNight and ToWhite call each other
        // with no end of their own.
        iTween.Stop(Thistle_6);
        iTween.Stop(Night);
    }

    private void Appear_Score()
    {
        Coin_CloverX = Coin_CloverX * -1;
        float ScorePositionY = Random.Range(-1.6f, 2.6f);

        score.Spawn(new Vector3(Coin_CloverX, ScorePositionY, 0.001f));
    }

    private void GameStart()
    {
        bo_start = true;
        // Thistle_6 moves down by 4 units at 1 unit per second.
        iTween.MoveAdd(Thistle_6, iTween.Hash("y", -4, "speed", 1, "easetype", iTween.EaseType.linear));

        // Hard mode starts the overlay at alpha 0.3 and enables Enemy5_E at once; normal mode
        // enables it only when the score reaches 50.
        if (ButtonCtrl.bo_hard == true)
        {
            black = 0.3f;
            ToNight();
            Enemy5_E.SetActive(true);
        }
    }

    private void GameOver()
    {
        bo_start = false;
        SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.End);
    }

    private void Update ()
    {
        Date_Up();

        // Unlike SpiderCtrl's one-shot steps, the band's stage runs every frame. Its values are
        // rewritten each time, and a thistle spawns whenever the live count is below the cap.
        if (bo_start)
        {
            if (ButtonCtrl.bo_hard == false)
            {
                if (DateCtrl.Score < 50)
                    Stage1();
                else if (DateCtrl.Score < 100)
                {
                    Enemy5_E.SetActive(true);
                    Enemy5_cd = 10;
                    Stage2();
                }
                else if (DateCtrl.Score < 150)
                {
                    Enemy5_cd = 9;
                    Stage3();
                }
                else if (DateCtrl.Score < 200)
                {
                    Enemy5_cd = 8;
                    Stage4();
                }
                else if (DateCtrl.Score < 250)
                {
                    Enemy5_cd = 7;
                    Stage5();
                }
                else if (DateCtrl.Score < 300)
                {
                    Enemy5_cd = 6;
                    Stage6();
                }
                else
                {
                    Enemy5_cd = 5;
                    Stage7();
                }
            }
            else
            {
                if (DateCtrl.Score < 50)
                {
                    Enemy5_cd = 7;
                    Stage3();
                }
                else if (DateCtrl.Score < 100)
                {
                    Enemy5_cd = 6;
                    // black is read only when ToNight starts a fade, so a raised level shows on
                    // the next pulse.
                    black = 0.5f;
                    Stage4();
                }
                else if (DateCtrl.Score < 150)
                {
                    Enemy5_cd = 5;
                    black = 0.6f;
                    Stage5();
                }
                else if (DateCtrl.Score < 200)
                {
                    Enemy5_cd = 4;
                    black = 0.7f;
                    Stage6();
                }
                else if (DateCtrl.Score < 250)
                {
                    Enemy5_cd = 3;
                    black = 0.8f;
                    Stage7();
                }
                else if (DateCtrl.Score < 300)
                {
                    Enemy5_cd = 2;
                    black = 0.9f;
                    Stage7();
                }
                else
                {
                    Enemy5_cd = 1;
                    black = 1;
                    Stage7();
                }
            }
        }
    }

    /// <summary>
    /// Every stage draws a position from 0..5 and a style of Random.Range(4,6) minus
    /// 3*Random.Range(0,2), giving 4, 5, 1 or 2, so styles 3 and 6 never come from a stage. Odd
    /// stages cap the live count at 2; even stages and Stage7 cap it at 3.
    /// </summary>
    private void Stage1()
    {
        Thistle_LV = 1;
        Thistle_left.ThornL_n = 3;
        Thistle_right.ThornR_n = 3;
        if (Thistle_num < 2)
            Thistle_Appear(Random.Range(0, 6), Random.Range(4, 6) - 3 * Random.Range(0, 2));
    }

    private void Stage2()
    {
        Thistle_LV = 1;
        // Re-rolled every frame, giving 3 or 4 each time.
        Thistle_left.ThornL_n = Random.Range(3, 5);
        Thistle_right.ThornR_n = Random.Range(3, 5);

        if (Thistle_num < 3)
            Thistle_Appear(Random.Range(0, 6), Random.Range(4, 6) - 3 * Random.Range(0, 2));
    }

    private void Stage3()
    {
        Thistle_LV = 2;
        Thistle_left.ThornL_n = 4;
        Thistle_right.ThornR_n = 4;

        if (Thistle_num < 2)
            Thistle_Appear(Random.Range(0, 6), Random.Range(4, 6) - 3 * Random.Range(0, 2));
    }

    private void Stage4()
    {
        Thistle_LV = 2;
        Thistle_left.ThornL_n = Random.Range(4, 6);
        Thistle_right.ThornR_n = Random.Range(4, 6);
 
        if (Thistle_num < 3)
            Thistle_Appear(Random.Range(0, 6), Random.Range(4, 6) - 3 * Random.Range(0, 2));
    }

    private void Stage5()
    {
        Thistle_LV = 3;
        Thistle_left.ThornL_n = 5;
        Thistle_right.ThornR_n = 5;

        if (Thistle_num < 2)
            Thistle_Appear(Random.Range(0, 6), Random.Range(4, 6) - 3 * Random.Range(0, 2));
    }

    private void Stage6()
    {
        Thistle_LV = 3;
        Thistle_left.ThornL_n = Random.Range(5, 7);
        // The right side stays at 5 from here on while the left rises.
        Thistle_right.ThornR_n = 5;

        if (Thistle_num < 3)
            Thistle_Appear(Random.Range(0, 6), Random.Range(4, 6) - 3 * Random.Range(0, 2));
    }

    private void Stage7()
    {
        Thistle_LV = 3;
        Thistle_left.ThornL_n = 6;
        Thistle_right.ThornR_n = 5;

        if (Thistle_num < 3)
            Thistle_Appear(Random.Range(0, 6), Random.Range(4, 6) - 3 * Random.Range(0, 2));
    }

    /// <summary>
    /// Pa chooses a third of the width (x -3..-1, -1..1 or 1..3) at the top (y 4, cases 0-2) or the
    /// bottom (y -4, cases 3-5). Tst picks the prefab and is stored in Thistle_Style first. A Pa
    /// outside 0..5 reuses the last position, and a Tst outside 1..6 spawns nothing.
    /// </summary>
    private void Thistle_Appear(int Pa, int Tst)
    {
        Thistle_Style = Tst;

        switch (Pa)
        {
            case 0:
                Thistle_P = new Vector3(Random.Range(-3f, -1f), 4, 0);
                break;
            case 1:
                Thistle_P = new Vector3(Random.Range(-1f, 1f), 4, 0);
                break;
            case 2:
                Thistle_P = new Vector3(Random.Range(1f, 3f), 4, 0);
                break;
            case 3:
                Thistle_P = new Vector3(Random.Range(-3f, -1f), -4, 0);
                break;
            case 4:
                Thistle_P = new Vector3(Random.Range(-1f, 1f), -4, 0);
                break;
            case 5:
                Thistle_P = new Vector3(Random.Range(1f, 3f), -4, 0);
                break;
        }

        switch (Tst)
        {
            case 1:
                Thistle1.Spawn(Thistle_P);
                break;
            case 2:
                Thistle2.Spawn(Thistle_P);
                break;
            case 3:
                Thistle3.Spawn(Thistle_P);
                break;
            case 4:
                Thistle4.Spawn(Thistle_P);
                break;
            case 5:
                // Style 5 keeps its side but starts further out, at y 7 or -7.
                Thistle_P = new Vector3(Thistle_P.x, (Thistle_P.y > 0) ? 7 : -7, 0);
                Thistle5.Spawn(Thistle_P);
                break;
            case 6:
                Thistle6.Spawn(Thistle_P);
                break;
        }
    }

    /// <summary>
    /// Fades Night up to black at speed 3, then hands over to ToWhite.
    /// </summary>
    private void ToNight()
    {
        iTween.FadeTo(Night, iTween.Hash(
            "alpha",black,
            "speed",3f,
            "easetype", iTween.EaseType.easeOutCubic,
            "oncompletetarget", gameObject,
            "oncomplete", "ToWhite"));
    }

    /// <summary>
    /// Fades back to a random 50 to 75 percent of black over 3 seconds, then calls ToNight. With
    /// black at 0.3, the dip lands between 0.15 and 0.225.
    /// </summary>
    private void ToWhite()
    {
        iTween.FadeTo(Night, iTween.Hash(
             "alpha", Random.Range(black * 0.5f, black * 0.75f),
             "time", 3f,
             "easetype", iTween.EaseType.linear,
             "oncompletetarget", gameObject,
             "oncomplete", "ToNight"));
    }

}
