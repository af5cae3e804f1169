/*
 * Orders cards by ascending getRankA2, the order the A2 straight checks sort by.
 */
using System.Collections.Generic;
using UnityEngine;
using SouthernPoker;

public class CardCompareA2 : IComparer<OfflineCard>
{
    public CardCompareA2()
    {

    }

    public int Compare(OfflineCard pa, OfflineCard pb)
    {
        return pa.getRankA2() - pb.getRankA2();
    }
}
