/*
 * Picks cards from a hand that include the card the player selected and beat the hand on the
 * table. getCardList sorts the hand with CardCompare and dispatches on the table hand's type. Sets
 * go to getOnOfKind, straights to findStraight, and runs of consecutive pairs to
 * findStraightTwoPair. Where a rank-12 top card or a three-pair run allows it, it falls back to
 * four of a kind or a run of pairs. Each of these searches returns the found cards or an empty
 * list, never null.
 */
using System.Collections.Generic;
using SouthernPoker;
using UnityEngine;

public class SuggestionCard
{
    public SuggestionCard()
    {
    }

    /// <summary>
    /// evalueResult must be non-null, and its last simple card is taken as the table hand's top. A
    /// single card other than rank 12 matches no branch, so the result is empty.
    /// </summary>
    public static List<OfflineCard> getCardList(List<OfflineCard> sortedCards, OfflineCard cardSelected, EvalueResult evalueResult)
    {
        List<OfflineCard> list = new List<OfflineCard>();

        if (sortedCards.Count < 1)
        {
            return list;
        }

        sortedCards.Sort(new CardCompare());

        int type = evalueResult.getHandValueType();

        OfflineSimpleCard card = evalueResult.getSimpleCards()[evalueResult.getSimpleCards().Length - 1];
        int rankHighest = card.getRank();
        int suitHighest = card.getSuit();

		// A lone rank-12 card can be answered by three consecutive pairs or, failing that, any
		// four of a kind. Targets of -1 let any rank pass.
		if(type == HandValueType.HIGH_CARD && card.getRank() == 12)
		{
			list = findStraightTwoPair(sortedCards, cardSelected, -1, -1, 3); // 3 doi
			if(list.Count == 0)
			{
				list = getOnOfKind(sortedCards, cardSelected, -1, -1, 4); // 4 cay, tu quy
			}
		}
		else
		if (type == HandValueType.ONE_PAIR)
		{
			// Looks for a higher pair. If there is none and the table pair's top is rank 12, four
			// consecutive pairs or any four of a kind are tried instead.
			list = getOnOfKind(sortedCards, cardSelected, rankHighest, suitHighest, 2);

			if(list.Count == 0)
			{
				if(card.getRank() == 12)
				{
					list = findStraightTwoPair(sortedCards, cardSelected, -1, -1, 4);
					if(list.Count == 0)
					{
						list = getOnOfKind(sortedCards, cardSelected,-1, -1, 4);
					}
				}
			}
		}
        else
		if (type == HandValueType.THREE_OF_A_KIND)
		{
			list = getOnOfKind(sortedCards, cardSelected, rankHighest, suitHighest, 3);
		}
		else
        if (type == HandValueType.FOUR_OF_A_KIND)
        {
            // Looks for a higher four of a kind, otherwise any run of four consecutive pairs.
            list = getOnOfKind(sortedCards, cardSelected, rankHighest, suitHighest, 4);
			if(list.Count == 0)
			{
				list = findStraightTwoPair(sortedCards, cardSelected, -1, -1, 4);
			}
        }
        else
		if (type == HandValueType.STRAIGHT)
        {
            list = findStraight(sortedCards, cardSelected, evalueResult.getSimpleCards());
        }
        else
        if (type == HandValueType.STRAIGHT_TWO_PAIR)
        {
            // Length/2 is the number of pairs on the table, so the answer must be a run of the
            // same number of pairs with a higher top.
            list = findStraightTwoPair(sortedCards, cardSelected, rankHighest, suitHighest, evalueResult.getSimpleCards().Length/2);

			if(list.Count == 0)
			{
				// Only a run of three pairs may be answered with four of a kind, of any rank.
				if(evalueResult.getSimpleCards().Length/2 == 3)
				{
					list = getOnOfKind(sortedCards, cardSelected, -1, -1, 4);
				}
			}
        }

        return list;
    }

    /// <summary>
    /// Searches the rank-ordered hand for totalPair pairs of consecutive ranks, never using rank
    /// 12. The run's top card must beat rankTarget and suitTarget, and the run must include
    /// cardSelected. Returns an empty list when there are fewer than six cards or nothing
    /// qualifies.
    /// </summary>
    public static List<OfflineCard> findStraightTwoPair(List<OfflineCard> sortedCards, OfflineCard cardSelected, int rankTarget, int suitTarget, int totalPair)
    {
        List<OfflineCard> list = new List<OfflineCard>();

        int n = sortedCards.Count;

        if (n < 6)
        {
            return list;
        }

        int total = totalPair*2;

        OfflineCard card;
        card = sortedCards[0];
        int preRank = card.getRank();

        list.Add(card);

        for (int i = 1; i < n; ++i)
        {
            card = sortedCards[i];
            // A card matching the previous rank extends the pair. Any other card starts over from
            // itself, and continue keeps it past the Clear at the end of the loop.
            if (card.getRank() == preRank && card.getRank() != 12)
            {
                list.Add(card);
            }
            else
            {
                list.Clear();
                list.Add(card);
                preRank = card.getRank();
                continue;
            }

            // Once a pair is held, preRank steps to the next rank and the inner loop takes the
            // first two cards of each following rank. Example: ranks 3,3,4,4,5,5 with totalPair 3
            // give the pair at i = 1, then 4,4 and 5,5 fill six cards.
            if (list.Count == 2)
            {
                preRank++;

                // tim doi tiep theo
                List<OfflineCard> tempList = new List<OfflineCard>();

                for (int j = i + 1; j < n; ++j)
                {
                    card = sortedCards[j];
                    if (card.getRank() != preRank || card.getRank() == 12)
                    {
                        continue;
                    }

                    tempList.Add(card);
                    if (tempList.Count == 2)
                    {
                        // add them vao list
                        preRank++;
                        list.AddRange(tempList);
                        tempList.Clear();
                    }

                    if (list.Count == total)
                    {
                        // card is the last one added, the top of the run; targets of -1 accept any
                        // rank.
                        if (card.getRank() > rankTarget || (card.getRank() == rankTarget && card.getSuit() > suitTarget))
                        {
                            if (list.Contains(cardSelected))
                            {
                                return list;
                            }
                        }
                        // A run that fails the target or lacks the selected card is dropped, and
                        // the outer loop goes on from the next card.
                        list.Clear();
                        break;
                    }
                }
            }
            // Runs after every step that did not start a new rank, so a held pair never carries
            // over. Because preRank was advanced, a third card of the same rank starts over and a
            // fourth can form a new pair.
            list.Clear();
        }

        return new List<OfflineCard>();
    }

    /// <summary>
    /// Finds a straight of the table straight's length that starts no lower than its lowest rank,
    /// beats its top rank and suit, and includes cardSelected; otherwise returns an empty list.
    /// Each start is extended by later cards one rank higher, never rank 12, and a gap ends that
    /// start.
    /// </summary>
    protected static List<OfflineCard> findStraight(List<OfflineCard> sortedCards, OfflineCard cardSelected, OfflineSimpleCard[] simpleCards)
    {
        int n = simpleCards.Length;

        int rankLowest = simpleCards[0].getRank();

        int rankHighest = simpleCards[n - 1].getRank();
        int suitHighest = simpleCards[n - 1].getSuit();

        int sizeOfCardList = sortedCards.Count;

        if (sizeOfCardList < n)
        {
            return new List<OfflineCard>();
        }

        List<OfflineCard> result = new List<OfflineCard>();
        int pre;
        OfflineCard currentCard;
        for (int i = 0; i < sizeOfCardList; i++)
        {
            result.Add(sortedCards[i]);

            pre = sortedCards[i].getRank();

            if (pre < rankLowest)
            {
                result.Clear();
                continue;
            }
            else
            {
                for (int j = i + 1; j < sizeOfCardList; j++)
                {
                    // A run that grew past n cards without winning stops this start.
                    if (result.Count > n)
                    {
                        break;
                    }

                    currentCard = sortedCards[j];

                    if (currentCard.getRank() != 12 && currentCard.getRank() == pre + 1)
                    {
                        result.Add(currentCard);
                        pre = currentCard.getRank();
                    }
                    else
                    if (currentCard.getRank() == pre)
                    {
                        // A duplicate rank at the top replaces the last card, trying a higher suit
                        // against the target; the selected card replaces its rank anywhere.
                        if (result.Count == n || currentCard == cardSelected)
                        {
                            result[result.Count - 1] = currentCard;
                        }
                    }
                    else
                    {
                        result.Clear();
                        break;
                    }

                    // currentCard is now the run's last card, whether it was appended or swapped
                    // in. Example: with table 3-4-5 and hand 4,5,6, start 4 takes 5 and 6 and
                    // reaches three cards with 6 > 5, so the run is returned if the selected card
                    // is in it.
                    if (result.Count == n)
                    {
                        if (currentCard.getRank() > rankHighest || (currentCard.getRank() == rankHighest && currentCard.getSuit() > suitHighest))
                        {
                            if (result.Contains(cardSelected))
                            {
                                return result;
                            }
                            else
                            {
                                Debug.Log("ko chua card selected");
                                break;
                            }
                        }
                    }
                }
                result.Clear();
            }
        }

        return new List<OfflineCard>();
    }

    /// <summary>
    /// Finds totalOfKind adjacent cards of one rank that beat rankTarget and suitTarget and include
    /// cardSelected, or returns an empty list. The first card of a group is taken without the
    /// target test. Each later card needs a higher rank, or the same rank and a higher suit.
    /// Example: with a target pair of rank 5 and suit 2, hand 5 (suit 1) and 5 (suit 3) lets the
    /// second card pass on suit, and the pair is returned if it holds the selected card.
    /// </summary>
    public static List<OfflineCard> getOnOfKind(List<OfflineCard> sortedCards, OfflineCard cardSelected, int rankTarget, int suitTarget, int totalOfKind)
    {
        List<OfflineCard> list = new List<OfflineCard>();
        int n = sortedCards.Count;
        if (n < totalOfKind)
        {
            return list;
        }

        OfflineCard card = sortedCards[0];
        int preRank = card.getRank();
        list.Add(card);

        for (int i = 1; i < n; i++)
        {
            card = sortedCards[i];

            if (card.getRank() == preRank)
            {
                // A same-rank card that fails the target falls through and restarts the group from
                // itself.
                if (preRank > rankTarget || (preRank == rankTarget && card.getSuit() > suitTarget))
                {
                    list.Add(card);

                    if (list.Count == totalOfKind)
                    {
                        if (list.Contains(cardSelected))
                        {
                            return list;
                        }
                        else
                        {
                            // Drops the first card so a later set of the same rank can still be
                            // tried.
                            list.RemoveAt(0);
                            preRank = card.getRank();
                        }
                    }
                    continue;
                }
            }

            list.Clear();
            list.Add(card);
            preRank = card.getRank();
        }

        return new List<OfflineCard>();
    }

    /// <summary>
    /// Returns the first card with rank 0 and suit 0, or null.
    /// </summary>
    public static OfflineCard getThreeSpade(List<OfflineCard> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            OfflineCard card = list[i];
            if (card.getRank() == 0 && card.getSuit() == 0)
            {
                return card;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns true if any card has the given rank; a null list gives false.
    /// </summary>
    public static bool hasCard(List<OfflineCard> list, int rank)
    {
        if (list == null)
        {
            return false;
        }
        foreach (OfflineCard card in list)
        {
            if (card.getRank() == rank)
            {
                return true;
            }
        }
        return false;
    }

    public static bool hasCard(List<OfflineCard> list, int rank, int suit)
    {
        if (list == null)
        {
            return false;
        }
        foreach (OfflineCard card in list)
        {
            if (card.getRank() == rank && card.getSuit() == suit)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same search as the one-argument hasCard but without its null check, so the list must not be
    /// null.
    /// </summary>
    public static bool hasCardRank(List<OfflineCard> list, int rank)
    {
        foreach (OfflineCard card in list)
        {
            if (card.getRank() == rank)
            {
                return true;
            }
        }
        return false;
    }
}
