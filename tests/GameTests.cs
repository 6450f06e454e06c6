/*
 * Drives whole rounds of the game through the GameTest helpers, which load the lobby, press
 * buttons and run frames, and through Hold, which pins the ship to one spot for a given time. Each
 * test begins in the fresh world GameTest builds, then checks the managers' fields, UI texts,
 * audio clips and the save file for round setup, steering, landing, fares and combos, items,
 * asteroid hits, time-up and settings. Manager and Controller are looked up again on every read,
 * so after a restart they point at the new round's objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : GameTest
{
    GameManager_Script Manager => Find<GameManager_Script>();
    GameController_Script Controller => Find<GameController_Script>();
    Transform Ship => Controller.Ship.transform;

    // Puts the ship on the spot for the given time, as if it flew there.
    void Hold(Vector3 place, float seconds)
    {
        // Runs about seconds × 60 frames, the float sum deciding the last one; the position is set
        // again before each frame, so any movement from the frame before is undone.
        for (float Elapsed = 0; Elapsed < seconds; Elapsed += Engine.FrameTime)
        {
            Ship.position = place;
            Engine.Frame();
        }
    }

    /// <summary>
    /// Pins the ship 1.8 units right of the planet's centre for 0.1 s, about six frames.
    /// </summary>
    void Land(Planet_Script planet) => Hold(planet.transform.position + new Vector3(1.8f, 0), 0.1f);

    [Fact]
    public void GoHandsOnTheShipThenTheRoundBuildsSeatsStageAndMarkersAndCountsDown()
    {
        StartLobby();
        Find<LobbyManager_Script>().UseShipNum = 8;
        Run("press LobbyManager_Script.InGameGoBtn");
        BgmAudioManager_Script Bgm = Find<BgmAudioManager_Script>();
        // Ship 8's image number, speed, steering, orbit steering and seat count are already on the
        // music manager right after the press, before the next scene loads.
        Assert.Equal(new[] { 8f, 2.5f, 90, 135, 5 }, new[] { Bgm.ShipImgNum, Bgm.ShipSpeed, Bgm.ShipSteering, Bgm.ShipOrbitSteering, Bgm.ShipSeat });
        Assert.True(Find<LobbyManager_Script>().PadeOutPanel.activeSelf);

        List<string> Counts = new List<string>();
        Until(() => Application.loadedLevelName == "InGame_Scene");
        Until(() =>
        {
            // Frames without the image or its sprite add nothing and each name is kept once, so
            // Counts records the order in which the countdown sprites first appear.
            string Count = GameObject.Find("StartTimeImg")?.GetComponent<Image>().sprite?.name;
            if (Count != null && !Counts.Contains(Count)) Counts.Add(Count);
            return Manager.StartCheck;
        });
        Assert.Equal(new[] { "Count_2", "Count_1", "Count_Go" }, Counts);
        // The ship starts 5.2 to 6.2 units above the gate: the range 6 to 7 less the 0.8 added
        // here.
        Assert.InRange(Ship.position.y - GameObject.Find("Warp_Gate").transform.position.y + 0.8f, 6, 7);
        Assert.Equal(5, Manager.SlotList.Count);
        Assert.Equal(2.5f, Controller.ShipMoveSpeed);
        Assert.Equal(Manager.PlanetList.Length, GameObject.Find("Navigation").transform.childCount);
        Assert.Equal(Manager.StageCheck + 2, Manager.PlanetList.Select(p => p.PlanetType).Distinct().Count());
        Assert.Null(GameObject.Find("Warp_Gate_Background"));
    }

    [Fact]
    public void DraggedJoystickTurnsTheShipAndTheCameraFollows()
    {
        StartRound();
        Vector3 Stick = Find<JoyStick_Script>().transform.position;
        Run($"drag {Stick.x + 300} {Stick.y}", "wait 0.5");
        // eulerAngles runs from 0 to 360, so 300 to 340 is a heading 20 to 60 degrees clockwise of
        // 0 after a drag to the right.
        Assert.InRange(Controller.Ship.transform.eulerAngles.z, 300, 340);
        // The knob stops 180 units from its base although the drag went 300; the last argument is
        // the number of decimal places compared.
        Assert.Equal(180f, Vector2.Distance(Find<JoyStick_Script>().Stick.transform.position, Stick), 3);
        Run("release", "wait 0.5");
        Assert.InRange(Controller.Ship.transform.eulerAngles.z, 300, 340);
        // With three decimal places, the camera must sit within about 0.0005 of the ship.
        Assert.Equal(0f, Vector2.Distance(GameObject.Find("Main Camera").transform.position, Ship.position), 3);
    }

    [Fact]
    public void LandingOrbitsFillsFreeSeatsWithPassengersForOtherPlanetsAndEscapeFreesTheShip()
    {
        StartRound();
        Planet_Script Planet = Manager.PlanetList[1];
        Land(Planet);
        Assert.False(Controller.FreeMove);
        Assert.Same(Planet.gameObject, Controller.CrashPlanet);
        Assert.True(Find<JoyStick_Script>().EscapeBtn.activeSelf);
        Run("wait 5");
        Assert.False(Manager.NaviList[1].activeSelf);
        Assert.Equal(Manager.MaxPassengerSeat, Manager.PassengerList.Count);
        // Every passenger boarded here is bound for one of the other planets, never the one where
        // it boarded.
        Assert.All(Manager.PassengerList, p => Assert.Contains(p.PassengerType, Manager.PlanetList.Where(o => o != Planet).Select(o => o.PlanetType)));
        Assert.All(Manager.SlotList, s => Assert.True(s.PlanetImg.enabled && s.TierText.text != ""));
        Assert.InRange(Vector2.Distance(Ship.position, Planet.transform.position), 0.5f, 3);

        Run("press GameController_Script.ShipEscape");
        Assert.True(Controller.FreeMove);
        Assert.True(Manager.NaviList[1].activeSelf);
        // Held at the same landing spot, the ship is still free after 0.9 s but has landed again
        // after 1.1 s.
        Hold(Planet.transform.position + new Vector3(1.8f, 0), 0.9f);
        Assert.True(Controller.FreeMove);
        Hold(Planet.transform.position + new Vector3(1.8f, 0), 0.2f);
        Assert.False(Controller.FreeMove);
    }

    [Fact]
    public void DroppingAtTheirPlanetPaysScoreComboAndForTierTwoGems()
    {
        StartLobby();
        Find<LobbyManager_Script>().UseShipNum = 12;
        Run("press LobbyManager_Script.InGameGoBtn", "wait 3.5");
        Planet_Script From = Manager.PlanetList[0], To = Manager.PlanetList[1], Other = Manager.PlanetList[2];
        // Stays is bound for a third planet, so after both passengers for To get off it is the
        // only one left, at index 0.
        PassengerData Stays = new PassengerData { PassengerType = Other.PlanetType, PassengerTier = 1, StartPlanet = From.transform };
        Manager.PassengerList.AddRange(new[] {
            new PassengerData { PassengerType = To.PlanetType, PassengerTier = 1, StartPlanet = From.transform }, Stays,
            new PassengerData { PassengerType = To.PlanetType, PassengerTier = 2, StartPlanet = From.transform } });
        Manager.ComboCheck = 5;
        float Distance = Vector2.Distance(From.transform.position, To.transform.position);
        // Fare is distance × 10 × 1.2 rounded to the nearest whole number, halves to even; a
        // distance of 7 gives 84. The 1.2 matches the x 1.2 text checked at the end.
        int Fare = Convert.ToInt32(Distance * 10 * 1.2f);

        Land(To);
        Until(() => Manager.Score != 0);
        Assert.Equal(Fare, Manager.Score);
        Assert.Equal(6, Manager.ComboCheck);
        Assert.Equal(Fare, UnityEngine.Object.FindObjectsOfType<InstantText_Script>().Single().TextVal);
        // A second later the tier-2 passenger for To has paid the same fare again, the combo has
        // gone from 6 to 8, and gems equal the distance rounded, so a distance of 7 gives a score
        // of 168 and 7 gems.
        Run("wait 1");
        Assert.Equal(2 * Fare, Manager.Score);
        Assert.Equal(8, Manager.ComboCheck);
        Assert.Equal(Convert.ToInt32(Distance), Manager.Gem);
        Assert.Equal(Stays, Manager.PassengerList[0]);
        Assert.Equal(new[] { "8 combo!!", "x 1.2", "Good" }, new[] { Manager.ComboText, Manager.VarText, Manager.StateText }.Select(t => t.text));
    }

    [Fact]
    public void ComboTiersSetMultiplierStateMusicSoundAndBanner()
    {
        StartRound();
        BgmAudioManager_Script Bgm = Find<BgmAudioManager_Script>();
        Manager.ComboCheck = 4;
        Manager.ComboTextTime = 1;
        Run("wait 0.1");
        Assert.Equal(new[] { "4 combo!!", "", "" }, new[] { Manager.ComboText, Manager.VarText, Manager.StateText }.Select(t => t.text));
        Assert.Same(Bgm.BgmList[1], Bgm.Audio.clip);
        Assert.False(Find<Buff_Effect>().GetComponent<MeshRenderer>().enabled);

        // At 20 the Great tier applies, and its 1.8 multiplier also scales ship speed: 2.5 × 1.8 =
        // 4.5.
        Manager.ComboCheck = 20;
        Run("wait 0.1");
        Assert.Equal(new[] { "20 combo!!", "x 1.8", "Great" }, new[] { Manager.ComboText, Manager.VarText, Manager.StateText }.Select(t => t.text));
        Assert.Same(Bgm.BgmList[2], Bgm.Audio.clip);
        Assert.True(Manager.ComboStat);
        Assert.Equal("Great", Find<Buff_Effect>().GetComponent<MeshRenderer>().material.mainTexture.name);
        Assert.Equal(2.5f * 1.8f, Controller.MoveSpeed, 3);
        Run("wait 1");
        Assert.Equal("", Manager.ComboText.text);
    }

    [Fact]
    public void FieldItemsGiveTimeGemsAndSpeed()
    {
        StartRound();
        FieldItem_Script Item = UnityEngine.Object.FindObjectsOfType<FieldItem_Script>()[0];
        float[] Before = { Manager.TimeCount, Manager.Gem };
        for (int Type = 1; Type <= 3; Type++)
        {
            // The same item is reused for each of the three types; a 0.05 s hold, about three
            // frames, is enough to pick it up, which resets its type to 0 and hides it.
            Item.ItemType = Type;
            Item.DelayTime = 15;
            Item.ItemObj.SetActive(true);
            Hold(Item.transform.position, 0.05f);
            Assert.Equal(0, Item.ItemType);
            Assert.False(Item.ItemObj.activeSelf);
        }
        // The time item adds 10; the range leaves room for the clock running down during the
        // holds.
        Assert.InRange(Manager.TimeCount - Before[0], 9.8f, 10);
        Assert.Equal(100, Manager.Gem - Before[1]);
        Assert.Equal("100", Manager.GemText.text);
        Assert.Equal(new[] { "+ 10", "+ 100" }, UnityEngine.Object.FindObjectsOfType<GetItemText_Script>().Select(t => t.ItemText.text));
        // The speed item raises 2.5 to 2.5 × 1.5 = 3.75 and wears off within five seconds.
        Assert.Equal(2.5f * 1.5f, Controller.MoveSpeed, 3);
        Run("wait 5");
        Assert.Equal(2.5f, Controller.MoveSpeed, 3);
    }

    [Fact]
    public void AsteroidsAndTheCoverResetTheComboSlowAndShakeAndTheCoverDrainsTime()
    {
        StartRound();
        Manager.ComboCheck = 7;
        Hold(UnityEngine.Object.FindObjectsOfType<Asteroid_Script>()[0].transform.position, 0.1f);
        // A 0.1 s hold on the first asteroid counts as a hit: the combo resets, speed drops to 2.5
        // × 0.7 = 1.75, and the camera shakes, sitting 0.0001 to 0.3 off the ship.
        Assert.Equal(0, Manager.ComboCheck);
        Assert.True(Controller.FixCoverCrash && Manager.CrashCoverCheck);
        Assert.Equal(2.5f * 0.7f, Controller.MoveSpeed, 3);
        Assert.InRange(Vector2.Distance(GameObject.Find("Main Camera").transform.position, Ship.position), 0.0001f, 0.3f);
        Hold(new Vector3(0, -16), 0.1f);
        Assert.False(Controller.FixCoverCrash);

        Manager.ComboCheck = 7;
        float TimeBefore = Manager.TimeCount;
        Hold(new Vector3(0, 23), 0.5f);
        Assert.Equal(0, Manager.ComboCheck);
        // Half a second at (0, 23), about 30 frames, costs 24 to 27 seconds of round time, far
        // more than the clock's own 0.5 s.
        Assert.InRange(TimeBefore - Manager.TimeCount, 24, 27);
    }

    [Fact]
    public void TimeUpWarnsShowsResultSavesAndRestartOrHomeFollow()
    {
        SaveVal(100, 300, 1);
        StartRound();
        Manager.TimeCount = 9;
        Run("wait 0.1");
        Assert.True(Manager.Warning30s.activeSelf);
        Manager.Score = 500;
        Manager.Gem = 40;
        Manager.TimeCount = 0.01f;
        Run("wait 0.1");
        Assert.True(Manager.ResultUi.activeSelf);
        Assert.False(Manager.Warning30s.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "500", "40" }, new[] { Manager.ResultScoreText.text, Manager.ResultGemText.text });
        UserValData Saved = Parser.Read_UserValData();
        // Coins add the round's 40 gems to the saved 100, giving 140, and 500 beats the stored
        // best of 300.
        Assert.Equal(new[] { 140, 500, 1 }, new[] { Saved.Coin, Saved.Score, Saved.LastUseShip });

        Run("press GameManager_Script.ReStartBtn", "wait 3.5");
        Assert.True(Manager.StartCheck && Manager.Score == 0);
        Manager.Score = 50;
        Manager.Gem = 5;
        Manager.TimeCount = 0.01f;
        Run("wait 0.1");
        // The second round adds its 5 gems for 145 coins, and its score of 50 leaves the best at
        // 500.
        Assert.Equal(new[] { 145, 500 }, new[] { Parser.Read_UserValData().Coin, Parser.Read_UserValData().Score });

        Run("press GameManager_Script.MoveHomeBtn", "wait 0.1");
        Assert.Equal("Only_Lobby_Scene", Application.loadedLevelName);
        Assert.Null(GameObject.Find("StartMenu"));
        Assert.Equal(new[] { "500", "145" }, new[] { "Best_Score", "Coin" }.Select(n => GameObject.Find(n).GetComponent<Text>().text));
    }

    [Fact]
    public void InGameSettingsOpenOnlyOnce()
    {
        StartRound();
        Run("press GameManager_Script.SettingBtn", "key Escape");
        // Pressing Escape after the settings button must not open a second pop-up: exactly one
        // clone exists.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "Setting_Pop-Up(Clone)");
    }
}
