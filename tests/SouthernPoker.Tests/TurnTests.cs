using System.Collections.Generic;
using UnityEngine;
using SouthernPoker;
using Xunit;

public class TurnTests : TableTest
{
    private static TableScene HumanFacing(string pot, string hand)
    {
        return Resume("0,P0,False," + hand + "@1,P1,False,3c-4d@2,P2,False,3h-4s@3,P3,False,3d-4h", "P0", pot, "P3");
    }

    [Fact]
    public void TapsSelectAndTheButtonTakesOnlyAPlayThatBeatsThePot()
    {
        TableScene scene = HumanFacing("0,9c", "5h-Kd-Ac-7s");

        Send(scene, "5h");
        Assert.True(scene.seats[0].player.getCardList().Find(c => c.toCacheString() == "5h").isSelected());
        Assert.False(scene.playButton.isEnabled);
        Assert.NotNull(Send(scene, "play"));
        Send(scene, "5h", "Kd");
        Assert.Equal(new[] { "Kd" }, Codes(Get<List<OfflineCard>>(scene.table, "cardToPlayList")));
        Assert.True(scene.playButton.isEnabled);
        Send(scene, "Ac");
        Assert.False(scene.playButton.isEnabled);
        Send(scene, "Ac", "play");

        Assert.Equal(new[] { "5h", "7s", "Ac" }, Codes(scene.seats[0].player.getCardList()));
    }

    [Theory]
    [InlineData("1,5s-5c", "7s-7d-9c-Jh", "7s", "7s 7d")]
    [InlineData("4,3s-4c-5d", "6s-7h-8c-Qd", "6s", "6s 7h 8c")]
    [InlineData("0,2s", "9s-9c-9d-9h-3c", "9d", "9s 9c 9d 9h")]
    public void ATapCompletesTheSetThatAnswersThePot(string pot, string hand, string tap, string selected)
    {
        TableScene scene = HumanFacing(pot, hand);

        Send(scene, tap);
        List<OfflineCard> play = new List<OfflineCard>(Get<List<OfflineCard>>(scene.table, "cardToPlayList"));
        Assert.Equal(selected, string.Join(" ", Codes(play)));
        Assert.True(scene.playButton.isEnabled);
        Send(scene, "play");

        Assert.All(play, c => Assert.DoesNotContain(c, scene.seats[0].player.getCardList()));
    }

    [Fact]
    public void PassLeavesTheHandAndMarksTheSeat()
    {
        TableScene scene = HumanFacing("0,2s", "5h-Kd");

        Send(scene, "pass");

        // Nobody beats the two: P3 leads a new cycle and the human is asked again.
        Assert.Equal(2, scene.seats[0].player.getCardList().Count);
        Assert.Equal(scene.seats[0].player, scene.table.getActor());
        Assert.Equal("3d", Program.cards(scene.potTemp));
    }

    [Fact]
    public void HumanFourOfAKindBeatsATwoAndABotsFourBeatsThat()
    {
        PlayerPrefs.SetInt("total_ak_deuce", 7);
        PlayerPrefs.SetInt("total_ak_fourKind", 5);
        TableScene scene = Resume("0,P0,False,7s-7c-7d-7h-3c@1,P1,False,9s-9c-9d-9h-4c@2,P2,False,3h-4s@3,P3,False,3d-4h", "P0", "0,2s", "P3");

        Send(scene, "7s", "play");

        Assert.Equal("9s 9c 9d 9h", Program.cards(scene.potTemp));
        Assert.Equal(new[] { 7 - 10, 10, 0, -7 }, Scores(scene));
    }

    [Fact]
    public void BotFourOfAKindBeatsATwo()
    {
        PlayerPrefs.SetInt("total_ak_deuce", 7);
        TableScene scene = Resume("0,P0,False,3c-5h@1,P1,False,8s-8c-8d-8h-5c@2,P2,False,3h-4s@3,P3,False,3d-4h", "P1", "0,2h", "P0");

        Assert.Equal("8s 8c 8d 8h", Program.cards(scene.potTemp));
        Assert.Equal(new[] { -7, 7, 0, 0 }, Scores(scene));
    }
}

public class BotTests : TableTest
{
    [Theory]
    [InlineData("4s-4c-4d-4h-6s-8c-9d-Jh", null, 150, false, "4s 4c 4d 4h")]
    [InlineData("4s-4c-4d-4h-6s-8c-9d-Jh", null, 50, false, "6s")]
    [InlineData("3s-4c-5d-9h-Jc-Kd", null, 50, false, "3s 4c 5d")]
    [InlineData("5s-9c-Kd", null, 50, true, "Kd")]
    [InlineData("6s-6c-Jh-Jd-3c", "1,5s-5c", 50, false, "6s 6c")]
    [InlineData("6s-7h-8c-9d", "4,3s-4c-5d", 50, false, "6s 7h 8c")]
    [InlineData("6s-9c-Kd", "0,5c", 50, true, "Kd")]
    [InlineData("6s-9c-Kd", "0,5c", 50, false, "6s")]
    [InlineData("5c-2s-2h", "0,4d", 50, false, "2h")]
    public void BotLeadsAndAnswers(string hand, string pot, int aggression, bool nextOnOneCard, string played)
    {
        TableScene scene = Open();
        if (nextOnOneCard)
        {
            scene.seats[2].player.bao1();
        }
        EvalueResult evalue = pot == null ? null : new EvalueResult(pot);

        List<OfflineCard> cards = OfflineBotExecutes.getCards("P1", Cards(hand.Replace('-', ',')), evalue, aggression, scene.seats[0].player, scene.seats[1].player, scene.seats[2].player, false);

        Assert.Equal(played, string.Join(" ", Codes(cards)));
    }
}
