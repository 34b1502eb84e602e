/*
 * Shows a numeric countdown. Each step lasts one full drain of a fill sprite, and when the count
 * reaches zero a message goes to each configured target. OnEnable calls Init, which sets the digit
 * sprite to numberStart. Update then drains backSprite.fillAmount by frame time. Each time the
 * fill empties it refills to 1 and the number drops by one.
 */
using UnityEngine;
using System.Collections.Generic;

public class CountDown : MonoBehaviour
{
    public UISprite backSprite;     //アルファ値が変わる方
    public UISprite numberSprite;   //数字変更用
    public int numberStart;   //数字開始の値（数字が変わる数）
    private int numberCurrent;  //現在の数字
    public GameObject frontObject;      //モンスター判定用(入ったら判定切れる)

    private bool countDownFlag = true;  //カウントダウン中かどうか
    public List<SendObject> sendObjects;
    [System.Serializable]
    public class SendObject
    {
        public GameObject sendObject;
        public string methodName;
        public string stringParam;
    }


    void Awake()
    {
    }

	void OnEnable(){
		Init();
	}

	public void Init(){
		if(!gameObject.activeSelf){
			gameObject.SetActive(true);
		}
		// Init leaves backSprite's fill as it is, so a restart continues from the current fill
		// level.
		numberCurrent=numberStart;
		countDownFlag=true;
		numberSprite.spriteName="num_"+numberCurrent;
	}

	public void End(){
		if(gameObject.activeSelf){
			gameObject.SetActive(false);
		}
	}

    void Update()
    {
        // With frontObject assigned, draining happens only while that object is inactive. The
        // empty-fill check below still runs either way.
        if (frontObject != null)
        {
            if (!frontObject.activeSelf && countDownFlag)
            {
                backSprite.fillAmount -= Time.deltaTime;
            }
        }
        else
        {
            if (countDownFlag)
            {
                backSprite.fillAmount -= Time.deltaTime;
            }
        }
        // A drain from 1 takes about one second, so with numberStart 3 the sprites go num_3,
        // num_2, num_1, num_0 over roughly three seconds.
        if (backSprite.fillAmount <= 0)
        {
            backSprite.fillAmount = 1;
            numberCurrent--;
            numberSprite.spriteName = "num_" + numberCurrent;

            if (numberCurrent == 0)
            {
                // Null targets are skipped, and DontRequireReceiver lets a target without the
                // named method pass silently.
                for (int i = 0; i < sendObjects.Count; i++)
                {
                    if (sendObjects[i].sendObject != null)
                    {
                        sendObjects[i].sendObject.SendMessage(sendObjects[i].methodName, sendObjects[i].stringParam, SendMessageOptions.DontRequireReceiver);
                    }
                }

            }
        }
    }

    /// <summary>
    /// Only Init sets the flag back to true, so the drain stays frozen until then.
    /// </summary>
    void CountDownStop()
    {
        countDownFlag = false;
    }

}
