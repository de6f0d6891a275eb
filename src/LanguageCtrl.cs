/*
 * Switches the UI between Chinese and English by toggling GameObject arrays: for the chosen
 * language every object in its five arrays is activated, and every object in the other language's
 * five arrays is deactivated. The choice lives in the static LanguageID and Language fields, so
 * all instances and any other class that reads them share it. Each enabled instance reapplies the
 * choice when GameEventManager.TriggerCheckLanguage is raised, and the Z and X keys switch to
 * Chinese or English at runtime.
 */
using UnityEngine;

public class LanguageCtrl : MonoBehaviour
{
    public GameObject[] Chinese;
    public GameObject[] English;
    public GameObject[] Chinese2;
    public GameObject[] English2;
    public GameObject[] Chinese3;
    public GameObject[] English3;
    public GameObject[] Chinese4;
    public GameObject[] English4;
    public GameObject[] Chinese5;
    public GameObject[] English5;

    /// <summary>
    /// CheckLanguage treats 1 as English and every other value as Chinese; Language holds "en" for
    /// English and an empty string for Chinese.
    /// </summary>
    public static int LanguageID;
    public static string Language;
    /// <summary>
    /// Awake runs before OnEnable subscribes to the event, so the layout is applied here by a
    /// direct call.
    /// </summary>
    void Awake()
    {
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            LanguageID = 0;
            Language = string.Empty;
        }
        else
        {
            LanguageID = 1;
            Language = "en";
        }
            LanguageID = 0;
            Language = string.Empty;
        CheckLanguage();
    }

    void OnEnable()
    {
        GameEventManager.CheckLanguage += CheckLanguage;
    }

    void OnDisable()
    {
        GameEventManager.CheckLanguage -= CheckLanguage;
    }

    /// <summary>
    /// Every enabled instance sees the key press in its own Update, so all of them switch without
    /// the event being raised.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z))
        {
            LanguageID = 0;
            Language = string.Empty;
            CheckLanguage();
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            LanguageID = 1;
            Language = "en";
            CheckLanguage();
        }
    }

    /// <summary>
    /// A null entry in any array throws here and stops the remaining toggles.
    /// </summary>
    void CheckLanguage()
    {
        if (LanguageID == 1)
        {
            foreach (GameObject gb in Chinese)
            {
                gb.SetActive(false);
            }
            foreach (GameObject gb in Chinese2)
            {
                gb.SetActive(false);
            }
            foreach (GameObject gb in Chinese3)
            {
                gb.SetActive(false);
            }
            foreach (GameObject gb in Chinese4)
            {
                gb.SetActive(false);
            }
            foreach (GameObject gb in Chinese5)
            {
                gb.SetActive(false);
            }
            foreach (GameObject gb in English)
            {
                gb.SetActive(true);
            }
            foreach (GameObject gb in English2)
            {
                gb.SetActive(true);
            }
            foreach (GameObject gb in English3)
            {
                gb.SetActive(true);
            }
            foreach (GameObject gb in English4)
            {
                gb.SetActive(true);
            }
            foreach (GameObject gb in English5)
            {
                gb.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject gb in Chinese)
            {
                gb.SetActive(true);
            }
            foreach (GameObject gb in Chinese2)
            {
                gb.SetActive(true);
            }
            foreach (GameObject gb in Chinese3)
            {
                gb.SetActive(true);
            }
            foreach (GameObject gb in Chinese4)
            {
                gb.SetActive(true);
            }
            foreach (GameObject gb in Chinese5)
            {
                gb.SetActive(true);
            }
            foreach (GameObject gb in English)
            {
                gb.SetActive(false);
            }
            foreach (GameObject gb in English2)
            {
                gb.SetActive(false);
            }
            foreach (GameObject gb in English3)
            {
                gb.SetActive(false);
            }
            foreach (GameObject gb in English4)
            {
                gb.SetActive(false);
            }
            foreach (GameObject gb in English5)
            {
                gb.SetActive(false);
            }
        }
    }
}
