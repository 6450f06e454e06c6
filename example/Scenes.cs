/*
 * Registers every asset and prefab the scripts load by path, plus the builders of both scenes
 * under the names LoadLevel uses, so Setup has to run before any level loads. Each builder makes
 * objects through Obj, which parents and places them, and Ui, which adds a RectTransform. It then
 * fills the script fields with the parts just made. Pop-ups start switched off through Hidden.
 * Prefabs are registered as builder functions, not as built objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The engine's part that the scripts do not hold: the two scenes and the prefabs, built in code
// with the names, tags, parents, components and inspector-wired fields the scripts use, and blank
// placeholder art and sound (named, with no pixels or samples) at the paths the scripts load.
public static partial class Program
{
    public static void Setup()
    {
        // The count sets how many assets share one path: LoadAll gives all 13, named Ship_Img_0 to
        // Ship_Img_12.
        Blank<Sprite>("Texture/Object/ShipObject/Ship_Img", 13);
        Blank<Sprite>("Texture/Character/Passenger_Img/Passenger_Img", 10);
        Blank<Sprite>("Texture/Object/Planet/Planet_Img", 7);
        Blank<AudioClip>("Audio/Bgm", 3);
        Blank<AudioClip>("Audio/SoundEffect", 14);
        foreach (string Name in new[] { "Ui/Count_2", "Ui/Count_1", "Ui/Count_Go", "Object/Item/Item_Oil", "Object/Item/Item_Coin", "Object/Item/Item_Speed" })
            Blank<Sprite>("Texture/" + Name, 1);
        foreach (string Name in new[] { "Good", "Very_Good", "Great", "Excellent", "Marvelous", "Impossible" })
            Blank<Texture>("Texture/Object/Buff_Effect/" + Name, 1);

        Prefab("Prefab/Slot", Slot);
        Prefab("Prefab/Navi", Navi);
        Prefab("Prefab/InstantText", InstantText);
        Prefab("Prefab/GetItem", GetItem);
        Prefab("Prefab/Setting_Pop-Up", () => Ui<Image>("Setting_Pop-Up", null).gameObject);
        Prefab("Prefab/Passenger", Passenger);
        for (int Number = 1; Number <= 5; Number++)
        {
            // Copied on each pass so every lambda keeps its own count even if it runs after the
            // loop. By then Number, one variable for the whole loop, is 6 and would give 8
            // planets. Stage_01 to Stage_05 get 3 to 7 planets.
            int Planets = Number + 2;
            Prefab("Prefab/Stage/Stage_0" + Number, () => Stage(Planets));
        }

        // The keys must match the names passed to Application.LoadLevel, as Main does for the
        // lobby.
        Engine.Scenes["Only_Lobby_Scene"] = Lobby;
        Engine.Scenes["InGame_Scene"] = InGame;
    }

    static void Blank<T>(string path, int count) where T : UnityEngine.Object, new()
    {
        // When count is above 1, a suffix _0, _1 and so on is added: Audio/Bgm with 3 gives Bgm_0,
        // Bgm_1 and Bgm_2.
        Engine.Register(path, Enumerable.Range(0, count).Select(i => new T { name = Path.GetFileName(path) + (count > 1 ? "_" + i : "") }).ToArray());
    }

    static void Prefab(string path, Func<GameObject> build)
    {
        // Engine.Prefab gets only the builder and the file name. The result is registered under
        // the full path that Resources.Load is called with.
        Engine.Register(path, Engine.Prefab(Path.GetFileName(path), build));
    }

    static GameObject Obj(string name, Transform parent, float x, float y, params Type[] parts)
    {
        GameObject Made = new GameObject(name, parts);
        // The parent is set before the position, so x and y are in the parent's space; z is always
        // 0.
        Made.transform.parent = parent;
        Made.transform.localPosition = new Vector3(x, y);
        return Made;
    }

    static T Ui<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component
    {
        return Obj(name, parent, x, y, typeof(RectTransform), typeof(T)).GetComponent<T>();
    }

    static GameObject Hidden(Component part)
    {
        // Switching off the object itself makes activeSelf false, which keeps it out of Show's
        // on-screen list until it is switched on.
        part.gameObject.SetActive(false);
        return part.gameObject;
    }

    static void Lobby()
    {
        Obj("BgmAudioManager", null, 0, 0, typeof(BgmAudioManager_Script), typeof(AudioSource), typeof(AdMob_Script));
        Obj("EffectAudioManager", null, 0, 0, typeof(EffectAudioManager_Script), typeof(AudioSource));
        LobbyManager_Script Lobby = Obj("Main Camera", null, 0, 0, typeof(LobbyManager_Script)).GetComponent<LobbyManager_Script>();
        Lobby.BottomShipRenderer = Obj("Bottom_Ship", null, -2, -8, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        Lobby.BottomPassengerRenderer = Obj("Bottom_Passenger", null, 2, -8, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();

        Transform Root = Ui<RectTransform>("Lobby_Scene", null, 540, 960);
        Lobby.ScoreText = Ui<Text>("Best_Score", Root, 0, 700);
        Lobby.CoinText = Ui<Text>("Coin", Root, 300, 850);
        Lobby.UseShipImg = Ui<Image>("UseShip_Img", Root, 0, 100);
        Lobby.LobbyNewShipImg = Ui<Image>("LobbyNewShip_Img", Root, 100, 200).gameObject;

        Lobby.CargoUi = Hidden(Ui<Image>("Cargo_Ui", Root));
        Transform Cargo = Lobby.CargoUi.transform;
        Lobby.CargoContent = Ui<RectTransform>("Cargo_Content", Cargo).gameObject;
        // Ship buttons form a three-column grid: button n sits at x = (n - 1) % 3 * 300 - 300, y =
        // (n - 1) / 3 * -300. So button 5 is at (0, -300) and button 12 at (300, -900). Each badge
        // is its button's first child, which is where Show looks.
        Transform Ships = Ui<RectTransform>("CargoShip_Img", Lobby.CargoContent.transform);
        // Ship buttons named after their ShipData index, each with its "new" badge.
        for (int Number = 1; Number <= 12; Number++)
            Ui<Image>("New_Img", Ui<Image>(Number.ToString(), Ships, (Number - 1) % 3 * 300 - 300, (Number - 1) / 3 * -300).transform, 100, 100);
        Lobby.CargoShipImg = new List<Image>();
        Lobby.CargoShipNewImg = new List<Image>();
        Lobby.CargoUpBtn = Ui<Image>("CargoUp_Btn", Cargo, 450, 500).gameObject;
        Lobby.CargoDownBtn = Ui<Image>("CargoDown_Btn", Cargo, 450, -500).gameObject;
        Lobby.SelectCheck = Ui<Image>("Select_Check", Cargo).gameObject;
        Lobby.CargoCommonText = Ui<Text>("Common", Cargo, -300, -650);
        Lobby.CargoUnCommonText = Ui<Text>("UnCommon", Cargo, -100, -650);
        Lobby.CargoRareText = Ui<Text>("Rare", Cargo, 100, -650);
        Lobby.CargoEpicText = Ui<Text>("Epic", Cargo, 300, -650);
        Lobby.CompleteShipCount = Ui<Text>("Complete", Cargo, 0, -750);
        // The select tab's texts and button are children of SelectShip and are wired to
        // SelectShip_Script, whose SettingSelectTab writes the four texts.
        SelectShip_Script Select = Ui<SelectShip_Script>("SelectShip", Cargo, 0, -850);
        Select.SpeedText = Ui<Text>("Speed", Select.transform, -300, 0);
        Select.SteeringText = Ui<Text>("Steering", Select.transform, -100, 0);
        Select.SeatText = Ui<Text>("Seat", Select.transform, 100, 0);
        Select.RatingText = Ui<Text>("Rating", Select.transform, 300, 0);
        Select.SelectBtn = Ui<Image>("Select_Btn", Select.transform, 0, -80).gameObject;
        Lobby.SelectShip = Select.gameObject;

        Lobby.ShopUi = Hidden(Ui<Image>("Shop_Ui", Root));
        Lobby.TutorialUi = Hidden(Ui<Image>("Tutorial_Ui", Root));
        Lobby.TutorialH = Ui<Image>("Tutorial_Hint", Root, 400, -600).gameObject;
        Lobby.Story = Ui<RectTransform>("Story", Root).gameObject;
        // Pages are made from 3 down to 1, so Story_Page_3 is Story's first child and Story_Page_1
        // its last.
        for (int Page = 3; Page >= 1; Page--) Ui<Image>("Story_Page_" + Page, Lobby.Story.transform);

        UnityAds_Script Ads = Ui<UnityAds_Script>("RewardAd_Btn", Root, -400, 850);
        // The event button is the ad object itself, and the Image added next lands on that same
        // object.
        Ads.m_gObjEventButton = Ads.gameObject;
        Ads.RewardAdBtn = Ads.gameObject.AddComponent<Image>();
        Ads.BtnText = Ui<Text>("RewardAd_Text", Ads.transform);
        Ads.EffectImg = Ui<Image>("RewardAd_Effect", Ads.transform).gameObject;
        Ads.RewardAdPopUp = Hidden(Ui<Image>("RewardAd_PopUp", Root));
        Ui<GpgsManager_Script>("Leaderboard_Btns", Root, 400, -850);

        Lobby.StartMenu = Ui<Image>("StartMenu", Root).gameObject;
        Image Panel = Ui<Image>("PadeOut_Panel", Root);
        // Transparent black and switched off in the lobby. The in-game panel instead starts opaque
        // and shown.
        Panel.color = new Color(0, 0, 0, 0);
        Lobby.PadeOutPanel = Hidden(Panel);
    }

    static void InGame()
    {
        // The round's managers share the object named Main Camera. Passenger_Script, Planet_Script
        // and PassengerSlot_Script find them by that name.
        GameObject Camera = Obj("Main Camera", null, 0, 0, typeof(GameManager_Script), typeof(GameController_Script), typeof(CameraMove_Script));
        GameManager_Script Manager = Camera.GetComponent<GameManager_Script>();
        GameController_Script Controller = Camera.GetComponent<GameController_Script>();
        CameraMove_Script Follow = Camera.GetComponent<CameraMove_Script>();
        // The ship starts at (0, -18), the warp gate's place, below the planet ring.
        GameObject Ship = Obj("Ship", null, 0, -18, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D));
        // Planets catch, and passengers board, only on touching an object with this tag.
        Ship.tag = "User_Ship";
        // Chained assignments give the controller and the camera follower the same ship and
        // manager. The manager gets the controller back on the next lines.
        Controller.Ship = Follow.Ship = Ship;
        Controller.Manager = Follow.Manager = Manager;
        Manager.Controller = Controller;
        Controller.Core = Obj("Core", Ship.transform, 0, 0);
        // Front lies half a unit along the ship's local up, the direction Show measures the
        // heading from.
        Controller.Front = Obj("Front", Ship.transform, 0, 0.5f);
        Obj("Warp_Gate", null, 0, -18);
        Obj("Warp_Gate_Background", null, 0, -18);
        Obj("Sprite", null, 0, 0);
        Obj("Buff_Effect", null, 0, 0, typeof(MeshRenderer), typeof(Buff_Effect)).GetComponent<Buff_Effect>().BuffMaterial = new Material();

        Transform Root = Ui<RectTransform>("In-Game_UI", null, 540, 960);
        Ui<RectTransform>("Passenger_Slot", Root, -400, 850);
        Ui<RectTransform>("Navigation", Root);
        Ui<RectTransform>("TextPack", Root, 0, 300);
        Manager.ScoreText = Ui<Text>("Score", Root, -300, 750);
        Manager.GemText = Ui<Text>("Gem", Root, 200, 750);
        Manager.TimeText = Ui<Text>("Time", Root, 0, 850);
        Manager.ComboText = Ui<Text>("Combo", Root, 0, 500);
        Manager.VarText = Ui<Text>("Multiplier", Root, 0, 430);
        Manager.StateText = Ui<Text>("State", Root, 0, 360);
        Manager.StartTimeImg = Ui<Image>("StartTimeImg", Root);
        Manager.Warning30s = Hidden(Ui<Warning30s_Script>("Warning30s", Root, 0, 600));

        JoyStick_Script Joystick = Ui<JoyStick_Script>("JoyStick", Root, -290, -660);
        Joystick.Stick = Ui<Image>("Stick", Joystick.transform).gameObject;
        Joystick.EscapeBtn = Ui<Image>("Escape_Btn", Root, 350, -660).gameObject;
        Joystick.GameController = Controller;
        Controller.Joystick = Joystick;

        Manager.ResultUi = Hidden(Ui<Image>("Result_Ui", Root));
        Manager.ResultScoreText = Ui<Text>("Result_Score", Manager.ResultUi.transform, 0, 100);
        Manager.ResultGemText = Ui<Text>("Result_Gem", Manager.ResultUi.transform);
        CoinParticle_Script Coins = Ui<CoinParticle_Script>("Coin_Particle", Manager.ResultUi.transform);
        Coins.System = Coins.gameObject.AddComponent<ParticleSystem>();
        Image Panel = Ui<Image>("PadeOut_Panel", Root);
        // Opaque black and left active, so a round begins behind a black panel.
        Panel.color = new Color(0, 0, 0, 1);
        Manager.PadeOutPanel = Panel.gameObject;
    }

    static GameObject Slot()
    {
        PassengerSlot_Script Slot = Ui<PassengerSlot_Script>("Slot", null);
        Slot.PlanetImg = Ui<Image>("Planet_Img", Slot.transform);
        Slot.TierText = Ui<Text>("Tier", Slot.transform, 30, -30);
        return Slot.gameObject;
    }

    static GameObject Navi()
    {
        Navigation_Script Navi = Ui<Navigation_Script>("Navi", null);
        // The direction arrow is an Image on the Navi object itself. PlanetImgObj is the object of
        // the child planet image, not a separate object.
        Navi.DirectionImg = Navi.gameObject.AddComponent<Image>();
        Navi.PlanetImg = Ui<Image>("Planet_Img", Navi.transform);
        Navi.PlanetImgObj = Navi.PlanetImg.gameObject;
        return Navi.gameObject;
    }

    static GameObject InstantText()
    {
        InstantText_Script Text = Ui<InstantText_Script>("InstantText", null);
        Text.TextObject = Text.gameObject.AddComponent<Text>();
        return Text.gameObject;
    }

    static GameObject GetItem()
    {
        GetItemText_Script Item = Ui<GetItemText_Script>("GetItem", null);
        Item.ItemImg = Ui<Image>("Item_Img", Item.transform);
        Item.ItemText = Ui<Text>("Item_Text", Item.transform, 60, 0);
        return Item.gameObject;
    }

    static GameObject Passenger()
    {
        GameObject Passenger = Obj("Passenger", null, 0, 0, typeof(Passenger_Script), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer));
        // Half scale halves the collider too: the default radius 0.5 times 0.5 gives a touch
        // radius of 0.25 in the stub's circle test.
        Passenger.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        return Passenger;
    }

    // Planets on a ring of radius 10 about (0, 2), an asteroid between each two on a ring of
    // radius 5, two field items below, and the outer cover (four huge circles) past 22 units.
    static GameObject Stage(int planets)
    {
        Transform Stage = Obj("Stage", null, 0, 0).transform;
        for (int Type = 0; Type < planets; Type++)
        {
            // Planet i sits at 105 + 360 * i / planets degrees, with its asteroid half a step
            // further on. With 3 planets, the planets are at 105, 225 and 345 degrees, the
            // asteroids at 165, 285 and 45, and planet 0 is near (-2.59, 11.66).
            double Turn = (105 + 360.0 * Type / planets) * Math.PI / 180, Between = Turn + Math.PI / planets;
            GameObject Planet = Obj("Planet_" + Type, Stage, (float)(10 * Math.Cos(Turn)), (float)(2 + 10 * Math.Sin(Turn)), typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Planet_Script));
            Planet.transform.localScale = new Vector3(1.5f, 1.5f, 1);
            // Radius 1 at scale 1.5 gives a catch radius of 1.5 units around the planet's centre.
            Planet.GetComponent<CircleCollider2D>().radius = 1;
            // A trigger, so the ship passes into the planet and Planet_Script's trigger handlers
            // can catch it.
            Planet.GetComponent<CircleCollider2D>().isTrigger = true;
            // The index is the type, so each planet in a stage has its own destination type.
            // Direction is +1 for even indexes and -1 for odd.
            Planet.GetComponent<Planet_Script>().PlanetType = Type;
            Planet.GetComponent<Planet_Script>().Direction = Type % 2 == 0 ? 1 : -1;
            Obj("Asteroid_" + Type, Stage, (float)(5 * Math.Cos(Between)), (float)(2 + 5 * Math.Sin(Between)), typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Asteroid_Script));
        }
        for (int Side = -1; Side <= 1; Side += 2)
        {
            GameObject Item = Obj("Field_Item", Stage, 14 * Side, -10, typeof(CircleCollider2D), typeof(FieldItem_Script));
            Item.GetComponent<CircleCollider2D>().isTrigger = true;
            Obj("Item_Obj", Item.transform, 0, 0, typeof(SpriteRenderer));
            foreach (Vector2 Place in new[] { new Vector2(0, Side), new Vector2(Side, 0) })
            {
                // Side -1 gives cover centres (0, -1022) and (-1022, 0); Side 1 gives (0, 1022)
                // and (1022, 0). With radius 1000, each near edge is 1022 - 1000 = 22 units from
                // the origin, not from the ring's centre at (0, 2).
                GameObject Cover = Obj("Cover", Stage, Place.x * 1022, Place.y * 1022, typeof(CircleCollider2D));
                Cover.tag = "OutSideCover";
                Cover.GetComponent<CircleCollider2D>().radius = 1000;
                Cover.GetComponent<CircleCollider2D>().isTrigger = true;
            }
        }
        return Stage.gameObject;
    }
}
