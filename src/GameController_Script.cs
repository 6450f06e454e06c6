/*
 * Drives the ship. During a three-second countdown it swaps the count sprites while the ship
 * drifts upward. After that it marks the game as started, and the ship either steers freely by
 * joystick or is held in orbit around CrashPlanet. Speeds are base values times the combo entry
 * picked by Manager.ReturnComboList() and are recomputed every frame, so ComboVarSetting must fill
 * the list first. FixedUpdate turns the computed speed into rigidbody velocity, and ShipEscape
 * returns the ship from orbit to free movement.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class GameController_Script : MonoBehaviour
{
    public GameObject Ship;
    public GameObject Front;
    public GameObject Core;

    public GameManager_Script Manager;
    public JoyStick_Script Joystick;


    public float ShipMoveSpeed = 2.5f;
    public float ShipRotateSpeed = 70f;
    public float ShipOrbitRotateSpeed;
    public GameObject CrashPlanet;

    public bool FreeMove = true;
    /// <summary>
    /// Countdown in seconds. While it is above zero the ship can't be steered and the count images
    /// are shown.
    /// </summary>
    private float StartTimeCheck = 3f;
    public Rigidbody2D Rb;

    public float RotateSpeed;
    public float MoveSpeed;
    public float OrbitRotateSpeed;

    public Vector2 Movement;

    /// <summary>
    /// Indexed by Manager.ReturnComboList(). Start fills it with seven entries, indices 0 to 6.
    /// </summary>
    public List<ComboVar> ComboVarList = new List<ComboVar>();

    public bool FixCoverCrash = false;

    /// <summary>
    /// Set to 1 by ShipEscape, then drained each frame while it is not negative.
    /// </summary>
    public float ClashTime;
    /// <summary>
    /// Multiplier for move and orbit speed: 1.5 while FieldSpeedItemTime remains, otherwise 1.
    /// </summary>
    public float FieldSpeedItem = 1f;
    public float FieldSpeedItemTime;

    // Use this for initialization
    void Start()
    {

        // Must run before MoveSpeedCalculate, which indexes this list.
        ComboVarSetting();
        Rb = Ship.GetComponent<Rigidbody2D>();
        MoveSpeedCalculate();

        Ship.transform.position = new Vector3(GameObject.Find("Warp_Gate").transform.position.x, GameObject.Find("Warp_Gate").transform.position.y - 0.8f, 0f);


    }

    // Update is called once per frame
    void Update()
    {

        if (ClashTime >= 0)
        {
            ClashTime -= Time.deltaTime;
        }
        if (StartTimeCheck <= 0)
        {
            Manager.StartCheck = true;
            // The warp gate background is removed on the first started frame where it still
            // exists.
            if (GameObject.Find("Warp_Gate_Background"))
            {
                Destroy(GameObject.Find("Warp_Gate_Background"));
            }
            // Recomputed every frame, so combo changes, FixCoverCrash and the speed item take
            // effect at once.
            MoveSpeedCalculate();


            if (FreeMove == true)
            {
                // A positive joystick direction turns the ship counterclockwise about Z at
                // RotateSpeed degrees per second, and a negative one turns it clockwise. Zero
                // keeps the heading.
                if (Joystick.Direction > 0)
                {

                    Ship.transform.Rotate(Vector3.forward * Time.deltaTime * RotateSpeed);

                }
                else if (Joystick.Direction < 0)
                {
                    Ship.transform.Rotate(Vector3.back * Time.deltaTime * RotateSpeed);
                }
                else
                {
                }
            }
            else
            {
                // Hides the navigation marker at the same index as the orbited planet, because
                // PlanetList and NaviList are paired by index.
                for (int i = 0; i < Manager.PlanetList.Length; i++)
                {

                    if (Manager.PlanetList[i].gameObject == CrashPlanet)
                    {
                        Manager.NaviList[i].gameObject.SetActive(false);
                        break;
                    }

                }


                // Compares the heading (Core to Front) with the outward line from the planet to
                // the ship. Above 90 degrees the ship faces inward, and it turns the opposite way
                // from when it faces outward. The planet's Direction decides the sense in each
                // case.
                if (Vector2.Angle(Front.transform.position - Core.transform.position, Ship.transform.position - CrashPlanet.transform.position) > 90)
                {
                    if (CrashPlanet.GetComponent<Planet_Script>().Direction > 0)
                    {
                        Ship.transform.Rotate(Vector3.back * Time.deltaTime * OrbitRotateSpeed);
                    }
                    else
                    {
                        Ship.transform.Rotate(Vector3.forward * Time.deltaTime * OrbitRotateSpeed);
                    }
                }
                else
                {
                    if (CrashPlanet.GetComponent<Planet_Script>().Direction < 0)
                    {
                        Ship.transform.Rotate(Vector3.back * Time.deltaTime * OrbitRotateSpeed);
                    }
                    else
                    {
                        Ship.transform.Rotate(Vector3.forward * Time.deltaTime * OrbitRotateSpeed);
                    }

                }

                // Beyond twice the planet's X scale the ship is pulled toward the planet at one
                // unit per second. For example, a scale of 1.5 keeps the ship within 3 units.
                if (Vector2.Distance(Ship.transform.position, CrashPlanet.transform.position) > 2 * CrashPlanet.transform.localScale.x)
                {
                    Ship.transform.localPosition += (CrashPlanet.transform.position - Ship.transform.position).normalized * Time.deltaTime;
                }





            }
        }
        else
        {
            StartTimeCheck -= Time.deltaTime;
            // The remaining time picks the image: above 2 shows Count_2, above 1 shows Count_1,
            // and above 0 shows Count_Go at 1.5 times its texture size. Each image is sized to its
            // texture's pixels. For example, 1.4 seconds left shows Count_1.
            if (StartTimeCheck > 2)
            {
                Manager.StartTimeImg.sprite = Resources.Load<Sprite>("Texture/Ui/Count_2");
                Manager.StartTimeImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Manager.StartTimeImg.sprite.texture.width, Manager.StartTimeImg.sprite.texture.height);
            }
            else if (StartTimeCheck > 1)
            {
                Manager.StartTimeImg.sprite = Resources.Load<Sprite>("Texture/Ui/Count_1");
                Manager.StartTimeImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Manager.StartTimeImg.sprite.texture.width, Manager.StartTimeImg.sprite.texture.height);
            }
            else if (StartTimeCheck > 0)
            {
                Manager.StartTimeImg.sprite = Resources.Load<Sprite>("Texture/Ui/Count_Go");
                Manager.StartTimeImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Manager.StartTimeImg.sprite.texture.width * 1.5f, Manager.StartTimeImg.sprite.texture.height * 1.5f);
            }
            else if (StartTimeCheck <= 0)
            {
                Destroy(GameObject.Find("StartTimeImg"));
            }
        }

        // The multiplier set here only reaches the speeds at the next MoveSpeedCalculate call.
        if (FieldSpeedItemTime > 0)
        {
            FieldSpeedItem = 1.5f;
            FieldSpeedItemTime -= Time.deltaTime;
        }
        else
        {
            FieldSpeedItem = 1f;
        }

    }

    /// <summary>
    /// Leaves orbit. Zeroing the joystick direction stops leftover turning, and every navigation
    /// marker that orbit hid is shown again.
    /// </summary>
    public void ShipEscape()
    {
        ClashTime = 1f;
        FreeMove = true;
        Manager.DropCheck = true;

        Joystick.Direction = 0;

        for (int i = 0; i < Manager.NaviList.Count; i++)
        {
            Manager.NaviList[i].gameObject.SetActive(true);
        }

    }


    void FixedUpdate()
    {
        if (StartTimeCheck <= 0)
        {
            if (FreeMove == true)
            {
                // Velocity follows the Core-to-Front direction at MoveSpeed. It is scaled by
                // Time.timeScale, so it becomes zero when time is paused.
                Rb.velocity = (Front.transform.position - Core.transform.position).normalized * MoveSpeed * Time.timeScale;

            }
            else
            {
                Rb.velocity = (Front.transform.position - Core.transform.position).normalized * MoveSpeed * Time.timeScale;
            }
        }
        else
        {
            // During the countdown the ship rises at 2.2 units per second, whatever the input.
            Rb.velocity = Vector2.up * 2.2f * Time.timeScale;

        }


    }

    public void MoveSpeedCalculate()
    {
        // Example: ShipMoveSpeed 2.5 with combo 3 (MoveSpeedVar 1.8) and no item gives 4.5. With
        // FixCoverCrash it gives 3.15, and the speed item multiplies either result by 1.5. Orbit
        // speed is not reduced by FixCoverCrash.
        if (FixCoverCrash)
        {
            RotateSpeed = ShipRotateSpeed * ComboVarList[Manager.ReturnComboList()].RotateSpeedVar * 0.7f;
            MoveSpeed = ShipMoveSpeed * ComboVarList[Manager.ReturnComboList()].MoveSpeedVar * 0.7f * FieldSpeedItem;
            OrbitRotateSpeed = ShipOrbitRotateSpeed * ComboVarList[Manager.ReturnComboList()].OrbitRotateSpeedVar * FieldSpeedItem;

        }
        else
        {
            RotateSpeed = ShipRotateSpeed * ComboVarList[Manager.ReturnComboList()].RotateSpeedVar;
            MoveSpeed = ShipMoveSpeed * ComboVarList[Manager.ReturnComboList()].MoveSpeedVar * FieldSpeedItem;
            OrbitRotateSpeed = ShipOrbitRotateSpeed * ComboVarList[Manager.ReturnComboList()].OrbitRotateSpeedVar * FieldSpeedItem;
        }



    }

    /// <summary>
    /// Each call appends seven entries, so their order here is the combo level order used as the
    /// index.
    /// </summary>
    public void ComboVarSetting()
    {

        //0
        ComboVar ComboVar0 = new ComboVar();
        ComboVar0.State = string.Empty;
        ComboVar0.MoveSpeedVar = 1;
        ComboVar0.RotateSpeedVar = 1;
        ComboVar0.OrbitRotateSpeedVar = 1;
        ComboVar0.ScoreVar = 1;


        ComboVarList.Add(ComboVar0);

        //1
        ComboVar ComboVar1 = new ComboVar();
        ComboVar1.State = "Good";
        ComboVar1.MoveSpeedVar = 1.2f;
        ComboVar1.RotateSpeedVar = 1;
        ComboVar1.OrbitRotateSpeedVar = 1.2f;
        ComboVar1.ScoreVar = 1.2f;


        ComboVarList.Add(ComboVar1);

        //2
        ComboVar ComboVar2 = new ComboVar();
        ComboVar2.State = "Very Good";
        ComboVar2.MoveSpeedVar = 1.5f;
        ComboVar2.RotateSpeedVar = 1;
        ComboVar2.OrbitRotateSpeedVar = 1.5f;
        ComboVar2.ScoreVar = 1.5f;


        ComboVarList.Add(ComboVar2);

        //3
        ComboVar ComboVar3 = new ComboVar();
        ComboVar3.State = "Great";
        ComboVar3.MoveSpeedVar = 1.8f;
        ComboVar3.RotateSpeedVar = 1.3f;
        ComboVar3.OrbitRotateSpeedVar = 1.8f;
        ComboVar3.ScoreVar = 1.8f;


        ComboVarList.Add(ComboVar3);

        //4
        ComboVar ComboVar4 = new ComboVar();
        ComboVar4.State = "Excellent";
        ComboVar4.MoveSpeedVar = 2f;
        ComboVar4.RotateSpeedVar = 1.5f;
        ComboVar4.OrbitRotateSpeedVar = 2f;
        ComboVar4.ScoreVar = 2f;


        ComboVarList.Add(ComboVar4);

        //5
        ComboVar ComboVar5 = new ComboVar();
        // Levels 4 to 6 share their speed multipliers and differ only in ScoreVar (2, 3, 4).
        ComboVar5.State = "Marvelous";
        ComboVar5.MoveSpeedVar = 2f;
        ComboVar5.RotateSpeedVar = 1.5f;
        ComboVar5.OrbitRotateSpeedVar = 2f;
        ComboVar5.ScoreVar = 3f;


        ComboVarList.Add(ComboVar5);

        //6
        ComboVar ComboVar6 = new ComboVar();
        ComboVar6.State = "Impossible";
        ComboVar6.MoveSpeedVar = 2f;
        ComboVar6.RotateSpeedVar = 1.5f;
        ComboVar6.OrbitRotateSpeedVar = 2f;
        ComboVar6.ScoreVar = 4f;


        ComboVarList.Add(ComboVar6);

    }
}

/// <summary>
/// One combo level: a display label plus multipliers for move, turn, orbit turn and score.
/// </summary>
public class ComboVar
{
    public string State;
    public float MoveSpeedVar;
    public float RotateSpeedVar;
    public float OrbitRotateSpeedVar;
    public float ScoreVar;

}
