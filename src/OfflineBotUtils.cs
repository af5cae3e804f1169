/*
 * Static card-grouping and play-choosing helpers that work on lists of cards. One set finds strong
 * groups, meaning runs of consecutive ranks and sets of equal rank, and isCanXam recursively tries
 * to split a hand into such groups plus a remainder that HandEvaluator accepts. Another set picks
 * cards that beat the table: findStraight and getOnOfKind scan a hand sorted ascending by
 * CardCompare and pass their candidates to getRsultFromAll, which chooses one using aggression.
 * The straight scans other than findAllStraightA2 never extend a run onto a rank-12 card.
 * OfflineSimpleCard is a serializable rank and suit pair read from and written to two-symbol
 * codes.
 */
using UnityEngine;
using System.Collections.Generic;
using SouthernPoker;

public class OfflineBotUtils
{
    public OfflineBotUtils()
    {

    }

    /*Tìm tất cả các nhóm có thể bao sâm*/
    public static bool isCanXam(List<OfflineCard> tempList, List<List<OfflineCard>> resultList)
    {
        // This is a backtracking split. It succeeds at once when HandEvaluator accepts the whole
        // remaining list and not every card in it has rank 12, adding that list as the last group.
        // Otherwise each strong group is tried in turn against a copy of the hand and a copy of
        // resultList, and only a successful branch is copied back. An empty remainder is never
        // accepted, since isAllA stays true and no group is found. findAllStrongGroup re-sorts
        // tempList in place.
        EvalueResult evalue = HandEvaluator.getEvalueCard(tempList);
        if (evalue != null)
        {
            bool isAllA = true;
            foreach (var item in tempList)
            {
                if (item.getRank() != 12)
                {
                    isAllA = false;
                    break;
                }
            }
            if (!isAllA)
            {
                resultList.Add(tempList);
                return true;
            }
        }

        List<List<OfflineCard>> findGroup = findAllStrongGroup(tempList);
        if (findGroup.Count == 0)
        {
            return false;
        }

        foreach (var group in findGroup)
        {
            // Each group needs a fresh copy, because Remove alters the list and the next group
            // must start from the full remainder.
            List<OfflineCard> list = new List<OfflineCard>(tempList);
            foreach (OfflineCard c in group)
            {
                list.Remove(c);
            }

            List<List<OfflineCard>> tempResult = new List<List<OfflineCard>>(resultList);
            tempResult.Add(group);

            bool isCan = isCanXam(list, tempResult);
            if (isCan)
            {
                // Replaces the contents rather than the reference, so the caller's list receives
                // the groups found.
                resultList.Clear();
                foreach (var temp in tempResult)
                {
                    resultList.Add(temp);
                }
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Sorts tempList in place, first by CardCompare for the rank scans and then by CardCompareA2,
    /// so the caller's list ends in the second order. Each call pairs a lowest start rank with a
    /// size. For example, runs from rank 0 need six cards and runs from rank 9 need three;
    /// equal-rank groups are four of any rank, three from rank 4, or two or one at rank 12 and
    /// above.
    /// </summary>
    public static List<List<OfflineCard>> findAllStrongGroup(List<OfflineCard> tempList)
    {
        tempList.Sort(new CardCompare());
        List<List<OfflineCard>> find3Straight = findAllStraight(tempList, 0, 6);
        List<List<OfflineCard>> find4Straight = findAllStraight(tempList, 4, 5);
        List<List<OfflineCard>> find5Straight = findAllStraight(tempList, 8, 4);
        List<List<OfflineCard>> find6Straight = findAllStraight(tempList, 9, 3);

        List<List<OfflineCard>> find1SameKind = findAllSameKind(tempList, 0, 4);
        List<List<OfflineCard>> find2SameKind = findAllSameKind(tempList, 4, 3);
        List<List<OfflineCard>> find3_SameKind = findAllSameKind(tempList, 12, 2);
        List<List<OfflineCard>> find4_SameKind = findAllSameKind(tempList, 12, 1);

        tempList.Sort(new CardCompareA2());
        List<List<OfflineCard>> find6Straight2 = findAllStraightA2(tempList, 7);

        // In mergeList a later list wins: an earlier group with the same rank sequence is dropped.
        // Since every source list is already deduplicated, each rank sequence appears once in the
        // result.
        List<List<OfflineCard>> finalList = mergeList(find3Straight, find4Straight);
        finalList = mergeList(finalList, find5Straight);
        finalList = mergeList(finalList, find6Straight);
        finalList = mergeList(finalList, find1SameKind);
        finalList = mergeList(finalList, find2SameKind);
        finalList = mergeList(finalList, find3_SameKind);
        finalList = mergeList(finalList, find4_SameKind);
        finalList = mergeList(finalList, find6Straight2);
        return finalList;
    }

    /// <summary>
    /// For each start at or above minRank, the scan chains the next ranks greedily. Equal ranks are
    /// stepped over, a gap ends the chain, and a rank-12 card never joins. A chain of at least
    /// three and minCount cards is recorded together with each shorter prefix down to minCount. For
    /// example, ranks 0,1,1,2,3 with minCount 3 give 0-1-2-3 and 0-1-2, then 1-2-3 from each 1, and
    /// distrincList drops the repeat.
    /// </summary>
    public static List<List<OfflineCard>> findAllStraight(List<OfflineCard> sortedCards, int minRank, int minCount)
    {
        int size = sortedCards.Count;
        if (size < 3)
        {
            return new List<List<OfflineCard>>();//have not enough hand card
        }
        int rank;
        OfflineCard card;
        List<List<OfflineCard>> groups = new List<List<OfflineCard>>();
        List<OfflineCard> list = new List<OfflineCard>();

        for (int i = 0; i < size; i++)
        {
            rank = sortedCards[i].getRank();
            if (rank < minRank)
            {
                continue;
            }
            list.Add(sortedCards[i]);
            for (int z = i + 1; z < size; z++)
            {
                card = sortedCards[z];
                if (card.getRank() != 12 && card.getRank() == rank + 1)
                {//get straight list  --> rank=4
                    list.Add(card);
                    rank = card.getRank();
                }
                else if (card.getRank() > rank + 1)
                { //this card > 4  --> rank=11
                    break;
                }
            }
            if (list.Count > 2 && list.Count >= minCount)
            {
                while (list.Count >= minCount)
                {
                    groups.Add(new List<OfflineCard>(list));
                    list.RemoveAt(list.Count - 1);
                }
            }
            list.Clear();
        }
        distrincList(groups);
        return groups;
    }

    /// <summary>
    /// Runs the same scan over getRankA2 values in CardCompareA2 order. Starts end once a card's A2
    /// rank exceeds 1, and rank-12 cards are not excluded.
    /// </summary>
    public static List<List<OfflineCard>> findAllStraightA2(List<OfflineCard> sortedCards, int minCount)
    {
        int size = sortedCards.Count;
        if (size < 3)
        {
            return new List<List<OfflineCard>>();//have not enough hand card
        }
        int rank;
        OfflineCard card;
        List<List<OfflineCard>> groups = new List<List<OfflineCard>>();
        List<OfflineCard> list = new List<OfflineCard>();

        for (int i = 0; i < size; i++)
        {
            rank = sortedCards[i].getRankA2();
            if (rank > 1)
            {
                break;
            }
            list.Add(sortedCards[i]);
            for (int z = i + 1; z < size; z++)
            {
                card = sortedCards[z];
                if (card.getRankA2() == rank + 1)
                {//get straight list  --> rank=4
                    list.Add(card);
                    rank = card.getRankA2();
                }
                else if (card.getRankA2() > rank + 1)
                { //this card > 4  --> rank=11
                    break;
                }
            }
            if (list.Count > 2 && list.Count >= minCount)
            {
                while (list.Count >= minCount)
                {
                    groups.Add(new List<OfflineCard>(list));
                    list.RemoveAt(list.Count - 1);
                }
            }
            list.Clear();
        }
        distrincList(groups);
        return groups;
    }

    /// <summary>
    /// From each start at or above minRank, collects the following cards of that rank until
    /// kindCount are held, and keeps only groups of exactly kindCount. For example, three cards of
    /// rank 5 with kindCount 2 give a pair from each of the first two starts, and distrincList
    /// merges them because it compares ranks only.
    /// </summary>
    public static List<List<OfflineCard>> findAllSameKind(List<OfflineCard> sortedCards, int minRank, int kindCount)
    {
        int size = sortedCards.Count;
        int rank;
        OfflineCard card;
        List<List<OfflineCard>> groups = new List<List<OfflineCard>>();
        List<OfflineCard> list = new List<OfflineCard>();

        for (int i = 0; i < size; i++)
        {
            rank = sortedCards[i].getRank();
            if (rank < minRank)
            {
                continue;
            }
            list.Add(sortedCards[i]);
            for (int z = i + 1; z < size; z++)
            {
                if (list.Count >= kindCount)
                {
                    break;
                }

                card = sortedCards[z];
                if (card.getRank() == rank)
                {
                    //get same list  --> rank=A
                    list.Add(card);
                    rank = card.getRank();
                }
                else if (card.getRank() > rank)
                {
                    //this card > A  --> break
                    break;
                }
            }
            if (list.Count == kindCount)
            {
                groups.Add(new List<OfflineCard>(list));
            }
            list.Clear();
        }
        distrincList(groups);
        return groups;
    }

    /// <summary>
    /// baseCard counts as the first of the kind but is left out of the result, so a success returns
    /// kindCount-1 cards; too few gives null. The scan stops once enough are found, so only the
    /// earliest matches are returned.
    /// </summary>
    public static List<OfflineCard> findSameKindFromCard(List<OfflineCard> sortedCards, OfflineCard baseCard, int kindCount)
    {
        int size = sortedCards.Count;
        int rank = baseCard.getRank();
        OfflineCard card;

        int count = 1;
        List<OfflineCard> list = new List<OfflineCard>();

        for (int i = 0; i < size; i++)
        {
            card = sortedCards[i];
            if (card != baseCard && card.getRank() == rank)
            {
                //get same list  --> rank=A
                list.Add(card);
                count++;
            }

            if (count == kindCount)
            {
                break;
            }
        }
        if (count == kindCount)
        {
            return list;
        }

        return null;
    }

    /// <summary>
    /// Walks the ascending hand and collects one card per next rank above baseCard until
    /// straitCount-1 are found; baseCard is not in the result. Lower and duplicate ranks are passed
    /// over, while a gap above the current rank ends the walk and gives null.
    /// </summary>
    public static List<OfflineCard> findStraightFromCard(List<OfflineCard> sortedCards, OfflineCard baseCard, int straitCount)
    {
        int size = sortedCards.Count;
        if (size < 3)
        {
            return null;//have not enough hand card
        }
        int rank = baseCard.getRank();
        OfflineCard card;

        List<OfflineCard> list = new List<OfflineCard>();

        for (int i = 0; i < size; i++)
        {
            card = sortedCards[i];
            if (card != baseCard && card.getRank() != 12 && card.getRank() == rank + 1)
            {
                //get same list  --> rank=A
                list.Add(card);
                rank = card.getRank();
            }
            else if (card.getRank() > rank + 1)
            {
                break;
            }
            if (list.Count == straitCount - 1)
            {
                break;
            }
        }
        if (list.Count == straitCount - 1)
        {
            return list;
        }

        return null;
    }

    /// <summary>
    /// For the first start at or above minRank that has at least two more cards of its rank after
    /// it, returns how many extra cards there are; otherwise returns 0. For example, ranks 7,7,7
    /// return 2, since the start card is not counted.
    /// </summary>
    public static int isHasSameKind(List<OfflineCard> sortedCards, int minRank)
    {
        int size = sortedCards.Count;
        int rank;
        OfflineCard card;
        int count = 0;
        for (int i = 0; i < size; i++)
        {
            rank = sortedCards[i].getRank();
            if (rank < minRank)
            {
                continue;
            }
            for (int z = i + 1; z < size; z++)
            {
                card = sortedCards[z];
                if (card.getRank() == rank)
                {
                    //get same list  --> rank=A
                    count++;
                    rank = card.getRank();
                }
                else if (card.getRank() > rank)
                {
                    //this card > A  --> break
                    break;
                }
            }
            if (count >= 2)
            {
                return count;
            }
            else
            {
                count = 0;
            }
        }

        return 0;
    }

    /// <summary>
    /// Compares ranks position by position and ignores suits, so two groups match only when both
    /// lists are in the same order.
    /// </summary>
    public static bool isSameGroup(List<OfflineCard> list1, List<OfflineCard> list2)
    {
        if (list1.Count != list2.Count)
        {
            return false;
        }
        for (int i = 0; i < list1.Count; i++)
        {
            if (list1[i].getRank() != list2[i].getRank())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a copy of listBig without the cards of listSub, removing one occurrence per listed
    /// card, then sorts it by CardCompare. listBig itself is not changed.
    /// </summary>
    public static List<OfflineCard> sub(List<OfflineCard> listBig, List<OfflineCard> listSub)
    {
        List<OfflineCard> newList = new List<OfflineCard>(listBig);
        foreach (OfflineCard c in listSub)
        {
            if (listBig.IndexOf(c) >= 0)
            {
                newList.Remove(c);
            }
        }
        newList.Sort(new CardCompare());
        return newList;
    }

    /// <summary>
    /// Removes in place each later group whose rank sequence equals an earlier one. j steps back
    /// because the removal shifts the next group into slot j.
    /// </summary>
    public static void distrincList(List<List<OfflineCard>> listGroup)
    {
        for (int i = 0; i < listGroup.Count - 1; i++)
        {
            List<OfflineCard> list1 = listGroup[i];
            for (int j = i + 1; j < listGroup.Count; j++)
            {
                List<OfflineCard> list2 = listGroup[j];
                bool isSame = isSameGroup(list1, list2);
                if (isSame)
                {
                    listGroup.Remove(list2);
                    j--;
                }
            }
        }
    }

    /// <summary>
    /// Returns a new list holding the groups of listGroup1 that have no rank match in listGroup2,
    /// followed by all of listGroup2.
    /// </summary>
    public static List<List<OfflineCard>> mergeList(List<List<OfflineCard>> listGroup1, List<List<OfflineCard>> listGroup2)
    {
        List<List<OfflineCard>> result = new List<List<OfflineCard>>();
        for (int i = 0; i < listGroup1.Count; i++)
        {
            List<OfflineCard> list1 = listGroup1[i];
            bool add = true;
            for (int j = 0; j < listGroup2.Count; j++)
            {
                List<OfflineCard> list2 = listGroup2[j];
                bool isSame = isSameGroup(list1, list2);
                if (isSame)
                {
                    add = false;
                    break;
                }
            }
            if (add)
            {
                result.Add(list1);
            }
        }
        for (int j = 0; j < listGroup2.Count; j++)
        {
            List<OfflineCard> list2 = listGroup2[j];
            result.Add(list2);
        }

        return result;
    }

    /////////////////////////////////////////////////////////////////////////
    /*Tìm tối ưu để đánh trên bàn*/
    /////////////////////////////////////////////////////////////////////////

    /*Bỏ qua Tứ Quý, Ba Đôi thông*/
    protected static List<OfflineCard> findStraight(List<OfflineCard> sortedCards, OfflineSimpleCard[] simpleCards, int aggression, bool isHasBaoXam)
    {
        // Looks for runs of exactly cardsSize consecutive ranks that start above the table's first
        // rank and end above its last. When the first rank is above the last, rankBegin becomes -1
        // and any start is allowed. For example, with table ranks 3,4,5 and hand 4,5,5,6, start 4
        // takes 5, steps over the second 5, takes 6, and since 6 > 5 the run 4-5-6 becomes a
        // candidate.
        int cardsSize = simpleCards.Length;
        int rankBegin = simpleCards[0].getRank();
        int rankEnd = simpleCards[cardsSize - 1].getRank();
        //Loại A,2 + 3
        if (rankBegin > rankEnd)
        {
            rankBegin = -1;
        }

        int size = sortedCards.Count;
        if (size < cardsSize)
        {
            return new List<OfflineCard>();//have not enough hand card
        }

        int rank;
        OfflineCard card;
        List<List<OfflineCard>> groups = new List<List<OfflineCard>>();
        List<OfflineCard> list = new List<OfflineCard>();
        for (int i = 0; i < size; i++)
        {
            list.Add(sortedCards[i]);
            rank = sortedCards[i].getRank();
            if (rank <= rankBegin)
            {
                list.Clear();
                continue;
            }
            for (int z = i + 1; z < size; z++)
            {
                // The chain must hit exactly cardsSize; a duplicate is stepped over, and any other
                // rank break abandons this start.
                if (list.Count > cardsSize)
                {
                    break;
                }
                card = sortedCards[z];
                if (card.getRank() != 12 && card.getRank() == rank + 1)
                {//get straight list  --> rank=4
                    list.Add(card);
                    rank = card.getRank();
                }
                else if (card.getRank() != rank)
                {
                    list.Clear();
                    break;
                }

                if (list.Count == cardsSize && card.getRank() > rankEnd)
                {
                    groups.Add(new List<OfflineCard>(list));
                    break;
                }
            }
            list.Clear();
        }
        return getRsultFromAll(groups, aggression);
    }

    /// <summary>
    /// For every start, returns the greedy chain of three or more consecutive ranks, without
    /// prefixes or deduplication. Starts on duplicate ranks therefore repeat a sequence.
    /// </summary>
    protected static List<List<OfflineCard>> randomStraight(List<OfflineCard> sortedCards)
    {
        int size = sortedCards.Count;
        if (size < 3)
        {
            return new List<List<OfflineCard>>();//have not enough hand card
        }
        int rank;
        OfflineCard card;
        List<List<OfflineCard>> groups = new List<List<OfflineCard>>();
        List<OfflineCard> list = new List<OfflineCard>();

        for (int i = 0; i < size; i++)
        {
            list.Add(sortedCards[i]);
            rank = sortedCards[i].getRank();
            for (int z = i + 1; z < size; z++)
            {
                card = sortedCards[z];
                if (card.getRank() != 12 && card.getRank() == rank + 1)
                {//get straight list  --> rank=4
                    list.Add(card);
                    rank = card.getRank();
                }
                else if (card.getRank() > rank + 1)
                { //this card > 4  --> rank=11
                    break;
                }
            }

            if (list.Count > 2)
            {
                groups.Add(new List<OfflineCard>(list));
            }
            list.Clear();
        }

        return groups;
    }

    /// <summary>
    /// A random candidate, from 0 up to size-1, is chosen only when there are more than two
    /// candidates and aggression is at least 100. Otherwise the first is returned, which for the
    /// ascending scans is the lowest-starting one.
    /// </summary>
    protected static List<OfflineCard> getRsultFromAll(List<List<OfflineCard>> allList, int aggression)
    {
        int size = allList.Count;
        int random = UnityEngine.Random.Range(0, size);

        if (size < 1)
        {
            return new List<OfflineCard>();//have not enough hand card
        }
        else if (size > 2 && aggression >= 100)
        {
            return allList[random];
        }
        else
        {
            return allList[0];
        }
    }

    /// <summary>
    /// Walks the ascending hand keeping a run of equal rank. A run above rankTarget that reaches
    /// totalOfKind is saved and restarted, so four equal cards with totalOfKind 2 give two pairs.
    /// Rank-12 cards are skipped when the hand has more than five cards, aggression is below 150
    /// and isHasBaoXam is false.
    /// </summary>
    public static List<OfflineCard> getOnOfKind(List<OfflineCard> sortedCards, int rankTarget, int suitTarget, int totalOfKind, int aggression, bool isHasBaoXam)
    {
        List<OfflineCard> tempList = new List<OfflineCard>();
        int size = sortedCards.Count;
        if (size < totalOfKind)
        {
            return tempList;
        }

        OfflineCard card = sortedCards[0];
        int rank = card.getRank();
        tempList.Add(card);

        List<List<OfflineCard>> groups = new List<List<OfflineCard>>();
        for (int i = 1; i < size; i++)
        {
            card = sortedCards[i];
            if (size > 5 && card.getRank() == 12 && aggression < 150 && !isHasBaoXam)
            {
                tempList.Clear();
                rank = card.getRank();
                continue;
            }
            if (card.getRank() == rank && rank > rankTarget)
            {
                tempList.Add(card);
                if (tempList.Count == totalOfKind)
                {
                    Debug.Log("Found res.Count " + tempList.Count + " |total: " + totalOfKind);
                    groups.Add(new List<OfflineCard>(tempList));
                    tempList.Clear();
                }
            }
            else
            {
                tempList.Clear();
                tempList.Add(card);
                rank = card.getRank();
            }
        }

        Debug.Log("Found four: " + groups.Count);
        return getRsultFromAll(groups, aggression);
    }

    /// <summary>
    /// Returns the first card with rank 0 and suit 0, or null if there is none.
    /// </summary>
    public static OfflineCard getThreeSpade(List<OfflineCard> list)
    {
        foreach (OfflineCard card in list)
        {
            if (card.getRank() == 0 && card.getSuit() == 0)
            {
                return card;
            }
        }
        return null;
    }

    public static bool hasCard(OfflineSimpleCard[] list, int rank)
    {
        // A null array counts as holding no such card.
        if (list == null)
        {
            return false;
        }
        foreach (OfflineSimpleCard card in list)
        {
            if (card.getRank() == rank)
            {
                return true;
            }
        }
        return false;
    }

    public static bool hasCard(OfflineSimpleCard[] list, int rank, int suit)
    {
        if (list == null)
        {
            return false;
        }
        foreach (OfflineSimpleCard card in list)
        {
            if (card.getRank() == rank && card.getSuit() == suit)
            {
                return true;
            }
        }
        return false;
    }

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

    public static bool hasHigherCardRank(List<OfflineCard> list, int rank)
    {
        foreach (OfflineCard card in list)
        {
            if (card.getRank() > rank)
            {
                return true;
            }
        }
        return false;
    }

    public static int hasCardRankCount(List<OfflineCard> list, int rank)
    {
        int count = 0;
        foreach (OfflineCard card in list)
        {
            if (card.getRank() == rank)
            {
                count++;
            }
        }
        return count;
    }

    public static int hasHigherCardRankCount(List<OfflineCard> list, int rank)
    {
        int count = 0;
        foreach (OfflineCard card in list)
        {
            if (card.getRank() > rank)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// On an ascending hand, returns the lowest card above rankTarget as a one-card list, or an
    /// empty list.
    /// </summary>
    protected static List<OfflineCard> getHighCard(List<OfflineCard> sortedCards, int rankTarget, int suitTarget, int aggression)
    {
        int size = sortedCards.Count;
        List<OfflineCard> list = new List<OfflineCard>();

        for (int i = 0; i < size; i++)
        {
            OfflineCard card = sortedCards[i];
            if (card.getRank() > rankTarget)
            {
                list.Add(card);
                return list;
            }
        }

        int listSize = list.Count;
        if (listSize < 1)
        {
            return new List<OfflineCard>();//have not enough hand card
        }
        return list;
    }

    /// <summary>
    /// Scans from the end, so on an ascending hand it returns the highest card above rankTarget.
    /// </summary>
    protected static List<OfflineCard> getHighesCard(List<OfflineCard> sortedCards, int rankTarget, int suitTarget, int aggression)
    {
        int size = sortedCards.Count;
        List<OfflineCard> list = new List<OfflineCard>();

        for (int i = size - 1; i >= 0; i--)
        {
            OfflineCard card = sortedCards[i];
            if (card.getRank() > rankTarget)
            {
                list.Add(card);
                return list;
            }
        }

        int listSize = list.Count;
        if (listSize < 1)
        {
            return new List<OfflineCard>();//have not enough hand card
        }
        return list;
    }
}

/// <summary>
/// A value-type rank and suit pair; SerializeField exposes the private fields to Unity
/// serialization.
/// </summary>
[System.Serializable]
public struct OfflineSimpleCard
{
    [SerializeField] private int rank;
    [SerializeField] private int suit;

    /// <summary>
    /// The first character is read as the rank symbol and the second as the suit symbol, so the
    /// string needs at least two characters.
    /// </summary>
    public OfflineSimpleCard(string str)
    {
        this.rank = OfflineBaseCard.GetRankBySymbol(str[0].ToString().Trim());
        this.suit = OfflineBaseCard.GetSuitBySymbol(str[1].ToString().Trim());
    }

    public OfflineSimpleCard(int rank, int suit)
    {
        this.suit = suit;
        this.rank = rank;
    }

    /// <summary>
    /// Null or empty input gives an empty list; otherwise each comma-separated code is trimmed and
    /// parsed.
    /// </summary>
    public static List<OfflineSimpleCard> parser(string str)
    {
        List<OfflineSimpleCard> list = new List<OfflineSimpleCard>();
        if (string.IsNullOrEmpty(str))
        {
            return list;
        }

        string[] cards = str.Split(',');
        for (int i = 0; i < cards.Length; i++)
        {
            list.Add(new OfflineSimpleCard(cards[i].Trim()));
        }

        return list;
    }

    /// <summary>
    /// Inverse of the string constructor; rank and suit index the symbol arrays, so both must lie
    /// within their bounds.
    /// </summary>
    public string toCacheString()
    {
        return OfflineBaseCard.RANK_SYMBOLS[rank] + string.Empty + OfflineBaseCard.SUIT_SYMBOLS[suit];
    }

    public int getSuit()
    {
        return suit;
    }

    public int getRank()
    {
        return rank;
    }
}
