using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using SouthernPoker;
using Xunit;

public class TableTests : TableTest
{
    private const string FOUR_TWOS = "0,P0,False,3s-4c-6d-8h-9c-Jd-Qh-Ks-Ac-5h@1,P1,False,3c-4d-5s-7s-8c-9d-Ts-Jh-Qc-Kh@2,P2,False,2s-2c-2d-2h-3d-5c-7c-9h-Jc-Kd@3,P3,False,3h-4s-6c-7d-8d-Th-Js-Qs-Ad-6s";

    [Theory]
    [InlineData(1)]
    [InlineData(0)]
    public void OpeningDealsTenCardsToEachSeatAndOffersXam(int dealNormal)
    {
        PlayerPrefs.SetInt("isDealCardNormal", dealNormal);
        TableScene scene = Open();

        List<OfflineCard> all = new List<OfflineCard>();
        foreach (TableScene.Seat seat in scene.seats)
        {
            Assert.Equal(10, seat.grid.GetChildList().Count);
            Assert.All(seat.player.getCardList(), c => Assert.Equal(!seat.player.isBot, c.isFaceUp()));
            all.AddRange(seat.player.getCardList());
        }
        Assert.Equal(40, all.Distinct().Count());
        Assert.True(scene.xamReportButton.gameObject.activeSelf);
        Assert.True(scene.noXamButton.gameObject.activeSelf);
        // The first round is led by the holder of the lowest card.
        OfflineCard lowest = Lowest(all);
        Assert.Contains(lowest, scene.table.getActor().getCardList());
    }

    [Fact]
    public void InstantWinAtTheDealPaysSixtyAndDealsTheNextRound()
    {
        TableScene scene = Resume(FOUR_TWOS, "P0");

        Assert.Equal(new[] { -20, -20, 60, -20 }, Scores(scene));
        Assert.All(scene.seats, s => Assert.Equal(10, s.player.getCardList().Count));
        // No winner is kept from an instant win: the holder of the new deal's lowest card leads.
        OfflineCard lowest = Lowest(scene.seats.SelectMany(s => s.player.getCardList()));
        Assert.Contains(lowest, scene.table.getActor().getCardList());
    }

    [Fact]
    public void HumanXamWonWhenNobodyElsePlays()
    {
        TableScene scene = Resume("0,P0,False,2s-2h@1,P1,False,3c-4d-5s@2,P2,False,3d-5c-7c@3,P3,False,3h-4s-6c", "P0", null, "P0");

        Send(scene, "xam");
        Assert.True(scene.xamReportConfirmButton.gameObject.activeSelf);
        Send(scene, "confirm", "2s");
        Assert.True(scene.seats[0].baoXamSprite.gameObject.activeSelf);
        Assert.Equal(scene.seats[0].player, scene.table.getActor());
        // Playing one two would leave only twos.
        Assert.False(scene.playButton.isEnabled);
        Send(scene, "2h", "play");

        Assert.Equal(new[] { 60, -20, -20, -20 }, Scores(scene));
    }

    [Fact]
    public void XamBrokenByAnotherPlayMakesTheDeclarerPaySixty()
    {
        TableScene scene = Resume("0,P0,False,3s-4d@1,P1,False,5c-7d-9s@2,P2,False,3d-5h-7c@3,P3,False,3h-4s-6c", "P0", null, "P0");

        Send(scene, "xam", "confirm", "3s", "play");

        Assert.Equal(new[] { -60, 60, 0, 0 }, Scores(scene));
    }

    [Fact]
    public void DecliningLetsTheFirstBotWithStrongGroupsDeclareAndLead()
    {
        TableScene scene = Resume("0,P0,False,3s-4d-6h@1,P1,False,Ks-Kc-Kd-Kh-3c-4c-5c-6c-7c-8c@2,P2,False,5h-9d-Jh@3,P3,False,4s-9h-Qd", "P0", null, "P0");

        Send(scene, "noxam");

        Assert.True(scene.seats[1].baoXamSprite.gameObject.activeSelf);
        Assert.Contains(Program.cards(scene.potTemp), new[] { "3c 4c 5c 6c 7c 8c", "Ks Kc Kd Kh" });
    }

    [Fact]
    public void PassedPlayersAreSkippedUntilPlayReturnsToTheLastPlayer()
    {
        TableScene scene = Resume("0,P0,False,5s-6h-7d-9s-Tc@1,P1,False,5d-6c@2,P2,False,3h-4s@3,P3,False,3c-4d-8c-Ks", "P3", null, "P3");
        Assert.Equal("3c", Program.cards(scene.potTemp));

        Send(scene, "pass");

        // P1 played 5d, P2 passed, P3 8c; the human and P2, having passed, were skipped, and P1
        // passed: P3 leads a new cycle.
        Assert.Equal("4d", Program.cards(scene.potTemp));
        Assert.Equal("", Program.cards(scene.pot));
        Assert.All(scene.seats, s => Assert.False(s.passIcon.gameObject.activeSelf));
        Assert.True(scene.seats[3].bao1Sprite.gameObject.activeSelf);
        Assert.Equal(5, scene.seats[0].player.getCardList().Count);
        Assert.True(scene.passButton.gameObject.activeSelf);
    }

    [Fact]
    public void RoundEndScoresCardsTwosAndFoursAndTheWinnerLeadsNext()
    {
        PlayerPrefs.SetInt("total_ak_four", 7);
        TableScene scene = Resume("0,P0,False,3c@1,P1,False,3s-4d-5s-7s-8c-Tc-Ts-Jh-Qc-Kh@2,P2,False,2s-2c-4h@3,P3,False,9s-9c-9d-9h-5c", "P0", null, "P3");

        Send(scene, "3c", "play");

        Assert.Equal(new[] { 40, -15, -13, -12 }, Scores(scene));
        Assert.Equal(scene.seats[0].player, scene.table.getActor());
        Assert.All(scene.seats, s => Assert.Equal(10, s.player.getCardList().Count));
        Assert.Equal(1, CacheUtils.getWon());
        Assert.Equal(2, CacheUtils.getPlayed());
        Assert.Equal(1, PlayerPrefs.GetInt(SPConstant.KEY_MOST_PLAY));
        PlayerPrefs.SetInt("totalLoseToFake", 1);
        Assert.False(scene.table.isValidFake());
    }

    [Fact]
    public void BreakingABao1PaysEveryonesLossAlone()
    {
        TableScene scene = Resume("0,P0,False,5d-Kh-3h@1,P1,False,4c-Ah@2,P2,False,3s@3,P3,False,3c", "P1", null, "P1");
        Assert.True(scene.seats[1].bao1Sprite.gameObject.activeSelf);

        Send(scene, "5d", "play");

        Assert.Equal(new[] { -4, 4, 0, 0 }, Scores(scene));
        // A lost round is played, not won.
        Assert.Equal(0, CacheUtils.getWon());
        Assert.Equal(2, CacheUtils.getPlayed());
        PlayerPrefs.SetInt("totalLoseToFake", 1);
        Assert.True(scene.table.isValidFake());
    }

    [Fact]
    public void BackSavesTheRoundAndResumeRestoresIt()
    {
        TableScene scene = Open();
        Send(scene, "noxam");
        OfflineCard lowest = Lowest(scene.seats[0].player.getCardList());
        Send(scene, lowest.toCacheString(), "play");
        Assert.NotEqual("", PlayerPrefs.GetString("p1-info"));
        scene.seats[2].player.score = 12;
        string before = Seats(scene);
        string pot = Program.cards(scene.potTemp);
        string actor = scene.table.getActor().getNickName();

        Send(scene, "back");
        Assert.Equal("MainMenu", EngineLoop.requestedLevel);

        TableScene resumed = Reopen();
        Assert.Equal(before, Seats(resumed));
        Assert.Equal(pot, Program.cards(resumed.potTemp));
        Assert.Equal(actor, resumed.table.getActor().getNickName());
    }

    [Fact]
    public void ARoundSavedAsTheHumanPlayedTheLastCardEndsWithTheHumansWin()
    {
        // The human's hand is saved empty while the last card still goes to the pot.
        TableScene scene = Resume("0,P0,False,@1,P1,False,5c-9d@2,P2,False,3h-4s-6d@3,P3,False,Qc", "P0", "0,8c", "P0");

        Assert.Equal(new[] { 6, -2, -3, -1 }, Scores(scene));
    }

    [Fact]
    public void ResumingAfterACycleWasWonBringsBackAnEmptyPot()
    {
        TableScene scene = Resume("0,P0,False,2s-5h-9c@1,P1,False,3c-4d@2,P2,False,3h-4s@3,P3,False,3d-4h", "P0", null, "P0");
        Send(scene, "noxam", "2s", "play");
        Assert.Equal("", Program.cards(scene.potTemp));
        Send(scene, "back");

        TableScene resumed = Reopen();
        Assert.Equal("", Program.cards(resumed.potTemp));
        Send(resumed, "noxam", "5h");
        Assert.True(resumed.playButton.isEnabled);
        Send(resumed, "play");
        // Nobody beats the five either: it went to the pot and the human leads again.
        Assert.Equal(new[] { "9c" }, Codes(resumed.seats[0].player.getCardList()));
        Assert.Equal(resumed.seats[0].player, resumed.table.getActor());
    }

    // Opens the saved round again, as the menu's Continue does after the table was left.
    private static TableScene Reopen()
    {
        EngineLoop.Clear();
        OfflineBaseTable.listPlayer.Clear();
        SPConstant.RESUME = true;
        return Open();
    }

    private static OfflineCard Lowest(IEnumerable<OfflineCard> cards)
    {
        return cards.OrderBy(c => c, new CardCompare()).First();
    }

    // The seats and the human hand as the screen shows them.
    private static string Seats(TableScene scene)
    {
        string screen = Program.screen(scene);
        return screen.Substring(screen.IndexOf('\n') + 1, screen.IndexOf("Pot:") - screen.IndexOf('\n') - 1);
    }

    [Fact]
    public void LeaderboardTapSignsInAndOpensOnTheNextFrame()
    {
        typeof(GameManager).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        TableScene scene = Open();
        StringWriter output = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(output);
        try
        {
            scene.seats[0].player.score = 25;
            scene.table.PostToLeaderboard();
            Program.deliver(scene, "leaderboard");
            Assert.True(GameManager.Instance.Authenticated);
            Assert.Equal("", output.ToString());
            EngineLoop.RunFrame(0.1f);
            Assert.StartsWith("leaderboard:", output.ToString());

            scene.table.PostToLeaderboard();
            scene.seats[0].player.score = 10;
            scene.table.PostToLeaderboard();
            GameManager.Instance.ShowLeaderboardUI();
        }
        finally
        {
            Console.SetOut(stdout);
        }
        Assert.Contains(SPConstant.LEADER_BOARD_HEIGHT_SCORE + ": 25", output.ToString());
        Assert.DoesNotContain(": 10", output.ToString());
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void BannerLoadsAndMovesToItsPlace(bool top)
    {
        SPConstant.isAdsTop = top;
        TableScene scene = Open();

        Assert.True(MainMenu.getBannerView().isShown);
        Assert.Equal(top ? SPConstant.AppBannerTopPos : Vector3.zero, scene.appTopBanner.localPosition);
        Assert.Equal(top ? Vector3.zero : SPConstant.AppBannerBottomPos, scene.appBottomBanner.localPosition);
    }

    [Fact]
    public void CustomAdTakesTheBannersPlaceWithoutLoadingIt()
    {
        MainMenu.hideBannerView();
        PlayerPrefs.SetInt("isUseCustomAds", 1);
        SPConstant.IMG_POKER = new Texture2D();
        TableScene scene = Open();

        Assert.False(MainMenu.getBannerView().isShown);
        Assert.True(OfflineTable.AdsPostionHasChanged);
        Assert.Equal(SPConstant.AppBannerBottomPos, scene.appBottomBanner.localPosition);
    }

    [Fact]
    public void VolumeToggleSwitchesTheIcons()
    {
        TableScene scene = Open();

        Send(scene, "sound");
        Assert.Equal(0f, NGUITools.soundVolume);
        Assert.True(scene.volumeOff.gameObject.activeSelf);
        Assert.False(scene.volumeOn.gameObject.activeSelf);
        Send(scene, "sound");
        Assert.Equal(1f, NGUITools.soundVolume);
        Assert.True(scene.volumeOn.gameObject.activeSelf);
    }

    [Fact]
    public void FinishStopsTheBotsWaiting()
    {
        SPConstant.BotThingkingTime = 5f;
        TableScene scene = Resume("0,P0,False,5s-6h-7d@1,P1,False,3c-9c-Jh@2,P2,False,3h-Ts@3,P3,False,4d-8c-Ks", "P0", null, "P3");

        Send(scene, "finish", "5s");
        double start = EngineLoop.time;
        Send(scene, "play");

        // All three bots answered within one thinking time.
        Assert.Equal("Ks", Program.cards(scene.potTemp));
        Assert.True(EngineLoop.time - start < 5);
    }
}
