/*
 * Drives a lobby reward-ad button from the stored last reward time. Each frame the button is shown
 * bright with an effect once more than 15 minutes have passed, or faded with a countdown
 * otherwise. The popup opens only when a rewarded video is ready and the cooldown is over.
 * Confirming shows the ad, and its callback grants the reward.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class UnityAds_Script : MonoBehaviour
{
    public LobbyManager_Script Manager;
    public GameObject m_gObjEventButton;	// 버튼 GameObject	

    // 콜백
    ShowResult m_eResult;                       // 광고 확인 후 돌아온 결과를 전달받을 임시 변수	
    private bool m_bClicked;                    // 보상형 동영상, 광고보기 버튼 호출여부 	
    private int m_nClickCount;

    private ShowOptions m_cShowOptions = new ShowOptions();
    public Text BtnText;

    public GameObject RewardAdPopUp;
    public GameObject EffectImg;

    public Image RewardAdBtn;

    // Use this for initialization
    void Awake()
    {
        // The manager must be found here before Update reads its last reward time.
        Manager = GameObject.Find("Main Camera").GetComponent<LobbyManager_Script>();
        // Initialize 함수로 Unity Ads 초기화
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        // This is set once, so every Show call below reports back to OnAdsShowResultCallBack.
        m_cShowOptions.resultCallback = OnAdsShowResultCallBack;
    }

    void Update()
    {
        // At exactly 15 minutes neither branch runs, so the button keeps its previous look.
        if ((System.DateTime.Now - Manager.UserValData.LastRewardTime).TotalMinutes > 15)
        {
            BtnText.color = new Color(241f / 255f, 203f / 255f, 75f / 255f, 1f);
            RewardAdBtn.color = new Color(1f, 1f, 1f, 1f);
            EffectImg.SetActive(true);
            BtnText.text = "획득 가능!!";
        }
        else if ((System.DateTime.Now - Manager.UserValData.LastRewardTime).TotalMinutes < 15)
        {
            BtnText.color = new Color(241f / 255f, 203f / 255f, 75f / 255f, 0.5f);
            RewardAdBtn.color = new Color(1f, 1f, 1f, 0.5f);
            EffectImg.SetActive(false);
            BtnTextSet();
        }
    }


    public void BtnTextSet()
    {
        int CoolTime = 15;        //클릭 후 카운트 15분은 첫번째 Min하고 분이 같기때문에 -1분을 하고 매 초 결과는 마이너스가된으로 60을 더해줘서 돌아가게함 
        // Seconds is only the 0-59 part of the elapsed time; the minutes part is read separately.
        int SecondNowTime = (System.DateTime.Now - Manager.UserValData.LastRewardTime).Seconds;
        if (SecondNowTime > 0)
        {
            CoolTime--;
            CoolTime -= (System.DateTime.Now - Manager.UserValData.LastRewardTime).Minutes;
            // Above 50 seconds the remaining seconds have one digit, so a zero is padded: 3 min 55
            // s elapsed gives 11:05, while 3 min 20 s gives 11:40.
            if (SecondNowTime > 50)
            {
                BtnText.text = CoolTime + ":0" + (60 - SecondNowTime);
            }
            else
            {
                BtnText.text = CoolTime + ":" + (60 - SecondNowTime);
            }
        }
        else if (SecondNowTime == 0)
        {
            // On a whole minute no minute is borrowed, so 5 min 0 s elapsed gives 10:00.
            CoolTime -= (System.DateTime.Now - Manager.UserValData.LastRewardTime).Minutes;
            BtnText.text = CoolTime + ":00";
        }
    }

    //광화문대통령 팝업에서 광고보기 버튼을 클릭했을시 Event
    public void ClickAdsPopUpBtn()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            if ((System.DateTime.Now - Manager.UserValData.LastRewardTime).TotalMinutes > 15)
            {
                RewardAdPopUp.SetActive(true);
            }
            else
                RewardAdPopUp.SetActive(false);
        }
        else
            RewardAdPopUp.SetActive(false);

    }

    public void NoBtn()
    {
        RewardAdPopUp.SetActive(false);
    }


    //실제 광고 뷰어에 진입
    public void OnClickButton()
    {
        RewardAdPopUp.SetActive(false);
        m_bClicked = true;
        m_nClickCount++;

        Advertisement.Show("rewardedVideo", m_cShowOptions);
    }

    //광고를 보고 난 결과값을 체크해서 광고를 완료했을시 Success에서 보상 지급
    private void OnAdsShowResultCallBack(ShowResult _result)
    {
        m_eResult = _result;
        // Only a finished video grants the reward; other results grant nothing, but the click flag
        // is still cleared.
        if (_result == ShowResult.Finished)
        {
            Manager.AdsResult();
        }
        m_bClicked = false;
    }
}
