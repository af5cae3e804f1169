/*
 * Deals a hand described by a comma-separated string of two-character card codes. The string is
 * either the caller's or one picked at random from a preset list that is filled on first use.
 */
using System;
using System.Collections.Generic;
using SouthernPoker;
public class FakeCards
{
	public FakeCards()
	{
	}
	private static List<string> cardListAll = new List<string>();
	/// <summary>
	/// Appends every preset each time it is called. getListCards calls it only while the list is
	/// empty.
	/// </summary>
	public static void MakeListCards() {
		cardListAll.Add("Qs,Qh,Qc,Qd,2s");
		cardListAll.Add("Ts,Th,Tc,Td");
		cardListAll.Add("3s,3h,3c,3d");
		cardListAll.Add("As,Ah,Kc,Kd,Ad");
		cardListAll.Add("2s,2h,2c");
		cardListAll.Add("As,Ah,Kc,Kd,2h");
		cardListAll.Add("Qs,Qh,Ac,Ad,Ts,Jh,9c,2d");
		cardListAll.Add("7s,7h,Qc,Qd,6s,6h,2c,2d");
		cardListAll.Add("2s,Ah,Jc,Qd,Ks,3h,3c,3d");
		cardListAll.Add("4s,5h,6c,7d,8s,2h,Ac,Ad");
		cardListAll.Add("7s,8h,9c,Td,Qs,Kh,Ac,Ad");
		cardListAll.Add("5s,5h,6c,6d,6s,Qh,Qc,Ad");
		cardListAll.Add("2s,Ah,Ac,Kd,Ks,Qh,Jc,Td");
		cardListAll.Add("Ks,Kh,2c,2d,As,Ah,9c,9d");
		cardListAll.Add("3s,4h,5c,6d,7s,2h,8c,9d");
		cardListAll.Add("4s,4h,6c,6d,9s,9h,Qc,Qd");
		cardListAll.Add("9s,8h,7c,5d,6s,4h,Ac,Ad");
		cardListAll.Add("Ts,Ah,Kc,Qd,Js,8h,8c,7d");
		cardListAll.Add("5s,5h,5c,6d,7s,8h,9c,Td");
		cardListAll.Add("Js,Qh,Kc,Ad,As,Jh,Tc,Td");
		cardListAll.Add("7s,7h,8c,8d,Ts,Th,Ac,Kd");
		cardListAll.Add("6s,5h,7c,2d,8s,Th,9c,Kd");
		cardListAll.Add("Js,Jh,Qc,Qd,As,2h,Ac,8d");
		cardListAll.Add("8s,9h,7c,8d,6s,Qh,Kc,Ad");
		cardListAll.Add("Js,Jh,Jc,Td,6s,Qh,Kc,Ad");
		cardListAll.Add("9s,9h,7c,8d,7s,Qh,Kc,Ad");
		cardListAll.Add("8s,9h,7c,Ad,As,Qh,Kc,Qd");
		cardListAll.Add("9s,9h,9c,Td,6s,Qh,Kc,Ad");
	}
	public static List<OfflineCard> getListCards(OfflineDeck deck, string _str = "") 
	{
		if(cardListAll.Count == 0) {
			MakeListCards();
		}
		// A preset is drawn even when _str is given; any non-empty _str then replaces it.
		string _temp = cardListAll[UnityEngine.Random.Range(0, cardListAll.Count)];
		if(_str != string.Empty) {
			_temp = _str;
		}
		List<OfflineCard> _returnListCardDeal = new List<OfflineCard>();
		if(string.IsNullOrEmpty(_temp)) {
			return _returnListCardDeal;
		}
		string[] listStr = _temp.Split(',');
		for (int i = 0; i < listStr.Length; i++) 
		{
		    // Each token must be the rank symbol followed by the suit symbol with no spaces,
		    // because only characters 0 and 1 are read. The card is added even when deck.deal
		    // returns null.
		    OfflineCard card = deck.deal(OfflineBaseCard.GetRankBySymbol( listStr[i][0].ToString()), OfflineBaseCard.GetSuitBySymbol(listStr[i][1].ToString()));
			_returnListCardDeal.Add(card);
		}
		return _returnListCardDeal;
	}
}
