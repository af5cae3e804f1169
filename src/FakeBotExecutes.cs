/*
 * When MainMenu.isUseFakeCard() is true, rebuilds the bots' hands so the acting player holds a
 * chosen combination. The cards of every bot in getHasTurnPlayers are pooled and sorted, and a run
 * of equal ranks or a straight of the needed size is taken from the pool. The rest of the pool is
 * handed back out at random, with each bot getting its current hand size. New hands go into a map
 * and are given to players only after all of them pass the evaluator check, so an early return
 * leaves every hand unchanged.
 */
using System;
using System.Collections.Generic;
using SouthernPoker;
public class FakeBotExecutes
{
	public FakeBotExecutes() {
	}
    /// <summary>
    /// Searches a copy of cardList. isStraight selects a straight search; otherwise it looks for
    /// count cards of equal rank.
    /// </summary>
    public static List<OfflineCard> getCardFake(List<OfflineCard> cardList, int count, bool isStraight)
	{
		if(!isStraight) {
			return getOnOfKind(new List<OfflineCard>(cardList), count);
		}
		return findStraight(new List<OfflineCard>(cardList), count);
	}
    public static List<OfflineCard> randomHighCard(List<OfflineCard> sortedCards, bool forceFourOfKind, OfflinePlayer actor)
	{
		if(!MainMenu.isUseFakeCard())
			return new List<OfflineCard>();
		List<OfflinePlayer> listBotPlayers =  OfflineTable.getInstance().getHasTurnPlayers();
        List<OfflineCard> listMaxCard = new List<OfflineCard>();
		UnityEngine.Debug.Log("----------- c cards for " + actor.name + " |total: " + sortedCards.Count+"|total: " + actor.getCardList().Count +" --------------");
		foreach (OfflinePlayer player in listBotPlayers) {
			if(player.isBot) {
				UnityEngine.Debug.Log("----------- c cards for " + player.name + " |total: " + player.getCardList().Count +"--------------");
				listMaxCard.AddRange(player.getCardList());
			}	
		}
		// totalCard picks the target. A forced call looks for four equal ranks, and 1 or 2 cards
		// look for that many equal ranks. For 3 cards it picks straight or equal ranks at random
		// and falls back to the other when the first gives null or empty. For 4 or more it looks
		// for a straight of totalCard cards.
		int totalCard = sortedCards.Count;
		listMaxCard.Sort(new CardCompare());
        List<OfflineCard> _cardFake = null;
		if(forceFourOfKind) {
			_cardFake = getCardFake(listMaxCard, 4, false);
		} else if(totalCard <= 2) {
			_cardFake = getCardFake(listMaxCard, totalCard, false);
        } else if (totalCard < 4)
        {
				bool isStraight = UnityEngine.Random.value > 0.5f;
				_cardFake = getCardFake(listMaxCard, totalCard, isStraight);
				if(_cardFake == null || _cardFake.Count < 1)
				{
					_cardFake = getCardFake(listMaxCard, totalCard, !isStraight);
				}
              
            
        } else {
			_cardFake = getCardFake(listMaxCard, totalCard, true);
		}
		if(_cardFake != null && _cardFake.Count > 0) {
			if(_cardFake.Count <= totalCard) {
				foreach (OfflineCard card in _cardFake) {
					listMaxCard.Remove(card);
				}
                Dictionary<string, List<OfflineCard>> FinalList = new Dictionary<string, List<OfflineCard>>();
                List<OfflineCard> listAfterCheck;
                List<OfflineCard> listRemain = new List<OfflineCard>(listMaxCard);
				// The actor keeps its hand size. For example, a 10-card hand with a 4-card
				// combination gets 6 cards drawn at random from the pool left after the
				// combination was removed.
				int total = actor.getCardList().Count - _cardFake.Count;
                List<OfflineCard> _cardTemp = new List<OfflineCard>(_cardFake);
				for (int i = 0; i < total; i++) {
					int index = UnityEngine.Random.Range(0, listRemain.Count);
					_cardTemp.Add(listRemain[index]);
					listRemain.RemoveAt(index);
				}
				// If checkForWinST returns cards for a rebuilt hand, the whole swap stops and an
				// empty list is returned. No player has received anything yet.
				listAfterCheck = HandEvaluator.checkForWinST(_cardTemp);
				if(listAfterCheck != null && listAfterCheck.Count > 0) {
                    return new List<OfflineCard>();
				}
				FinalList.Add(actor.name, _cardTemp);
				foreach (OfflinePlayer player in listBotPlayers) {
					if(player.isBot && !player.name.Equals(actor.name)) {
						total = player.getCardList().Count;
						if(listMaxCard.Count < total) {
							UnityEngine.Debug.LogError("-------WTF?? " + listMaxCard.Count + "| total: " + total);
							continue;
						}
						_cardTemp = new List<OfflineCard>();
						for (int i = 0; i < total; i++) {
							int index = UnityEngine.Random.Range(0, listRemain.Count);
							_cardTemp.Add(listRemain[index]);
							listRemain.RemoveAt(index);
						}
						listAfterCheck = HandEvaluator.checkForWinST(_cardTemp);
						if(listAfterCheck != null && listAfterCheck.Count > 0) {
                            return new List<OfflineCard>();
						}
						FinalList.Add(player.name, _cardTemp);
					}
				}
                // Hands are applied only after every one has been built and checked. afterSwitch
                // then runs for the other bots but not for the actor.
                foreach (OfflinePlayer player in listBotPlayers)
                {
					if(FinalList.ContainsKey(player.name)) {
						player.switchFakeCards(FinalList[player.name]);
					}
				}
				foreach (OfflinePlayer player in listBotPlayers) {
					if(player.isBot && !player.name.Equals(actor.name)) {
						player.afterSwitch();
					}
				}
				UnityEngine.Debug.Log("----------- Hacked --------------");
				return _cardFake;
			}
		}
		UnityEngine.Debug.Log("----------- not Hack --------------");
        return new List<OfflineCard>();
	
	}

    /// <summary>
    /// Scans the sorted list for totalOfKind adjacent cards of one rank and never counts rank 12.
    /// For example, ranks 3,3,5,5,5,7 with 3 give the three 5s. Returns an empty list when the list
    /// is shorter than totalOfKind, and null when no run is found.
    /// </summary>
    protected static List<OfflineCard> getOnOfKind(List<OfflineCard> sortedCards, int totalOfKind)
	{
        List<OfflineCard> cards = new List<OfflineCard>();
		int total = sortedCards.Count;
		if(total < totalOfKind) {
			return cards;
		}
		OfflineCard card = sortedCards[0];
		int valueEquale = card.getRank();
		for (int i = 0; i < total; i++) {
			card = sortedCards[i];
			if(card.getRank() == valueEquale && card.getRank() != 12) {
				cards.Add(card);
				if(cards.Count == totalOfKind) {
					return cards;
				}
			} else {
				cards.Clear();
				cards.Add(card);
				valueEquale = card.getRank();
			}
		}
		return null;
	}
    /// <summary>
    /// Tries each card as a start and walks forward. A card one rank higher (never rank 12) is
    /// added, a card of the same rank is skipped, and any other card ends that start. For example,
    /// ranks 3,4,4,5,7 with length 3 give 3,4,5. Fewer than three cards, or no run, gives null.
    /// </summary>
    protected static List<OfflineCard> findStraight(List<OfflineCard> sortedCards, int totalOfKind)
	{
		int total = sortedCards.Count;
		if(total < 3) {
			return null;
		}
		int valueEquale;
		OfflineCard card;
        List<OfflineCard> cardTemp = new List<OfflineCard>();
		for (int i = 0; i < total; i++) {
			cardTemp.Add(sortedCards[i]);
			valueEquale = sortedCards[i].getRank();
			for (int j = i + 1; j < total; j++) {
				card = sortedCards[j];
				if(card.getRank()!= 12 && card.getRank() == valueEquale + 1) {
					cardTemp.Add(card);
					valueEquale = card.getRank();
				} else if(card.getRank() == valueEquale ) {
					if(cardTemp.Count == totalOfKind){
						cardTemp[cardTemp.Count-1] = card;
					}
				} else {
					cardTemp.Clear();
					break;
				}
				if(cardTemp.Count == totalOfKind) {
					return cardTemp;
				}
			}
			if(cardTemp.Count >= totalOfKind) {
				return cardTemp;
			}
			cardTemp.Clear();
		}
		return null;
	}
}
