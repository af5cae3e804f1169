/*
 * contains matches a card by rank and suit rather than by reference, and containsPlayer reports
 * whether any player in the list is not a bot. A null argument makes either method return false.
 */
using System.Collections.Generic;
using UnityEngine;
using SouthernPoker;

public class ListUtils
{
    public ListUtils()
    {

    }

    public static bool contains(List<OfflineCard> list, OfflineCard card)
    {
        if (list == null || card == null)
        {
            return false;
        }

        foreach (OfflineCard c in list)
        {
            if (c.getRank() == card.getRank() && c.getSuit() == card.getSuit())
            {
                return true;
            }
        }

        return false;
    }

    public static bool containsPlayer(List<OfflinePlayer> list)
    {
        if (list == null)
        {
            return false;
        }

        // An empty list also gives false.
        foreach (OfflinePlayer c in list)
        {
            if (!c.isBot)
            {
                return true;
            }
        }

        return false;
    }
}
