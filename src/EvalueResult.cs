/*
 * Holds a hand's type code and a rank-and-suit snapshot of its cards, built either from a card
 * list or by parsing a cached string. toCacheString writes the type, a comma and the cards' own
 * cache strings joined by dashes, the layout that the string constructor splits.
 */
using System.Collections.Generic;

using SouthernPoker;

public class EvalueResult
{

    private int handValueType;
    private OfflineSimpleCard[] simpleCards;

    public EvalueResult(int handValueType, List<OfflineCard> cardList)
    {
        this.handValueType = handValueType;
        simpleCards = new OfflineSimpleCard[cardList.Count];

        for (int i = 0; i < simpleCards.Length; i++)
        {
            OfflineCard card = cardList[i];
            simpleCards[i] = new OfflineSimpleCard(card.getRank(), card.getSuit());
        }
    }

    // handValueType, card1-card2-card3
    public EvalueResult(string data)
    {
        string[] ss = data.Trim().Split(',');

        handValueType = int.Parse(ss[0].Trim());

        string[] ss2 = ss[1].Trim().Split('-');

        simpleCards = new OfflineSimpleCard[ss2.Length];

        for (int i = 0; i < ss2.Length; ++i)
        {
            string s = ss2[i];
            // Each token's first character is looked up as the rank symbol and its second as the
            // suit symbol, through OfflineBaseCard.
            simpleCards[i] = new OfflineSimpleCard(OfflineBaseCard.GetRankBySymbol(s[0].ToString()), OfflineBaseCard.GetSuitBySymbol(s[1].ToString()));
        }
    }

    public string toCacheString()
    {
        string s = handValueType + ",";
        string m = string.Empty;

        foreach (OfflineSimpleCard c in simpleCards)
        {
            m += c.toCacheString() + "-";
        }

        // Trims the trailing dash. With no cards m is empty and Substring(0, -1) throws, so a
        // result needs at least one card.
        string str = s + m.Substring(0, m.Length - 1);
        return str;
    }

    public int getHandValueType()
    {
        return handValueType;
    }

    public OfflineSimpleCard[] getSimpleCards()
    {
        return simpleCards;
    }
}
