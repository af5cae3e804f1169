/*
 * Judges card plays. getEvalueCard classifies a list of cards as a single, a pair, three or four
 * of a kind, or a straight, and checkValid uses it to decide whether a proposed play beats the
 * hand on the table. playerKillOrFault scores four of a kind played over a lone rank-12 card or
 * over another four of a kind, keeping the chain in static fields on OfflineTable. checkForWinST
 * tests a whole hand for instant-win patterns. getEvalueCard, checkValid and checkForWinST all
 * sort the list they are given in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SouthernPoker;

public class HandEvaluator
{
    /// <summary>
    /// Returns true when sortedCards may be played from myCardList over the table hand e, where e
    /// is null when the table is empty. The play is refused if it leaves only rank-12 cards in
    /// hand, forms no recognised hand, or does not beat e. Evaluating sorts sortedCards in place,
    /// so afterwards its last card is the highest.
    /// </summary>
    public static bool checkValid(List<OfflineCard> sortedCards, EvalueResult e, List<OfflineCard> myCardList)
    {
        if (sortedCards == null || sortedCards.Count < 1)
        {
            return false;
        }

        // List.Remove takes out one matching occurrence per played card, using OfflineCard's
        // equality.
        List<OfflineCard> remainingCards = new List<OfflineCard>(myCardList);

        foreach (OfflineCard c in sortedCards)
        {
            remainingCards.Remove(c);
        }

        // remain vse 2
        bool onlyTwosRemain = true;

        // Playing out the whole hand is allowed, so an empty remainder does not count as only
        // rank-12 cards.
        if (remainingCards.Count == 0)
        {
            onlyTwosRemain = false;
        }

        // Any card other than rank 12 left in hand clears the flag. For example, leaving two
        // rank-12 cards and nothing else refuses the play.
        foreach (OfflineCard c in remainingCards)
        {
            if (c.getRank() != 12)
            {
                onlyTwosRemain = false;
                break;
            }
        }

        if (onlyTwosRemain)
        {
            // ko danh dc
            return false;
        }

        EvalueResult e1 = getEvalueCard(sortedCards);
        if (e1 == null)
        {
            return false;
        }

        // Nothing is on the table, so any recognised hand may lead.
        if (e == null)
        {
            return true;
        }

        int type1 = e1.getHandValueType();
        int type0 = e.getHandValueType();

        int size1 = sortedCards.Count;
        int size0 = e.getSimpleCards().Length;

        // With the same type and length, the play wins only if its top rank is strictly higher.
        // Suits are not compared, so equal top ranks lose. Example: a pair of rank 7 over a pair
        // of rank 5 gives ONE_PAIR on both sides, size 2, and 7 > 5, so true. Index size1-1
        // depends on getEvalueCard having just re-sorted the list.
        if (type1 == type0 && size0 == size1 && sortedCards[size1 - 1].getRank() > e.getSimpleCards()[size0 - 1].getRank())
        {
            return true;
        }

        // Four of a kind also beats a single rank-12 card, even though the lengths differ.
        if (type0 == HandValueType.HIGH_CARD && e.getSimpleCards()[size0 - 1].getRank() == 12 && type1 == HandValueType.FOUR_OF_A_KIND)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Scores one play: e is the hand that was on the table and e2 the hand actor just played over
    /// oldPlayer. Both results must be non-null and hold at least one card.
    /// </summary>
    public static void playerKillOrFault(EvalueResult e, EvalueResult e2,OfflinePlayer actor, OfflinePlayer oldPlayer)
    {
        if (e == null || e2 == null)
        {
            return;
        }

        int type1 = e2.getHandValueType();
        int type0 = e.getHandValueType();

        int size1 = e2.getSimpleCards().Length;
        int size0 = e.getSimpleCards().Length;

        // The last simple card of each result is its top card, in the order getEvalueCard stored.
        OfflineSimpleCard card1 = e2.getSimpleCards()[size1 - 1];
        OfflineSimpleCard card0 = e.getSimpleCards()[size0 - 1];

        // Four of a kind over a lone rank-12 card starts a chain, and the static flag lets later
        // four-over-four plays be counted.
        if (type0 == HandValueType.HIGH_CARD && card0.getRank() == 12 && type1 == HandValueType.FOUR_OF_A_KIND)
        {
            actor.KillDeuce();
            oldPlayer.FailKillDeuce();
            OfflineTable.is4KindDeuceStreak = true;
        }

        // Runs after the block above, but in that case type0 is HIGH_CARD, so the chain only grows
        // on a later four of a kind over four of a kind. Each such play raises num4KindDeuceStreak
        // by one before passing it to Kill4Kind and FailKill4Kind.
        if (OfflineTable.is4KindDeuceStreak && type0 == HandValueType.FOUR_OF_A_KIND && type1 == HandValueType.FOUR_OF_A_KIND)
        {
            OfflineTable.num4KindDeuceStreak++;
            actor.Kill4Kind(OfflineTable.num4KindDeuceStreak);
            oldPlayer.FailKill4Kind(OfflineTable.num4KindDeuceStreak);
        }
    }

    /// <summary>
    /// Classifies cards by count. One card is HIGH_CARD and two equal ranks are ONE_PAIR. Three or
    /// four equal ranks are THREE_OF_A_KIND or FOUR_OF_A_KIND, and three or more cards may be a
    /// STRAIGHT. Returns null when nothing matches, so five or more cards are recognised only as
    /// straights, and STRAIGHT_TWO_PAIR never comes from here.
    /// </summary>
    public static EvalueResult getEvalueCard(List<OfflineCard> sortedCards)
    {
        if (sortedCards == null || sortedCards.Count < 1)
        {
            Debug.LogError("wtf??");
            return null;
        }

        // Sorts the caller's list. The equal-rank tests below compare only the first and last
        // cards, so equal ranks must end up adjacent.
        sortedCards.Sort(new CardCompare());

        int n = sortedCards.Count;
        if (n == 1)
        {
            return new EvalueResult(HandValueType.HIGH_CARD, sortedCards);
        }
        else
        if (n == 2)
        {
            OfflineCard card = sortedCards[0];
            OfflineCard card2 = sortedCards[1];

            if (card.getRank() == card2.getRank())
            {
                return new EvalueResult(HandValueType.ONE_PAIR, sortedCards);
            }
        }
        else
        if (n == 3)
        {
            OfflineCard card = sortedCards[0];
            OfflineCard card2 = sortedCards[2];

            // With the list in rank order, equal first and last ranks mean all three cards match.
            if (card.getRank() == card2.getRank())
            {
                return new EvalueResult(HandValueType.THREE_OF_A_KIND, sortedCards);
            }

            List<OfflineCard> straight = findStraight(sortedCards);

            // findStraight returns the first run of at least three, so its count must equal n to
            // show every card is in it. For example, 3-4-4-5 gives the run 3-4-5 of three cards
            // and is not a straight.
            if (straight != null && straight.Count == n)
            {
                return new EvalueResult(HandValueType.STRAIGHT, sortedCards);
            }

            straight = findStraightA2(sortedCards);
            if (straight != null && straight.Count == n)
            {
                // Re-sorts in A2 order so the stored last card is the run's top in that order;
                // checkValid and playerKillOrFault read that card as the highest.
                sortedCards.Sort(new CardCompareA2());
                return new EvalueResult(HandValueType.STRAIGHT, sortedCards);
            }
        }
        else if (n == 4)
        {
            OfflineCard card = sortedCards[0];
            OfflineCard card2 = sortedCards[3];

            if (card.getRank() == card2.getRank())
            {
                return new EvalueResult(HandValueType.FOUR_OF_A_KIND, sortedCards);
            }

            List<OfflineCard> straight = findStraight(sortedCards);
            if (straight != null && straight.Count == n)
            {
                return new EvalueResult(HandValueType.STRAIGHT, sortedCards);
            }

            straight = findStraightA2(sortedCards);
            if (straight != null && straight.Count == n)
            {
                sortedCards.Sort(new CardCompareA2());
                return new EvalueResult(HandValueType.STRAIGHT, sortedCards);
            }
        }
        else
        {
            // so sanh sanh rong
            List<OfflineCard> straight = findStraight(sortedCards);
            if (straight != null && straight.Count == n)
            {
                return new EvalueResult(HandValueType.STRAIGHT, sortedCards);
            }

            straight = findStraightA2(sortedCards);
            if (straight != null && straight.Count == n)
            {
                sortedCards.Sort(new CardCompareA2());
                return new EvalueResult(HandValueType.STRAIGHT, sortedCards);
            }
        }

        return null;
    }

    /// <summary>
    /// Finds the first run of consecutive ranks at least three long in a rank-ordered list, or
    /// returns null. Each start card is extended greedily by later cards whose rank is exactly one
    /// more than the previous. Duplicates and other ranks are skipped rather than ending the run,
    /// and a rank-12 card can begin a run but never extend one. Example: ranks 3,4,4,5,9 give
    /// 3-4-5.
    /// </summary>
    private static List<OfflineCard> findStraight(List<OfflineCard> sortedCards)
    {
        int n = sortedCards.Count;

        if (n < 3)
        {
            return null;
        }

        int pre;
        OfflineCard currentCard;
        List<OfflineCard> list = new List<OfflineCard>();

        // so sanh lien tiep
        for (int i = 0; i < n; i++)
        {
            list.Add(sortedCards[i]);
            pre = sortedCards[i].getRank();

            for (int j = i + 1; j < n; j++)
            {
                currentCard = sortedCards[j];
                if (currentCard.getRank() != 12 && currentCard.getRank() == pre + 1)
                {
                    list.Add(currentCard);
                    pre = currentCard.getRank();
                }
            }

            if (list.Count >= 3)
            {
                return list;
            }

            list.Clear();
        }

        return null;
    }

    /// <summary>
    /// Finds a run by getRankA2 in an A2-ordered copy, leaving the caller's list untouched. Equal
    /// A2 ranks are skipped and a larger gap ends the run. Example: A2 ranks 0,1,1,2,3 count 4 and
    /// return four cards.
    /// </summary>
    private static List<OfflineCard> findStraightA2(List<OfflineCard> sortedCards)
    {
        int n = sortedCards.Count;

        if (n < 3)
        {
            return null;
        }

        List<OfflineCard> sortedA2 = new List<OfflineCard>(sortedCards);
        sortedA2.Sort(new CardCompareA2());

        int pre;
        OfflineCard currentCard;
        int countStraight;

        List<OfflineCard> result = new List<OfflineCard>();
        {
            // i stops at n-3 so at least three cards remain after each start.
            for (int i = 0; i < n - 2; i++)
            {
                countStraight = 1;
                pre = sortedA2[i].getRankA2();

                // Starts are tried only while the A2 rank is 0 or 1. The copy is ascending, so the
                // first higher start ends the search.
                if (pre > 1)
                {
                    break;
                }

                // dem so~ sanh chuoi~
                for (int j = i + 1; j < n; j++)
                {
                    currentCard = sortedA2[j];
                    if (currentCard.getRankA2() == pre + 1)
                    {
                        countStraight++;
                        pre = currentCard.getRankA2();
                    }
                    else
                    if (currentCard.getRankA2() > pre + 1)
                    {
                        break;
                    }
                }

                // co~ sanh chuoi~
                if (countStraight > 2)
                {
                    result.Clear();
                    result.Add(sortedA2[i]);
                    countStraight = 1;
                    pre = sortedA2[i].getRankA2();

                    for (int j = i + 1; j < n; j++)
                    {
                        currentCard = sortedA2[j];
                        if (currentCard.getRankA2() == pre + 1)
                        {
                            result.Add(currentCard);
                            countStraight++;
                            pre = currentCard.getRankA2();
                        }
                        else
                        if (currentCard.getRankA2() > pre + 1)
                        {
                            break;
                        }
                    }

                    return result;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns every card sharing the first card's getColor, however many there are, or null for an
    /// empty list; callers judge the count.
    /// </summary>
    private static List<OfflineCard> checkFlush(List<OfflineCard> sortedCards)
    {
        int n = sortedCards.Count;
        if (n < 1)
        {
            return null;
        }

        int color = sortedCards[0].getColor();
        List<OfflineCard> list = new List<OfflineCard>();

        for (int i = 0; i < n; i++)
        {
            if (sortedCards[i].getColor() == color)
            {
                list.Add(sortedCards[i]);
            }
        }

        return list;
    }

    /// <summary>
    /// Looks for four equal ranks in a window of four adjacent cards, so equal ranks must sit
    /// together. Returns them in the order first, fourth, third, second, or an empty list when
    /// there is no match or fewer than four cards.
    /// </summary>
    private static List<OfflineCard> findFourOfKind(List<OfflineCard> sortedCards)
    {
        List<OfflineCard> list = new List<OfflineCard>();
        int n = sortedCards.Count;

        if (n < 4)
        {
            return list;
        }

        OfflineCard card1, card2;
        for (int i = 0; i < n - 3; i++)
        {
            card1 = sortedCards[i];
            card2 = sortedCards[i + 3];
            if (card2.getRank() == card1.getRank())
            {
                list.Add(card1);
                list.Add(card2);
                list.Add(sortedCards[i + 2]);
                list.Add(sortedCards[i + 1]);
                return list;
            }
        }

        return list;
    }

    /// <summary>
    /// Collects pairs of adjacent equal ranks across the whole list, without needing the ranks to
    /// be consecutive. The count resets to zero after each pair, so three of a rank give one pair
    /// and four give two. Example: ranks 3,3,3,5,5 return 3,3,5,5.
    /// </summary>
    private static List<OfflineCard> findFiveTwoPair(List<OfflineCard> sortedCards)
    {
        List<OfflineCard> list = new List<OfflineCard>();
        int n = sortedCards.Count;

        if (n == 0)
        {
            return list;
        }

        int countCurrentRank = 1;

        OfflineCard card = sortedCards[0];
        int currentRank = card.getRank();

        List<OfflineCard> tempList = new List<OfflineCard>();
        tempList.Add(card);

        for (int i = 1; i < n; i++)
        {
            card = sortedCards[i];

            if (card.getRank() == currentRank)
            {
                countCurrentRank++;
                tempList.Add(card);

                if (countCurrentRank == 2)
                {
                    countCurrentRank = 0;
                    list.AddRange(tempList);
                    tempList.Clear();
                }
            }
            else
            {
                tempList.Clear();
                tempList.Add(card);
                countCurrentRank = 1;
                currentRank = card.getRank();
            }
        }

        return list;
    }

    /// <summary>
    /// Same walk as findFiveTwoPair with groups of three, so four of a rank yield one triple.
    /// Example: ranks 4,4,4,6,6,6,6 return six cards.
    /// </summary>
    private static List<OfflineCard> find3ThreePair(List<OfflineCard> sortedCards)
    {
        List<OfflineCard> list = new List<OfflineCard>();
        int n = sortedCards.Count;

        if (n == 0)
        {
            return list;
        }

        int countCurrentRank = 1;

        OfflineCard card = sortedCards[0];
        int currentRank = card.getRank();

        List<OfflineCard> tempList = new List<OfflineCard>();
        tempList.Add(card);

        for (int i = 1; i < n; i++)
        {
            card = sortedCards[i];

            if (card.getRank() == currentRank)
            {
                countCurrentRank++;
                tempList.Add(card);

                if (countCurrentRank == 3)
                {
                    countCurrentRank = 0;
                    list.AddRange(tempList);
                    tempList.Clear();
                }
            }
            else
            {
                tempList.Clear();
                tempList.Add(card);
                countCurrentRank = 1;
                currentRank = card.getRank();
            }
        }

        return list;
    }

    /// <summary>
    /// Checks a hand for instant-win patterns in a fixed priority order and returns the matching
    /// cards, or null. The caller's list is left in A2 order.
    /// </summary>
    public static List<OfflineCard> checkForWinST(List<OfflineCard> sortedCards)
    {
        // findStraight runs forward in rank order, so a straight topped by an ace is found only
        // before the A2 sort moves the ace to the front.
        sortedCards.Sort(new CardCompare());

        // sanh rong
        List<OfflineCard> list = findStraight(sortedCards);
        // Any straight of ten or more cards wins, tried in rank order here and in A2 order next.
        if (list != null && list.Count >= 10)
        {
            Debug.Log("check win: sanh rong");
            return list;
        }

        sortedCards.Sort(new CardCompareA2());

        list = findStraightA2(sortedCards);
        if (list != null && list.Count >= 10)
        {
            Debug.Log("check win: sanh rong");
            return list;
        }

        // four kind 2-2-2-2
        list = findFourOfKind(sortedCards);
        // findFourOfKind puts the window's first card at index 0, so this tests for four rank-12
        // cards.
        if (list.Count == 4 && list[0].getRank() == 12)
        {
            Debug.Log("check win: tu quy 2");
            return list;
        }

        // dong hoa
        list = checkFlush(sortedCards);
        // Exactly ten cards must share the first card's color.
        if (list != null && list.Count == 10)
        {
            Debug.Log("check win: dong hoa");
            return list;
        }


        // 3 xam
        list = find3ThreePair(sortedCards);
        // Nine cards means three separate triples.
        if (list.Count == 9)
        {
            Debug.Log("check win: 3 xam");
            return list;
        }

        // 5 doi thong
        list = findFiveTwoPair(sortedCards);
        // Ten cards means five pairs of any ranks.
        if (list.Count == 10)
        {
            Debug.Log("check win: 5 doi");
            return list;
        }

        return null;
    }

}
