/*
 * Deals one of a fixed set of preset hands from a deck. The static constructor parses each preset
 * once into rank and suit pairs, and deal picks one preset at random and asks the given deck for
 * those exact cards.
 */
using SouthernPoker;
using System.Collections.Generic;
using System;

public class BestCards
{
	private static List<List<OfflineSimpleCard>> cardListAll = new List<List<OfflineSimpleCard>>();
	/// <summary>
	/// Number of presets, set once after parsing. deal draws its random index from 0 to count - 1.
	/// </summary>
	private static int count;
	private static Random random = new Random();
	
	static BestCards ()
	{
		cardListAll.Add(OfflineSimpleCard.parser("3s,3h,4c,4d,4h,4c,6s,6c"));
		cardListAll.Add(OfflineSimpleCard.parser("5c, 5h,5c,5d,6h,6s,7d,7s"));
		cardListAll.Add(OfflineSimpleCard.parser("5c,5s,6c,6s,7h,7s,8h,8s"));
		cardListAll.Add(OfflineSimpleCard.parser("8c, 8s,6c,6s,7h,7s,9c,9d"));
		cardListAll.Add(OfflineSimpleCard.parser("8c, 8s,9c,9s,7h,7s.Td,Th"));
		cardListAll.Add(OfflineSimpleCard.parser("8c, 8s,9c,9s,Th,Ts,Jd,Jc"));
		cardListAll.Add(OfflineSimpleCard.parser("Jc, Js,9c,9s,Th,Ts,Qd,Qs"));
		cardListAll.Add(OfflineSimpleCard.parser("Jc, Js,Qc,Qd,Th,Ts,Ks,Kc"));
		cardListAll.Add(OfflineSimpleCard.parser("Jc, Js,Qc,Qd,Kh,Ks,Td,Tc"));
		cardListAll.Add(OfflineSimpleCard.parser("As, Ah,Ac,Ad,2h  "));
		cardListAll.Add(OfflineSimpleCard.parser("Qs, Qh,Qc,Qd, 2s  "));
		cardListAll.Add(OfflineSimpleCard.parser("Jc, Js,9c,9s,Th,Ts"));
		cardListAll.Add(OfflineSimpleCard.parser("Ts, Th,Tc,Td  "));
		cardListAll.Add(OfflineSimpleCard.parser("3s, 3h,4c,4d,5h,5c"));
		cardListAll.Add(OfflineSimpleCard.parser("4c, 4h,5c,5d,6h,6s"));
		cardListAll.Add(OfflineSimpleCard.parser("5c, 5s,6c,6s,7h,7s"));
		cardListAll.Add(OfflineSimpleCard.parser("8c, 8s,6c,6s,7h,7s"));
		count = cardListAll.Count;
	}
    public static List<OfflineCard> deal(OfflineDeck deck, string message)
	{
        List<OfflineCard> listCard = new List<OfflineCard>();
		List<OfflineSimpleCard> cards = cardListAll[random.Next(count)];
		foreach (OfflineSimpleCard card in cards) {
			OfflineCard dealt =  deck.deal(card.getRank(), card.getSuit());
			// When deck.deal returns null for a preset card, that card is skipped. The list can
			// then be shorter than the preset, e.g. 6 cards from an 8-card preset when two calls
			// return null.
			if(dealt == null) continue;
			listCard.Add(dealt);
		}
		UnityEngine.Debug.Log("Deal card Best card" + message + " found: " + listCard.Count);
		return listCard;
	}
}
