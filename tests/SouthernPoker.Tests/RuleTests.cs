using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SouthernPoker;
using Xunit;

public class RuleTests : TableTest
{
    [Fact]
    public void HandStringsDealThroughTheRealDeckOnce()
    {
        OfflineDeck deck = new OfflineDeck(new GameObject("Deck").AddComponent<OfflineTable>());

        Assert.Equal(new[] { "Qs", "Qh", "Qc", "Qd", "2s" }, Codes(FakeCards.getListCards(deck, "Qs,Qh,Qc,Qd,2s")));
        Assert.All(FakeCards.getListCards(deck, "Qs,2s"), Assert.Null);
        Assert.NotEmpty(BestCards.deal(new OfflineDeck(new GameObject("Deck").AddComponent<OfflineTable>()), ""));
        // The preset is drawn at random; the cards already dealt are skipped, so it may be empty.
        List<OfflineCard> best = BestCards.deal(deck, "");
        Assert.Equal(best.Count, best.Distinct().Count());
        Assert.DoesNotContain(best, c => "Qs Qh Qc Qd 2s".Contains(c.toCacheString()));

        deck.shuffle();
        List<OfflineCard> all = new List<OfflineCard>();
        for (OfflineCard c = deck.deal(); c != null; c = deck.deal())
        {
            all.Add(c);
        }
        Assert.Equal(52, all.Distinct().Count());
    }

    [Fact]
    public void EvalueCacheStringReadsBackTheSameCards()
    {
        EvalueResult e = HandEvaluator.getEvalueCard(Cards("3c,Ah,2d"));

        Assert.Equal("4,Ah-2d-3c", e.toCacheString());
        EvalueResult back = new EvalueResult(e.toCacheString());
        Assert.Equal(HandValueType.STRAIGHT, back.getHandValueType());
        Assert.Equal(new[] { "Ah", "2d", "3c" }, back.getSimpleCards().Select(c => c.toCacheString()));
    }

    [Theory]
    [InlineData("5s", HandValueType.HIGH_CARD)]
    [InlineData("5s,5c", HandValueType.ONE_PAIR)]
    [InlineData("5s,6c", -1)]
    [InlineData("5s,5c,5d", HandValueType.THREE_OF_A_KIND)]
    [InlineData("Qs,Kc,Ad", HandValueType.STRAIGHT)]
    [InlineData("Ks,Ac,2d", -1)]
    [InlineData("5s,5c,5d,5h", HandValueType.FOUR_OF_A_KIND)]
    [InlineData("As,2c,3d,4h,5s", HandValueType.STRAIGHT)]
    [InlineData("3s,4c,5d,6h,8s", -1)]
    public void HandsAreRecognised(string codes, int type)
    {
        EvalueResult e = HandEvaluator.getEvalueCard(Cards(codes));

        Assert.Equal(type, e == null ? -1 : e.getHandValueType());
    }

    [Theory]
    [InlineData("Kd", "0,9c", "3s", true)]
    [InlineData("9h", "0,9c", "3s", false)]
    [InlineData("Kd,Kh", "0,9c", "3s", false)]
    [InlineData("7s,7c,7d,7h", "0,2c", "3s", true)]
    [InlineData("7s,7c,7d,7h", "1,2c-2d", "3s", false)]
    [InlineData("5c", null, "2s,2h", false)]
    [InlineData("2s", null, "", true)]
    [InlineData("5c,9d", null, "3s", false)]
    public void CheckValidTakesOnlyAPlayThatBeatsThePot(string play, string pot, string rest, bool valid)
    {
        List<OfflineCard> cards = Cards(play + (rest == "" ? "" : "," + rest));
        List<OfflineCard> selected = cards.GetRange(0, play.Split(',').Length);

        Assert.Equal(valid, HandEvaluator.checkValid(selected, pot == null ? null : new EvalueResult(pot), cards));
    }

    [Theory]
    [InlineData("3s,4c,5d,6h,7s,8c,9d,Th,Js,Qc", 10)]
    [InlineData("2s,2c,2d,2h,3d,5c,7c,9h,Jc,Kd", 4)]
    [InlineData("3s,5s,7s,9s,Js,Ks,4c,6c,8c,Tc", 10)]
    [InlineData("3s,3c,3d,6s,6c,6d,9s,9c,9d,Kh", 9)]
    [InlineData("3s,3c,5d,5h,7s,7c,9d,9h,Js,Jc", 10)]
    [InlineData("3s,4c,6d,8h,9c,Jd,Qh,Ks,Ac,5h", 0)]
    [InlineData("5s,6c,7d,8h,9s,Tc,Jd,Qh,Ks,Ac", 10)]
    public void InstantWinsAtTheDeal(string hand, int winning)
    {
        List<OfflineCard> win = HandEvaluator.checkForWinST(Cards(hand));

        Assert.Equal(winning, win == null ? 0 : win.Count);
    }

    [Theory]
    [InlineData("4s,7s,7d,9c", "7s", "1,5s-5c", "7s 7d")]
    [InlineData("3s,3c,4d,4h,5s,5c,9d", "4d", "0,2s", "3s 3c 4d 4h 5s 5c")]
    [InlineData("6s,7h,8c,Qd", "7h", "4,3s-4c-5d", "6s 7h 8c")]
    [InlineData("6s,7h,8c,Qd", "Qd", "4,3s-4c-5d", "")]
    [InlineData("5s,6s,6h,7c,Qd", "6h", "4,3s-4c-5d", "5s 6h 7c")]
    [InlineData("4s,4c,4d,4h,9c", "4h", "5,5s-5c-6d-6h-7s-7c", "4s 4c 4d 4h")]
    public void SuggestionsHoldTheSelectedCardAndAnswerThePot(string hand, string selected, string pot, string suggested)
    {
        List<OfflineCard> cards = Cards(hand);
        OfflineCard card = cards.Find(c => c.toCacheString() == selected);

        Assert.Equal(suggested, string.Join(" ", Codes(SuggestionCard.getCardList(cards, card, new EvalueResult(pot)))));
    }

    [Fact]
    public void TopPlayerRanksTheSeatsByScore()
    {
        TableScene scene = Open();
        int[] scores = { 5, 30, -10, 12 };
        for (int i = 0; i < 4; i++)
        {
            scene.seats[i].player.score = scores[i];
        }

        Assert.Equal(new[] { 30, 12, 5, -10 }, TopPlayer.listTopPlayer().Select(p => p.score));
        Assert.Equal(scene.seats[1].player, TopPlayer.topPlayer());
        Assert.Equal(scene.seats[2].player, TopPlayer.chickenPlayer());
        Assert.Equal(40, TopPlayer.topMorechicken());
        Assert.Equal(-25, TopPlayer.moreTopBot());
        scene.seats[0].player.score = 50;
        Assert.Equal(scene.seats[1].player, TopPlayer.topBotPlayer());
    }

    [Fact]
    public void FakeCardsRedealTheBotsAroundASetOfThePlaysSize()
    {
        TableScene scene = Open();
        OfflinePlayer actor = scene.seats[1].player;
        List<OfflineCard> before = scene.seats.Skip(1).SelectMany(s => s.player.getCardList()).ToList();

        Assert.Empty(FakeBotExecutes.randomHighCard(Cards("3s,3c"), false, actor));
        Assert.Equal(before, scene.seats.Skip(1).SelectMany(s => s.player.getCardList()));

        PlayerPrefs.SetInt("isUseFakeCard", 1);
        List<OfflineCard> pair = FakeBotExecutes.randomHighCard(Cards("3s,3c"), false, actor);

        Assert.Equal(2, pair.Count);
        Assert.Equal(pair[0].getRank(), pair[1].getRank());
        Assert.Subset(actor.getCardList().ToHashSet(), pair.ToHashSet());
        List<OfflineCard> after = scene.seats.Skip(1).SelectMany(s => s.player.getCardList()).ToList();
        Assert.Equal(before.ToHashSet(), after.ToHashSet());
        Assert.Equal(30, after.Count);
        Assert.All(scene.seats.Skip(1), s => Assert.Null(HandEvaluator.checkForWinST(new List<OfflineCard>(s.player.getCardList()))));

        // Three pooled cards hold no four of a kind: nothing is found and no hand changes.
        before = Cards("Kd,8c,4h");
        for (int i = 1; i < 4; i++)
        {
            scene.seats[i].player.getCardList().Clear();
            scene.seats[i].player.getCardList().Add(before[i - 1]);
        }
        Assert.Empty(FakeBotExecutes.randomHighCard(Cards("2s"), true, actor));
        Assert.Equal(before, scene.seats.Skip(1).SelectMany(s => s.player.getCardList()));
    }
}
