using System;
using UnityEngine;

namespace SouthernPoker
{
    /// <summary>
    /// A card's rank and suit. Ranks 0..12 are 3 to A then 2, the highest; suits 0..3 are s, c, d,
    /// h. A card's code is its rank symbol then its suit symbol, such as "Td".
    /// </summary>
    public class OfflineBaseCard : MonoBehaviour
    {
        public static readonly string[] RANK_SYMBOLS = { "3", "4", "5", "6", "7", "8", "9", "T", "J", "Q", "K", "A", "2" };
        public static readonly string[] SUIT_SYMBOLS = { "s", "c", "d", "h" };

        [SerializeField]
        private int rank;

        [SerializeField]
        private int suit;

        public static int GetRankBySymbol(string symbol)
        {
            return Array.IndexOf(RANK_SYMBOLS, symbol);
        }

        public static int GetSuitBySymbol(string symbol)
        {
            return Array.IndexOf(SUIT_SYMBOLS, symbol);
        }

        public void setCard(int rank, int suit)
        {
            this.rank = rank;
            this.suit = suit;
        }

        public int getRank()
        {
            return rank;
        }

        public int getSuit()
        {
            return suit;
        }

        /// <summary>
        /// The rank with the ace and the two counted low: A is 0, 2 is 1, 3 is 2 ... K is 12.
        /// </summary>
        public int getRankA2()
        {
            return rank >= 11 ? rank - 11 : rank + 2;
        }

        /// <summary>
        /// 0 for black (s, c), 1 for red (d, h).
        /// </summary>
        public int getColor()
        {
            return suit < 2 ? 0 : 1;
        }

        public string toCacheString()
        {
            return RANK_SYMBOLS[rank] + SUIT_SYMBOLS[suit];
        }
    }
}
