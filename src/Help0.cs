/*
 * Runs the first tutorial step. On enable it resets the click hint, hides the next step and sets
 * the jump tip text, fully transparent, in the current language. When the game starts the text
 * fades in. When the player reaches this trigger the text fades out and, 1.5 seconds later, Help1
 * appears with occlusion tip 1.
 */
using UnityEngine;

public class Help0 : MonoBehaviour 
{
	public GameObject Click;
	public GameObject target;
    public TextMesh HelpT;
    public GameObject Help1;
	bool isInit;

	void OnEnable()
	{
        GameEventManager.GameStart += GameStart;
		Click.transform.localPosition = new Vector3(-3.3f, 0f, -2f);
        Help1.SetActive(false);
        HelpT.renderer.material.color = new Color(1, 1, 1, 0);
        if (LanguageCtrl.LanguageID == 0)
        {
            HelpT.text = "点击左屏跳跃到树枝上";
        }
        else
        {
            HelpT.text = "Press left screen to jump";
        }
		
		isInit = true;
	}

    void OnDisable()
    {
        GameEventManager.GameStart -= GameStart;
    }
	
	void HideOcclusion()
	{
		if(isInit)
		{
			isInit = false;
			SingletonBehaviour<Occlusion>.Instance.Hide();
		}
	}

    void GameStart()
    {
        Click.SetActive(false);
        iTween.FadeTo(HelpT.gameObject, 1, 0.8f);
        SingletonBehaviour<Occlusion>.Instance.Hide();
    }

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			// Turning this trigger's collider off makes it fire once, so ShowHelp1 is scheduled
			// only once per enable.
			collider.enabled = false;
            iTween.FadeTo(HelpT.gameObject, 0 , 1f);
			target.SetActive(false);
            Invoke("ShowHelp1", 1.5f);   
		}
	}
    void ShowHelp1()
    {
        Help1.SetActive(true);
        SingletonBehaviour<Occlusion>.Instance.Show(1);
    }
}
