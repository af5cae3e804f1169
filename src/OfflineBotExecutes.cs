/*
 * Chooses which cards a bot plays. A null evaluation result means the bot leads; otherwise the
 * type of the hand on the table picks a handler that tries to beat it. getCards then checks
 * whether the chosen play would leave only rank-12 cards and, if so, plays from those instead.
 * Several handlers remove cards from the list they receive while searching, and some update the
 * streak fields on OfflineTable and call the scoring methods on players.
 */
using System;
using System.Collections.Generic;
using SouthernPoker;
public class OfflineBotExecutes : OfflineBotUtils
{
	public OfflineBotExecutes() {

	}
    public static List<OfflineCard> getCards(string botname, List<OfflineCard> sortedCards, EvalueResult evalueResult, int aggression, OfflinePlayer oldPlayer, OfflinePlayer actor, OfflinePlayer nextPlayer, bool isHasBaoXam)
	{
		int totalCard = sortedCards.Count;
        List<OfflineCard> sortedToPlay = getCardList(new List<OfflineCard>(sortedCards), evalueResult, aggression, oldPlayer, actor, nextPlayer, isHasBaoXam);
		bool isDeuce = true;
		// Only plays that leave 1 to 4 cards are checked. For example, 6 cards where the plan is a
		// pair that leaves two rank-12 cards. The removals below change the caller's list.
		if(sortedToPlay.Count > 0 && (totalCard - sortedToPlay.Count) <= 4 && (totalCard - sortedToPlay.Count) > 0) {
			foreach (OfflineCard card in sortedToPlay) {
				sortedCards.Remove(card);
			}
			foreach (OfflineCard card in sortedCards) {
				if(card.getRank() != 12) {
					isDeuce = false;
				}
			}
			// When every leftover card is rank 12, the leftovers are played instead. On a lead all
			// of them are played; otherwise the handler for the table's hand type runs on the
			// leftovers alone. A type with no branch here ends in an empty list, which is a pass.
			if(isDeuce){
				UnityEngine.Debug.Log("---------------------phai danh 2 thoi -------------- " + (evalueResult == null));
				if(evalueResult == null) {
					return sortedCards;
				}
				int handValueType = evalueResult.getHandValueType();
				if(handValueType == HandValueType.HIGH_CARD) {
					return highCardExecute(sortedCards, evalueResult.getSimpleCards(), aggression,  oldPlayer,  actor , nextPlayer.isBao1(), isHasBaoXam);
				}
				if(handValueType == HandValueType.ONE_PAIR) {
					return onePairExecute(sortedCards, evalueResult.getSimpleCards(), aggression,  oldPlayer,  actor, isHasBaoXam);
				}
				if(handValueType == HandValueType.THREE_OF_A_KIND) {
					return oneThreeOfKindExecute(sortedCards, evalueResult.getSimpleCards(), aggression, isHasBaoXam);
				}
				if(handValueType == HandValueType.FOUR_OF_A_KIND) {
					return fourOfKindExecute(sortedCards, evalueResult.getSimpleCards(), aggression, oldPlayer, actor, isHasBaoXam);
				}	
			}
		} else {
            isDeuce = false;
		}
		if(!isDeuce) {
			return sortedToPlay;
		}
        return new List<OfflineCard>();
	}
	public static List<OfflineCard> getCardList(List<OfflineCard> sortedCards, EvalueResult evalueResult, int aggression, OfflinePlayer oldPlayer, OfflinePlayer actor, OfflinePlayer nextPlayer, bool isHasBaoXam)
	{
		if(sortedCards.Count < 1) {
            return new List<OfflineCard>();
		}
		sortedCards.Sort(new CardCompare());
		// Nothing to beat: a bot with stored groups plays one at random; otherwise randomHighCard
		// picks a lead. nextPlayer must be non-null on this path and on the single-card path.
		if(evalueResult == null) {
			if (actor.isBot && null != actor.getListXam() && actor.getListXam().Count > 0) {
				return randomXamGroup(actor.getListXam());
			} else {
				return randomHighCard(sortedCards, aggression,nextPlayer.isBao1());
			}
			
		}
		int handValueType = evalueResult.getHandValueType();
		OfflineSimpleCard[] simpleCards = evalueResult.getSimpleCards();
		if(handValueType == HandValueType.HIGH_CARD) {
			return highCardExecute(sortedCards, simpleCards, aggression,  oldPlayer,  actor , nextPlayer.isBao1(), isHasBaoXam);
		}
		if(handValueType == HandValueType.ONE_PAIR) {
			return onePairExecute(sortedCards, simpleCards, aggression,  oldPlayer,  actor, isHasBaoXam);
		}
		if(handValueType == HandValueType.THREE_OF_A_KIND) {
			return oneThreeOfKindExecute(sortedCards, simpleCards, aggression, isHasBaoXam);
		}
		if(handValueType == HandValueType.FOUR_OF_A_KIND) {
			return fourOfKindExecute(sortedCards, simpleCards, aggression, oldPlayer, actor, isHasBaoXam);
		}
		if(handValueType == HandValueType.STRAIGHT) {
			return OfflineBotUtils.findStraight(sortedCards, simpleCards, aggression, isHasBaoXam);
		}
        return new List<OfflineCard>();
	}
	private static List<OfflineCard> randomXamGroup(List<List<OfflineCard>> list)
	{
		int total = list.Count;
		
		if(total == 0) {
			return new List<OfflineCard>();
		}
		int index = 0;
        if(total == 1) {
			 index = 0;
		} else {
			index = UnityEngine.Random.Range(0, total);
		}
		List<OfflineCard> _cardReturn = list[index];
		// The chosen group is removed from the list passed in, so it is not offered again from
		// that list.
		list.Remove(_cardReturn);
			
		return _cardReturn;
	}
	public static List<OfflineCard> randomHighCard(List<OfflineCard> sortedCards, int aggression ,bool isNextBao1)
	{
		int total = sortedCards.Count;
        List<OfflineCard> listCard = new List<OfflineCard>();
        if(total < 1) {
			return listCard;
        }
        OfflineCard minCard = sortedCards[0];
    
        //RandomHighest_4Kind
        List<OfflineCard> cardTemp = OfflineBotUtils.getOnOfKind(sortedCards, -1, -1, 4, aggression, false);
        // The four of a kind is led at once when aggression is 150 or more or fewer than 6 cards
        // are held. Otherwise its cards are removed from sortedCards for the rest of the search.
        if(aggression >= 150 || total < 6) {
			if(cardTemp.Count > 0) {
				return cardTemp;
			}
        }
        foreach (OfflineCard cardRemove in cardTemp) {
        	sortedCards.Remove(cardRemove);
        }

        //randomHighest_Straight
        List<List<OfflineCard>> cardsTempArrTemp = OfflineBotUtils.randomStraight(sortedCards);
		if(cardsTempArrTemp.Count > 0) {
            // With more than 5 cards, only a straight whose first card is below rank 4 is led.
            // With 5 or fewer, the first straight found is led.
            if (sortedCards.Count > 5)
            {
                foreach (List<OfflineCard> cardsTemp in cardsTempArrTemp)
                {
                    if (cardsTemp.Count > 0 && cardsTemp[0].getRank() < 4)
                    {
                        return cardsTemp;
                    }
                }
                UnityEngine.Debug.Log("-------------------sanh cao hon 10");
            }
            else
            {
                return cardsTempArrTemp[0];
            }
		} else {
			UnityEngine.Debug.Log("-------------------chang co sanh nao ca");
		}
		List<OfflineCard> cardTemp3 = OfflineBotUtils.getOnOfKind(sortedCards, -1, -1, 3, aggression, false);
        if(cardTemp3.Count > 0) {
			// A triple, and below it a pair, is led when getThreeSpade finds a card in it, its
			// rank is below 8, or aggression is 150 or more.
			if(OfflineBotUtils.getThreeSpade(cardTemp3) != null || cardTemp3[0].getRank() < 8 || aggression >= 150) {
					return cardTemp3;
			}
        }
		List<OfflineCard> cardTemp2 = OfflineBotUtils.getOnOfKind(sortedCards,-1,-1, 2,aggression, false);
        if(cardTemp2.Count > 0) {
			if(OfflineBotUtils.getThreeSpade(cardTemp2) != null || cardTemp2[0].getRank() < 8 || aggression >= 150) {
					return cardTemp2;
			}
        }
        if(cardTemp3.Count > 0 && total < 5) {
			return cardTemp3;
        }
		if(cardTemp.Count > 0 && total < 6) {
			return cardTemp;
		}
		// With 4 or 5 cards, the pair is still led in three cases: the rest are nearly all one
		// rank (isHasSameKind at least the rest's size minus 1), its rank is 9 or lower, or it
		// ranks below the highest remaining card.
		if(cardTemp2.Count > 0 && total < 6) {
			if(total <= 3) {
				return cardTemp2;
			}
			List<OfflineCard> cardTempSub2 = OfflineBotUtils.sub(sortedCards, cardTemp2);
			int number = OfflineBotUtils.isHasSameKind(cardTempSub2, 0);
			bool isDown = false;
			if(number >= cardTempSub2.Count - 1) {
				isDown = true;
			}
			if(cardTemp2[0].getRank() <= 9) {
				isDown = true;
			}
			if(cardTemp2[0].getRank() < cardTempSub2[cardTempSub2.Count-1].getRank()) {
				isDown = true;
			}
			if(isDown) {
				return cardTemp2;
			}
		}
        // When the next player's isBao1 is true the highest single is led; otherwise the lowest.
        // minCard covers the case where every card was removed as a four of a kind.
        if(isNextBao1) {
			List<OfflineCard> listRes = new List<OfflineCard>();
			listRes.Add(sortedCards[sortedCards.Count-1]);
			return listRes;
		}
        if(sortedCards.Count > 0) {
            listCard.Clear();
            listCard.Add(sortedCards[0]);
		 	return listCard;
		}
        listCard.Clear();
        listCard.Add(minCard);
        return listCard;
	}
	public static List<OfflineCard> fourOfKindExecute(List<OfflineCard> sortedCards, OfflineSimpleCard[] simpleCards, int aggression , OfflinePlayer oldPlayer, OfflinePlayer actor, bool isHasBaoXam)
	{

		List<OfflineCard> sortedToPlay2 = executePairCard(sortedCards, simpleCards[0].getRank(), simpleCards[0].getSuit(), 4, aggression, isHasBaoXam);
		// Beating a four of a kind while is4KindDeuceStreak is set raises the shared streak count
		// and reports it to the actor and to the beaten player.
		if(sortedToPlay2.Count >0 && OfflineTable.is4KindDeuceStreak) {
			OfflineTable.num4KindDeuceStreak += 1;
			actor.Kill4Kind(OfflineTable.num4KindDeuceStreak);
			oldPlayer.FailKill4Kind(OfflineTable.num4KindDeuceStreak);
		}
		return sortedToPlay2;
	}
	public static List<OfflineCard> oneThreeOfKindExecute(List<OfflineCard> sortedCards, OfflineSimpleCard[] simpleCards, int aggression, bool isHasBaoXam)
	{
		return executePairCard(sortedCards, simpleCards[0].getRank(), simpleCards[0].getSuit(), 3, aggression, isHasBaoXam);
	}
	public static List<OfflineCard> onePairExecute(List<OfflineCard> sortedCards, OfflineSimpleCard[] simpleCards, int aggression , OfflinePlayer oldPlayer, OfflinePlayer actor, bool isHasBaoXam)
	{
		return executePairCard(sortedCards, simpleCards[0].getRank(), simpleCards[0].getSuit(), 2, aggression, isHasBaoXam);
	}
    public static List<OfflineCard> executePairCard(List<OfflineCard> sortedCards, int rank, int suit, int total, int aggression, bool isHasBaoXam)
	{
        List<OfflineCard> cardTemp = OfflineBotUtils.getOnOfKind(sortedCards, rank, suit, total, aggression, isHasBaoXam);
		// Looks for total cards of one rank that beat the given rank and suit. They are played at
		// once when aggression is over 100, the target is rank 12, or isHasBaoXam is true. A set
		// ranked 9 or lower is also played as is.
		if(aggression > 100 || rank == 12 || isHasBaoXam) {
				if(cardTemp.Count > 0) {
					return cardTemp;
				}
		}
		// A set above rank 9 is removed from sortedCards and played if the rest still evaluates to
		// a hand. Otherwise a rank-12 set is held back and any other is played with a 50% chance.
		// The cards stay removed even when the result is cleared.
		if(cardTemp.Count > 0 && cardTemp[0].getRank() > 9) {
			foreach (OfflineCard cardRemove in cardTemp) {
				sortedCards.Remove(cardRemove);
			}
			if(HandEvaluator.getEvalueCard(sortedCards) != null) {
				return cardTemp;
			} else {
				if(cardTemp[0].getRank() == 12) {
					cardTemp.Clear();
					return cardTemp;
				}
				if(UnityEngine.Random.value > 0.5f) {
					return cardTemp;
				}
				cardTemp.Clear();
        	} 
		}
		return cardTemp;
	}
	//0 single card,
    public static List<OfflineCard> highCardExecute(List<OfflineCard> sortedCards, OfflineSimpleCard[] simpleCards, int aggression, OfflinePlayer oldPlayer, OfflinePlayer actor, bool isNextBao1, bool isHasBaoXam)
	{
		//highest card
        int total = sortedCards.Count;
        // A single card on the table goes to getHighesCard when isNextBao1 or isHasBaoXam is true.
        // Next, aggression of 150 or more or a rank-11 target goes to getHighCard.
        if (isNextBao1 || isHasBaoXam) {
            if (total > 0)
            {
                if (simpleCards.Length == 1)
                {
                    return OfflineBotUtils.getHighesCard(sortedCards, simpleCards[0].getRank(), simpleCards[0].getSuit(), aggression);
                }
            }
        }
		if(aggression >= 150 || simpleCards[0].getRank() == 11)
		{
			if(simpleCards.Length == 1) {
				return OfflineBotUtils.getHighCard(sortedCards, simpleCards[0].getRank(), simpleCards[0].getSuit(), aggression);
			}
		}
		
		OfflineCard highestCard = null;
        total = sortedCards.Count;
        List<OfflineCard> listCardNo2 = new List<OfflineCard>();
		foreach (OfflineCard cc in sortedCards) {
			if(cc.getRank() == 12) {
				highestCard = cc;
			} else {
				listCardNo2.Add(cc);
			}
		}
		// A held rank-12 card is played when only 2 cards are held or the rest form at least a
		// pair, provided its rank is above the target's.
		if(highestCard != null) {
			EvalueResult evalueNo2 = HandEvaluator.getEvalueCard(listCardNo2);
			if(total == 2 || (evalueNo2 != null && evalueNo2.getHandValueType() >= HandValueType.ONE_PAIR)) {
				if(highestCard.getRank() > simpleCards[0].getRank()) {
					listCardNo2.Clear();
					listCardNo2.Add(highestCard);
					return listCardNo2;
				}
			}
		}
		
        List <OfflineCard> deuceCardList = new List <OfflineCard>(sortedCards);
        List<OfflineCard> listTemp = OfflineBotUtils.getOnOfKind(sortedCards, -1, -1, 4, aggression, false);
        bool isDeuce = (simpleCards[0].getRank() == 12);
        // A four of a kind against a rank-12 single is played at once. The kill is recorded on
        // both players, and the streak flag that fourOfKindExecute reads is set.
        if( isDeuce && listTemp.Count > 0)
        {
			actor.KillDeuce();
			oldPlayer.FailKillDeuce();
			OfflineTable.is4KindDeuceStreak = true;
			return listTemp;
        }
        // A four of a kind without rank 12 is set aside so it is not broken for a single.
        // deuceCardList keeps the full hand for the aggressive retry.
        if (!OfflineBotUtils.hasCardRank(listTemp, 12)) {
			foreach (OfflineCard cardRemove in listTemp) {
				sortedCards.Remove(cardRemove);
			}
		}
        List<OfflineCard> reuturnTmp = OfflineBotUtils.getHighCard(sortedCards, simpleCards[0].getRank(), simpleCards[0].getSuit(), aggression);
		if(aggression > 100) {
			if(reuturnTmp.Count == 0) {
				return OfflineBotUtils.getHighCard(deuceCardList, simpleCards[0].getRank(), simpleCards[0].getSuit(), aggression);
			} else {
				return reuturnTmp;
			}
		}
		if(reuturnTmp.Count < 1) {
			return reuturnTmp;
		}
        OfflineCard highCardTmp = reuturnTmp[0];

		//randomHighest_Straight
		List<List<OfflineCard>> _straight = OfflineBotUtils.randomStraight(sortedCards);

		// Cards in straights from randomStraight are then set aside and the search is repeated, so
		// a single outside any straight is preferred. If none exists, the first beating card found
		// is played.
		if(_straight.Count > 0) {
			foreach (List<OfflineCard> _temp in _straight) {
				foreach (OfflineCard card in _temp) {
					sortedCards.Remove(card);
				}
			}
		}
		reuturnTmp = OfflineBotUtils.getHighCard(sortedCards, simpleCards[0].getRank(), simpleCards[0].getSuit(), aggression);
		if(reuturnTmp.Count == 0) {
			reuturnTmp.Add(highCardTmp);
		}
        return reuturnTmp;
	}
}
