/*
 * Runs one round of the passenger-ferrying game. Start copies the ship's sprite and stats from
 * BgmAudioManager, builds one seat slot per seat, spawns a random stage with one navigation marker
 * per planet, and fades the screen in. Once StartCheck is set, Update counts TimeCount down and
 * starts the drop coroutine when the controller's FreeMove turns false. At zero it shows the
 * result panel and saves coins and the best score. ScoreAndGem adds rewards and combo, SlotUpdate
 * copies PassengerList into the seats, and pausing works through Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class GameManager_Script : MonoBehaviour
{ 
    public BgmAudioManager_Script BgmAudioManager;
	public EffectAudioManager_Script EffectAudioManager;
	private XmlParsing_Script Parser = new XmlParsing_Script();

	//인 게임 행성
	public Planet_Script[] PlanetList;

    //스테이지 체크.
    public int StageCheck;

    public GameController_Script Controller;

    //승객 데이터
    public List<PassengerData> PassengerList = new List<PassengerData>();
    //행성 네비 리스트
    public List<GameObject> NaviList = new List<GameObject>();

    //인 게임 UI
    //스코어
    public Text ScoreText;
    //획득 젬
    public Text GemText;
    //남은 시간(퍼센트)
    public Text TimeText;

    /// <summary>
    /// Combo counter: 5 or more switches the music, shows the multiplier text and selects a
    /// ComboVarList entry through ReturnComboList.
    /// </summary>
    public int ComboCheck;

    public int Score;
    public int Gem;
    public Image StartTimeImg;
    /// <summary>
    /// Remaining round time, starting at 100 and shown as a percentage by TimeUpdate; it decreases
    /// by scaled delta time, so it freezes while timeScale is 0.
    /// </summary>
    public float TimeCount = 100;
    /// <summary>
    /// While true, Update starts one PassengerDrop run as soon as FreeMove is false, then clears
    /// this flag so the coroutine is not started again every frame.
    /// </summary>
    public bool DropCheck = true;
    //탑승객 드랍 체크
    public float DropTimeCheck = 0.5f;
    
    public Text ComboText;
    public Text VarText;
    public Text StateText;
    /// <summary>
    /// Seconds of combo text left; while positive, Update shows the combo lines, and at zero or
    /// below it blanks all three texts.
    /// </summary>
    public float ComboTextTime;
    public GameObject ResultUi;
    public Text ResultScoreText;
    public Text ResultGemText;
    public GameObject  Warning30s;
    public bool CrashCoverCheck = false;

    public Sprite[] PlanetImg;
    public Sprite[] ShipImg;

    public GameObject PadeOutPanel;

    public bool ComboStat;

    public bool StartCheck = false; //게임 시작

    public float StartTime;
    /// <summary>
    /// Unscaled duration of the last frame, measured with realtimeSinceStartup so it keeps
    /// advancing while timeScale is 0.
    /// </summary>
    public float RealTime;

    private float MoveSoundTimer;


    //승객 슬롯
    public int MaxPassengerSeat;
    public List<PassengerSlot_Script> SlotList = new List<PassengerSlot_Script>();
	public GameObject[] OutSideCover;

    void Start()
    {
        PadeOutPanel.SetActive(true);

		// These lookups must run before the ship setup below, which reads sprite index, speeds and
		// seat count from BgmAudioManager.
		BgmAudioManager = GameObject.Find("BgmAudioManager").GetComponent<BgmAudioManager_Script>();
        EffectAudioManager = GameObject.Find("EffectAudioManager").GetComponent<EffectAudioManager_Script>();


        ShipImg = Resources.LoadAll<Sprite>("Texture/Object/ShipObject/Ship_Img");

		
        BgmAudioManager.PlayBgm(BgmAudioManager.BgmList[1]);
		Controller.Ship.GetComponent<SpriteRenderer>().sprite = ShipImg[BgmAudioManager.ShipImgNum];

		Controller.ShipMoveSpeed = BgmAudioManager.ShipSpeed;
		Controller.ShipRotateSpeed = BgmAudioManager.ShipSteering;
		Controller.ShipOrbitRotateSpeed = BgmAudioManager.ShipOrbitSteering;
		// Sets how many slots are created here and how many SlotUpdate walks through.
		MaxPassengerSeat = BgmAudioManager.ShipSeat;

        //생성할 좌석 개수.
        for (int i = 0; i < MaxPassengerSeat; i++)
        {

            //좌석 생성.
            GameObject SlotPrefab = Resources.Load("Prefab/Slot") as GameObject;
            GameObject Slot = Instantiate(SlotPrefab) as GameObject;

            //좌석 위치
            Slot.transform.parent = GameObject.Find("Passenger_Slot").transform;
            // Slots sit in one row, 95 local units apart: seat 0 at x 0, seat 2 at x 190.
            Slot.transform.localPosition = new Vector2(i * 95, 0);

            //좌석 초기화
            Slot.GetComponent<PassengerSlot_Script>().DataReset();

            SlotList.Add(Slot.GetComponent<PassengerSlot_Script>());

        }

        StartCoroutine(GameStartPadeIn());
        //스테이지 선택
        int randomNum = UnityEngine.Random.Range(1, 6);
        GameObject stagePrefab = Resources.Load("Prefab/Stage/Stage_0" + randomNum) as GameObject;
        GameObject stage = Instantiate(stagePrefab) as GameObject;
        stage.transform.parent = GameObject.Find("Sprite").transform;

        StageCheck = randomNum;

        // The result screen sets timeScale to 0 and a scene reload keeps that value, so a new
        // round has to restore it here.
        Time.timeScale = 1;

        StartTime = Time.realtimeSinceStartup;

        PlanetImg = Resources.LoadAll<Sprite>("Texture/Object/Planet/Planet_Img");

        //행성 로드 

        PlanetList = GameObject.Find("Stage_0" + StageCheck + "(Clone)").GetComponentsInChildren<Planet_Script>();

        //네비게이션 생성
        for (int i = 0; i < PlanetList.Length; i++)
        {

            GameObject NaviPrefab = Resources.Load("Prefab/Navi") as GameObject;
            GameObject Navi = Instantiate(NaviPrefab) as GameObject;
            NaviList.Add(Navi);

            Navi.transform.parent = GameObject.Find("Navigation").transform;
            Navi.GetComponent<Navigation_Script>().PlanetPos = PlanetList[i].gameObject.transform;
            Navi.GetComponent<Navigation_Script>().PlanetType = PlanetList[i].PlanetType;

            // The planet's PlanetType doubles as the index into the loaded planet sprites.
            Navi.GetComponent<Navigation_Script>().PlanetImg.GetComponent<Image>().sprite = PlanetImg[Navi.GetComponent<Navigation_Script>().PlanetType];

        }

		UiUpdate();
        EffectAudioManager.PlaySoundOneShot(EffectAudioManager.EffectSoundList[9]);


		OutSideCover = GameObject.FindGameObjectsWithTag("OutSideCover");

		for(int i = 0 ; i < OutSideCover.Length ; i++)
		{
			OutSideCover[i].AddComponent<OutSideCover_Script>();
		}
		
    }

    void Update()
    {

        // Measures the time since the previous Update and then moves StartTime forward, so
        // RealTime holds a single frame's duration.
        RealTime = Time.realtimeSinceStartup - StartTime;
        StartTime = Time.realtimeSinceStartup;

        //카운트 다운.

        if (StartCheck)
        {

            if (TimeCount <= 0)
            {
                TimeCount = 0;
                ResultUi.SetActive(true);
                // Because timeScale is set to 0 just after, this block runs only on the first
                // frame the timer hits zero, so coins and the score are saved once.
                if (Time.timeScale == 1)
                {
                    EffectAudioManager.PlaySoundOneShot(EffectAudioManager.EffectSoundList[7]);
                    BgmAudioManager.UserValData.Coin += Gem;
                    // The stored score is only replaced when this round's score is higher.
                    if(BgmAudioManager.UserValData.Score < Score)
                    {
                        BgmAudioManager.UserValData.Score = Score;
                    }
					BgmAudioManager.UserValData.LastUseShip = BgmAudioManager.ShipImgNum; 
                    Parser.Save_UserValData(BgmAudioManager.UserValData);
                }
                Time.timeScale = 0;
                ResultScoreText.text = Convert.ToString(Score);
                ResultGemText.text = Convert.ToString(Gem);
            }
            if (Controller.FreeMove == false && DropCheck)
            {
                StartCoroutine(PassengerDrop());
                
                DropCheck = false;
            }

            if (ComboTextTime > 0)
            {
                ComboTextTime -= Time.deltaTime;
                if (ComboCheck >= 5)
                {
                    ComboText.text = ComboCheck + " combo!!";
                    // Both texts read the ComboVarList entry for the current tier; at 25 combo
                    // ReturnComboList gives 3.
                    VarText.text = "x " + Controller.ComboVarList[ReturnComboList()].ScoreVar;
                    StateText.text = Controller.ComboVarList[ReturnComboList()].State;

                }else
                {
                    ComboText.text = ComboCheck + " combo!!";
                }

            }
            else
            {
                ComboText.text = string.Empty;
                VarText.text = string.Empty;
                StateText.text = string.Empty;
            }

            // The warning shows during the last 10 units of TimeCount and is hidden once the
            // result screen has stopped time.
            if (TimeCount <= 10 && Time.timeScale == 1)
            {
                Warning30s.SetActive(true);
            }else
            {
                Warning30s.SetActive(false);
            }

            TimeCount -= Time.deltaTime;

            TimeUpdate();

        }

        // Plays the moving sound about once per second of scaled time; the timer starts at 0, so
        // it sounds on the first frame.
        if(MoveSoundTimer <= 0)
        {
            EffectAudioManager.PlaySoundOneShot(EffectAudioManager.EffectSoundList[3]);
            MoveSoundTimer = 1f;
        }else
        {
            MoveSoundTimer -= Time.deltaTime;
        }

        if (ComboCheck >= 5)
        {
            // Comparing against the current clip keeps PlayBgm from being called every frame while
            // the combo tier stays the same.
            if(BgmAudioManager.Audio.clip != BgmAudioManager.BgmList[2])
            {
                BgmAudioManager.PlayBgm(BgmAudioManager.BgmList[2]);
            }
            
        }else
        {
            if (BgmAudioManager.Audio.clip != BgmAudioManager.BgmList[1])
            {
                BgmAudioManager.PlayBgm(BgmAudioManager.BgmList[1]);
            }
        }

        // ComboStat makes the combo sound play only on the first frame the combo reaches 5.
        if(ComboStat == false && ComboCheck >= 5)
        {
            EffectAudioManager.PlaySoundOneShot(EffectAudioManager.EffectSoundList[11]);
            ComboStat = true;
        }

        // GetKey is true on every frame the key is held; SettingBtn skips opening when a popup
        // already exists.
        if (Input.GetKey(KeyCode.Escape))
        {
            SettingBtn();
        }

     }

    public void TimeUpdate()
    {
        // Convert.ToInt32 rounds to the nearest integer with ties to even, so 42.6 shows "43%" and
        // 10.5 shows "10%".
        TimeText.text = Convert.ToString(Convert.ToInt32(TimeCount)) + "%";
    }

    public void UiUpdate()
    {

        GemText.text = Convert.ToString(Gem);
        ScoreText.text = Convert.ToString(Score);
    }

    /// <summary>
    /// Maps the combo count to a tier index for ComboVarList: below 5 gives 0, 5 to 9 gives 1, 10
    /// to 19 gives 2, 20 to 39 gives 3, 40 to 79 gives 4, 80 to 159 gives 5 and 160 or more gives
    /// 6.
    /// </summary>
    public int ReturnComboList()
    {
        int i = 0;

        if(ComboCheck >= 160) {

            i = 6;
        }

        else if (ComboCheck >= 80)
        {

            i = 5;
        }
        else if (ComboCheck >= 40)
        {

            i = 4;
        }
        else if (ComboCheck >= 20)
        {

            i = 3;
        }
        else if (ComboCheck >= 10)
        {

            i = 2;
        }
        else if (ComboCheck >= 5)
        {

            i = 1;
        }
        else if (ComboCheck < 5)
        {

            i = 0;
        }

        return i;
    }

    /// <summary>
    /// Pays out for one delivery by the straight-line distance between the two planets. Tier 1 adds
    /// score and 1 combo. Any other tier adds the same score, 2 combo and gems, and each reward
    /// gets its own pop-up.
    /// </summary>
    public void ScoreAndGem(Transform StartPlanet, GameObject CrashPlanet, int PassengerTier)
    {
        // The multiplier is read before the combo is raised below. For example, distance 3.2 with
        // ScoreVar 1.5 gives 3.2 * 10 * 1.5 = 48 points.
        int price = Convert.ToInt32(Vector2.Distance(StartPlanet.transform.position, CrashPlanet.transform.position) * 10 * Controller.ComboVarList[ReturnComboList()].ScoreVar);

        // Gems are the distance rounded to the nearest integer, so 3.2 gives 3.
        int gem = Convert.ToInt32(Vector2.Distance(StartPlanet.transform.position, CrashPlanet.transform.position));


        if (PassengerTier == 1)
        {
            Score += price;
            ComboCheck++;
            GameObject InstantTextPrefab = Resources.Load("Prefab/InstantText") as GameObject;
            GameObject InstantText = Instantiate(InstantTextPrefab) as GameObject;
            InstantText.transform.parent = GameObject.Find("Score").transform;
            // The pop-up is parented under the "Score" object and offset to its right, and it
            // shows the points just earned.
            InstantText.transform.localPosition = new Vector2(100, 0);
            InstantText.GetComponent<RectTransform>().sizeDelta = new Vector2(112f, 100f);
            InstantText.GetComponent<InstantText_Script>().TextVal = price;
   
        }
        else
        {
            Score += price;
            ComboCheck += 2;
            GameObject InstantTextPrefab = Resources.Load("Prefab/InstantText") as GameObject;
            GameObject InstantText = Instantiate(InstantTextPrefab) as GameObject;
            InstantText.transform.parent = GameObject.Find("Score").transform;
            InstantText.transform.localPosition = new Vector2(100, 0);
            InstantText.GetComponent<RectTransform>().sizeDelta = new Vector2(112f, 100f);
            InstantText.GetComponent<InstantText_Script>().TextVal = price;



            GetItemText(2, gem);

            Gem += gem;

            GameObject GemTextPrefab = Resources.Load("Prefab/InstantText") as GameObject;
            GameObject GemText = Instantiate(GemTextPrefab) as GameObject;
            GemText.transform.parent = GameObject.Find("Gem").transform;
            GemText.transform.localPosition = new Vector2(231, 0);
            GemText.GetComponent<RectTransform>().sizeDelta = new Vector2(112f, 37f);
            GemText.GetComponent<InstantText_Script>().TextVal = gem;

        }
        UiUpdate();
    }

    public void ReStartBtn()
    {
        EffectAudioManager.PlaySoundOneShot(EffectAudioManager.EffectSoundList[1]);
        Application.LoadLevel("InGame_Scene");
    }

    public void MoveHomeBtn()
    {
        EffectAudioManager.PlaySoundOneShot(EffectAudioManager.EffectSoundList[1]);
        Application.LoadLevel("Only_Lobby_Scene");
    }

    /// <summary>
    /// Seats take passengers in list order. Seats beyond the list's length are only reset, and
    /// passengers beyond MaxPassengerSeat get no seat.
    /// </summary>
    public void SlotUpdate()
    {
        for (int i = 0; i < MaxPassengerSeat; i++)
        {
            if (i < PassengerList.Count)
            {
                SlotList[i].DataReset();
                SlotList[i].Data = PassengerList[i];
                SlotList[i].DataSetting();
            }
            else
            {
                SlotList[i].DataReset();
            }
        }
    }

    public void SettingBtn()
    {
        // Checks for the clone's name so repeated presses, such as a held Escape key, never stack
        // popups.
        if (!GameObject.Find("Setting_Pop-Up(Clone)"))
        {
            EffectAudioManager.PlaySoundOneShot(EffectAudioManager.EffectSoundList[1]);
            GameObject SettingPop_Up = Resources.Load("Prefab/Setting_Pop-Up") as GameObject;
            GameObject SettingPop_UpObject = Instantiate(SettingPop_Up) as GameObject;
            SettingPop_UpObject.transform.parent = GameObject.Find("In-Game_UI").transform;
            SettingPop_UpObject.transform.localPosition = new Vector3(0, 0, 0);
            SettingPop_UpObject.transform.localScale = new Vector3(1, 1, 1);
        }


    }

    public void GetItemText(int ItemType, int Val)
    {

        GameObject getItemPrefab = Resources.Load("Prefab/GetItem") as GameObject;
        GameObject getItem = Instantiate(getItemPrefab) as GameObject;
        getItem.transform.parent = GameObject.Find("TextPack").transform;
        getItem.GetComponent<GetItemText_Script>().GetSetting(ItemType, Val);
        getItem.transform.localPosition = new Vector2(0, 0);

    }
    IEnumerator GameStartPadeIn()
    {

        yield return new WaitForSeconds(0.1f);
        // Each step lowers alpha by 0.255, so from full black it takes four steps, about 0.01 s
        // apart, before the loop ends and the panel is hidden.
        while (PadeOutPanel.GetComponent<Image>().color.a >= 0)
        {
            PadeOutPanel.GetComponent<Image>().color = new Color(0f, 0f, 0f, PadeOutPanel.GetComponent<Image>().color.a - 0.255f);
            yield return new WaitForSeconds(0.01f);
        }
        PadeOutPanel.SetActive(false);


    }

    /// <summary>
    /// Unloads every passenger whose type matches the planet just reached, one every 0.5 s,
    /// spawning a stripped-down passenger at the ship that PassengerDrop_Script takes over.
    /// </summary>
    IEnumerator PassengerDrop()
    {

        for (int i = 0; i < PassengerList.Count; i++)
        {

            if(PassengerList[i].PassengerType == Controller.CrashPlanet.GetComponent<Planet_Script>().PlanetType)
            {
                GameObject prefab = Resources.Load("Prefab/Passenger") as GameObject;
                GameObject DropPassenger = Instantiate(prefab) as GameObject;

                // The spawned copy only needs the visuals, so its own script and physics parts are
                // removed before the drop script is added.
                Destroy(DropPassenger.GetComponent<Passenger_Script>());
                Destroy(DropPassenger.GetComponent<Rigidbody2D>());
                Destroy(DropPassenger.GetComponent<CircleCollider2D>());

                DropPassenger.transform.position = Controller.Ship.transform.position;

                DropPassenger.AddComponent<PassengerDrop_Script>();

                DropPassenger.GetComponent<PassengerDrop_Script>().Manager = gameObject.GetComponent<GameManager_Script>();
                DropPassenger.GetComponent<PassengerDrop_Script>().Data = PassengerList[i];
                DropPassenger.GetComponent<PassengerDrop_Script>().CrashPlanet = Controller.CrashPlanet;
                // After the removal the seats are refreshed, and i is reset so the loop restarts
                // from index 0 of the shortened list. The list is therefore rescanned from the
                // start until no match remains.
                PassengerList.RemoveAt(i);
                SlotUpdate();
                i = -1;
                yield return new WaitForSeconds(0.5f);

            }
            

        }   
        yield return 0;
    }

    
}
