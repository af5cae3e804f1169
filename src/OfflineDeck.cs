using System.Collections.Generic;
using UnityEngine;

namespace SouthernPoker
{
    /// <summary>
    /// The 52 cards of the table, made once under the table, and which of them are still in the
    /// deck to be dealt.
    /// </summary>
    public class OfflineDeck
    {
        private OfflineTable table;
        private List<OfflineCard> cards = new List<OfflineCard>();
        private List<OfflineCard> inDeck = new List<OfflineCard>();

        public OfflineDeck(OfflineTable table)
        {
            this.table = table;
            for (int rank = 0; rank < OfflineBaseCard.RANK_SYMBOLS.Length; rank++)
            {
                for (int suit = 0; suit < OfflineBaseCard.SUIT_SYMBOLS.Length; suit++)
                {
                    GameObject cardObject = new GameObject(OfflineBaseCard.RANK_SYMBOLS[rank] + OfflineBaseCard.SUIT_SYMBOLS[suit]);
                    cardObject.SetActive(false);
                    cardObject.transform.parent = table.transform;
                    OfflineCard card = cardObject.AddComponent<OfflineCard>();
                    card.setCard(rank, suit);
                    cards.Add(card);
                }
            }
            reset();
        }

        public void shuffle()
        {
            reset();
            for (int i = inDeck.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                OfflineCard card = inDeck[i];
                inDeck[i] = inDeck[j];
                inDeck[j] = card;
            }
        }

        /// <summary>
        /// The next card of the deck, or null when it is empty.
        /// </summary>
        public OfflineCard deal()
        {
            if (inDeck.Count == 0)
            {
                return null;
            }
            OfflineCard card = inDeck[0];
            inDeck.RemoveAt(0);
            return card;
        }

        /// <summary>
        /// That card while it is still in the deck, else null.
        /// </summary>
        public OfflineCard deal(int rank, int suit)
        {
            foreach (OfflineCard card in inDeck)
            {
                if (card.getRank() == rank && card.getSuit() == suit)
                {
                    inDeck.Remove(card);
                    return card;
                }
            }
            return null;
        }

        public void reset()
        {
            inDeck = new List<OfflineCard>(cards);
        }

        /// <summary>
        /// Every card back in the deck, off the grids, face down, unselected, untinted and hidden.
        /// </summary>
        public void resetCard()
        {
            reset();
            foreach (OfflineCard card in cards)
            {
                card.transform.parent = table.transform;
                card.showCard(false);
                card.setSelected(false);
                card.colorTint(Color.white);
                card.gameObject.SetActive(false);
            }
        }
    }
}
