using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SouthernPoker;
using Xunit;

public class TableTests : TableTest
{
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
        OfflineCard lowest = all.OrderBy(c => c, new CardCompare()).First();
        Assert.Contains(lowest, scene.table.getActor().getCardList());
    }
}
