/*
 * Exercises the lobby scene through the GameTest helpers. Each test seeds save data with SaveVal
 * or Parser.Save_UserShipData, calls StartLobby, drives buttons and keys with Run command strings,
 * and then checks scene objects, texts and the save data read back. The tests cover the title
 * screen, the cargo ship collection, the shop, settings, tutorial and story, rewarded ads and the
 * leaderboard.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : GameTest
{
    /// <summary>
    /// Returns the Text component of a named scene object; GameObject.Find only sees active
    /// objects, so a hidden or missing name gives null and the lookup throws.
    /// </summary>
    static Text Text(string name) => GameObject.Find(name).GetComponent<Text>();

    [Fact]
    public void LobbyStartShowsTitleSaveStoryForNewPlayerAndTheAdThenTitleTouchFadesOut()
    {
        // Console output is captured only around StartLobby so the ad log line can be checked; the
        // finally puts the real writer back even if startup throws.
        TextWriter Console = System.Console.Out;
        StringWriter Log = new StringWriter();
        System.Console.SetOut(Log);
        try { StartLobby(); }
        finally { System.Console.SetOut(Console); }
        LobbyManager_Script Lobby = Find<LobbyManager_Script>();

        Assert.Contains("event ad close!", Log.ToString());
        Assert.True(Lobby.StartMenu.activeSelf);
        Assert.Equal("0", Text("Best_Score").text);
        Assert.Equal("0", Text("Coin").text);
        Assert.True(Lobby.Story.activeSelf && Lobby.TutorialH.activeSelf);
        Assert.Equal(1, Lobby.UserValData.LastUseShip);
        // Packs each ship as Have*10+Check: ship 1 is owned and checked (1*10+1 = 11), while ships
        // 2 and 3 are neither (0).
        Assert.Equal(new[] { 11, 0, 0 }, Lobby.UserShipData.Take(3).Select(s => s.Have * 10 + s.Check));
        Assert.Equal(12, Lobby.UserShipData.Count);

        Run("press LobbyManager_Script.TouchStart", "wait 1");
        // Unity's overloaded == reports a destroyed object as null, so this checks that the start
        // menu was destroyed.
        Assert.True(Lobby.StartMenu == null);
        Assert.False(Lobby.PadeOutPanel.activeSelf);
        Assert.True(Find<BgmAudioManager_Script>().RestartCheck);

        // Fresh resets state so the second start reads the new seed: 700 coins and best score
        // 1234, with no story or tutorial hint.
        Fresh();
        SaveVal(700, 1234, 1);
        StartLobby();
        Assert.Equal("1234", Text("Best_Score").text);
        Assert.Equal("700", Text("Coin").text);
        Assert.False(Find<LobbyManager_Script>().Story.activeSelf || Find<LobbyManager_Script>().TutorialH.activeSelf);
    }

    [Fact]
    public void CargoCountsOwnedShipsBadgesNewOnesAndSavesTheCheckedBadge()
    {
        // Owned: ships 1 and 2 (common), 8 (uncommon, still new) and 12 (epic).
        Parser.Save_UserShipData(Enumerable.Range(1, 12).Select(n => new UserShipData { Have = n == 1 || n == 2 || n == 8 || n == 12 ? 1 : 0, Check = n == 8 ? 0 : 1 }).ToList());
        StartLobby();
        LobbyManager_Script Lobby = Find<LobbyManager_Script>();
        Assert.True(Lobby.LobbyNewShipImg.activeSelf);

        Run("press LobbyManager_Script.CargoUiBtn");
        // Each count is owned over total for that rarity; the totals 5+4+2+1 give 12 ships, and 4
        // of 12 owned shows as 33%.
        Assert.Equal(new[] { "2 / 5", "1 / 4", "0 / 2", "1 / 1" }, new[] { "Common", "UnCommon", "Rare", "Epic" }.Select(n => Text(n).text));
        Assert.Equal("33%", Text("Complete").text);
        // CargoShipImg is zero-based, so index 7 is owned ship 8 with a full red channel, and
        // index 2 is unowned ship 3 with a red channel of 0.
        Assert.Equal(1f, Lobby.CargoShipImg[7].color.r);
        Assert.Equal(0f, Lobby.CargoShipImg[2].color.r);
        // Only ship 8 was saved with Check 0, so its badge is the only one shown.
        Assert.Equal(new[] { 7 }, Enumerable.Range(0, 12).Where(i => Lobby.CargoShipNewImg[i].enabled));

        // An unowned ship does not respond.
        Run("press LobbyManager_Script.CargoShipBtn 3");
        Assert.Equal(0, Lobby.InspectShipNum);

        // The button argument is the one-based ship number, unlike the arrays above.
        Run("press LobbyManager_Script.CargoShipBtn 8");
        Assert.Equal(new[] { "1", "3", "4", "2" }, new[] { "Speed", "Steering", "Seat", "Rating" }.Select(n => Text(n).text));
        Assert.False(GameObject.Find("8").transform.Find("New_Img").gameObject.activeSelf);
        Assert.True(GameObject.Find("Select_Btn").activeSelf);

        Run("press LobbyManager_Script.CargoShipSelectBtn", "press LobbyManager_Script.CargoBackBtn");
        Assert.Equal(8, Lobby.UseShipNum);
        Assert.Equal("Ship_Img_8", Lobby.UseShipImg.sprite.name);
        Assert.False(Lobby.CargoUi.activeSelf || Lobby.LobbyNewShipImg.activeSelf);
        // Inspecting ship 8 wrote Check 1 to the save file.
        Assert.Equal(1, Parser.Read_UserShipData()[7].Check);
    }

    [Fact]
    public void ShopPanelOpensAndClosingRefreshesTheCoins()
    {
        StartLobby();
        Run("press LobbyManager_Script.ShopUiBtn");
        LobbyManager_Script Lobby = Find<LobbyManager_Script>();
        Assert.True(Lobby.ShopUi.activeSelf);
        // Coin is set directly; closing the shop must redraw the coin text from UserValData.
        Lobby.UserValData.Coin = 250;
        Run("press LobbyManager_Script.ShopUiBtn");
        Assert.False(Lobby.ShopUi.activeSelf);
        Assert.Equal("250", Text("Coin").text);
    }

    [Fact]
    public void SettingsOpenOnceTutorialReplacesHintAndStoryPagesGo()
    {
        StartLobby();
        // Pressing the button, then Escape, then the button again must still leave a single popup
        // clone.
        Run("press LobbyManager_Script.SettingBtn", "key Escape", "press LobbyManager_Script.SettingBtn");
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "Setting_Pop-Up(Clone)");
        // With the popup destroyed, Escape on its own brings it back.
        Run("press Object.Destroy Setting_Pop-Up(Clone)", "key Escape");
        Assert.NotNull(GameObject.Find("Setting_Pop-Up(Clone)"));

        Run("press LobbyManager_Script.TutorialBtn");
        Assert.True(Find<LobbyManager_Script>().TutorialUi.activeSelf);
        Assert.False(Find<LobbyManager_Script>().TutorialH.activeSelf);

        Run("press LobbyManager_Script.DelPage Story_Page_1");
        Assert.Null(GameObject.Find("Story_Page_1"));
        Assert.NotNull(GameObject.Find("Story_Page_2"));
    }

    [Fact]
    public void RewardedAdWhenReadyGives1500CoinsSavesThemAndCoolsDown()
    {
        SaveVal(100, 0, 1);
        StartLobby();
        UnityAds_Script Ads = Find<UnityAds_Script>();
        Assert.Equal("획득 가능!!", Ads.BtnText.text);

        Run("press UnityAds_Script.ClickAdsPopUpBtn");
        Assert.True(Ads.RewardAdPopUp.activeSelf);
        Run("press UnityAds_Script.OnClickButton");
        // The seeded 100 coins plus the 1500 reward give 1600.
        Assert.Equal("1600", Text("Coin").text);
        Assert.Equal(1600, Parser.Read_UserValData().Coin);
        // The button now shows a minutes:seconds cooldown between 14:00 and 15:59.
        Assert.Matches("^1[45]:[0-5][0-9]$", Ads.BtnText.text);

        Run("press UnityAds_Script.ClickAdsPopUpBtn");
        // During the cooldown the reward popup stays closed.
        Assert.False(Ads.RewardAdPopUp.activeSelf);
    }

    [Fact]
    public void LeaderboardReportsTheBestScoreOnceSignedInAndSignsInWhenSignedOut()
    {
        SaveVal(0, 4321, 1);
        StartLobby();
        Run("press GpgsManager_Script.ShowBoard");
        Assert.Equal(4321, ((PlayGamesPlatform)Social.Active).Scores["LEADERBOARD_ID"]);

        // A new platform starts signed out; ShowBoard signs it in and reports no score in that
        // call.
        PlayGamesPlatform SignedOut = new PlayGamesPlatform();
        Social.Active = SignedOut;
        Run("press GpgsManager_Script.ShowBoard");
        Assert.True(SignedOut.authenticated);
        Assert.Empty(SignedOut.Scores);
    }
}
