using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Poker;
using SouthernPoker;

// the player class of game cards and scores
public class OfflinePlayer : MonoBehaviour
{
    UIGrid grid;

    public UIGrid tempGrid;

    [SerializeField]
    bool customSort = true;

    [SerializeField]
    private bool iscurve;

    [SerializeField] // view should hide the cards
    bool showCard = true;

    [SerializeField]
    OfflineTable table;

    [SerializeField]
    private UISprite passIcon;

    [SerializeField]
    private UILabel winLabel;

    [SerializeField]
    private UISprite fireIcon;

    private bool isPassTurn = false;

    public int  score;

    [SerializeField]
    UILabel labelNickName;

    [SerializeField]
    private UISprite faultCardSprite;

    List<OfflineCard> cardList = new List<OfflineCard>();

    private string nickname;

    public bool isBot = true;

    public int id; // for evaluate a player's cards

    public int aggression;// for choose an bot strategy

    [SerializeField]
    private UISprite baoXamSprite, bao1Sprite;

    private bool isLockWinLabel = false;

    List<List<OfflineCard>> listXamGroup = new List<List<OfflineCard>>();

    void Awake()
    {
        // Awake runs before Start and before any card is dealt, so the grid reference, the sort
        // callback and the reposition hook are all in place by the time DealCard or
        // endDealCardSmooth touch the grid.
        grid = transform.GetChild(0).GetComponent<UIGrid>();
        if(!isBot)
        {
            // The 1.0f forces float division; 4:3 screens give about 1.3333, below the 1.3335
            // cutoff, so they get the 3x4 scale, while 16:9 (about 1.778) gets the normal scale.
            float ratio = Screen.width * 1.0f / Screen.height;
            if(ratio < 1.3335f)
            {
                grid.transform.localScale = SPConstant.PLAYER_GRID_SCALE_3x4;
            }
            else
            {
                grid.transform.localScale = SPConstant.PLAYER_GRID_SCALE;
            }
        }

        if (customSort)
        {
            grid.onCustomSort = Compare;
        }

        grid.onReposition = OnReposition;
        winLabel.enabled = false;
    }

	void Start ()
    {
        labelNickName.text = getNickName();
        PlayerPrefs.SetString(name + "nick", getNickName());

        if (!isBot)
        {
            labelNickName.text = "You";
        }
    }

    public void AddCard(OfflineCard cardObj)
    {
        if (cardObj == null)
        {
            Debug.LogError("cardObj is null");
            return;
        }


        cardObj.colorTint(Color.white);
        cardObj.gameObject.SetActive(true);

        cardList.Add(cardObj);
    }

    public void switchFakeCards(List<OfflineCard> cards)
    { 

        // The old fake cards are removed only from the grid's child list. Their objects are
        // neither destroyed nor reparented.
        foreach(OfflineCard c in cardList)
        {
            grid.GetChildList().Remove(c.transform);
        }

        cardList.Clear();

        foreach(OfflineCard c in cards)
        {
            // put real card into grid
            c.transform.parent = grid.transform;
            // The incoming cards are reparented at zero position and unit scale so the next
            // Reposition in afterSwitch lays them out from a clean state.
            c.setZ(0);

            c.transform.localScale = Vector3.one;
            c.transform.localPosition = Vector3.zero;

            cardList.Add(c);
        }
    }

    public void afterSwitch()
    {
        grid.repositionNow = true;
        grid.Reposition();
    }

    public void faultCard()
    {
        faultCardSprite.gameObject.SetActive(true);
    }


    public void DealCard(OfflineCard cardObj)
    {
        cardObj.enableButon(false);

        grid.AddChild(cardObj.transform);
        cardObj.showCard(!isBot);

        // Repositioning on each deal applies the custom order only when customSort is set.
        // Otherwise the cards stay where they were added until endDealCardSmooth runs.
        if (customSort)
        {
            grid.Reposition();
        }
    }

    public void removeCard(OfflineCard card, AudioClip goToPotClip)
    {
        card.goToPot(goToPotClip);

        cardList.Remove(card);
        grid.RemoveChild(card.transform);
    }

    /// <summary>
    /// Cards are matched on rank and suit, not on object identity. Removals go to a copy, because
    /// removing from cardList while iterating over it would throw. Grid children are left as they
    /// are. Empty or null input leaves the hand unchanged.
    /// </summary>
    public void removeCard(OfflineSimpleCard[] simps)
    {
        if (cardList.Count <= 0  || simps == null || simps.Length <= 0)
        {
            return;
        }

        List<OfflineCard> newCards = new List<OfflineCard>(cardList);
        // compare
        foreach (OfflineCard c in cardList)
        {
            foreach (OfflineSimpleCard simp in simps)
            {
                if (c.getRank() == simp.getRank() && c.getSuit() == simp.getSuit())
                {
                    newCards.Remove(c);
                    break;
                }
            }
        }

        cardList = newCards;
    }
	
	// ref the real object, modify the object cards will affect the table

    public List<OfflineCard> getCardList()
    {
        // Callers get the live list, so any change they make shows up in this player's hand.
        return cardList;
    }
	
	// clone the objects, modify the cloned card will not be modified the grid card list
    public List<OfflineCard> getCardListDeep()
    {		
        return new List<OfflineCard>(cardList);
    }
		
		// just for bot
    public List<OfflineCard> genarateCardList(EvalueResult evalueResult, OfflinePlayer oldPlayer, OfflinePlayer nextPlayer, bool isHasBaoXam)
    {
        // The bot works on a copy of the hand, so whatever it chooses does not alter cardList
        // before the play is actually made.
        return OfflineBotExecutes.getCards(name, new List<OfflineCard>(cardList), evalueResult, aggression, oldPlayer, this, nextPlayer, isHasBaoXam);
    }

    public void endDealCard()
    {
        StartCoroutine(endDealCardSmooth());
    }

    public void enablePassIcon(bool enable)
    {
        if (passIcon != null)
        {
            passIcon.gameObject.SetActive(enable);
        }
    }

    public void enableFireIcon(bool enable)
    {
        if (fireIcon != null)
        {
            fireIcon.gameObject.SetActive(enable);
        }
    }

    /// <summary>
    /// Each Reposition is followed by a wait so the spring motion of one layout can show before the
    /// next starts. The grid ends on Horizontal with the custom order already applied, so later
    /// repositions keep the sorted order.
    /// </summary>
    IEnumerator endDealCardSmooth()
    {        
        yield return new WaitForSeconds(0.4f);


        if (customSort)
        {
            grid.sorting = UIGrid.Sorting.Custom;
            grid.Reposition();

            yield return new WaitForSeconds(0.1f);
        }

        // evalue
        grid.sorting = UIGrid.Sorting.Horizontal;
        grid.Reposition();


        if (customSort)
        {
            yield return new WaitForSeconds(0.1f);

            // sort again
            grid.sorting = UIGrid.Sorting.Custom;
            grid.Reposition();

            yield return new WaitForSeconds(1.0f);
        }

        // reset
        grid.sorting = UIGrid.Sorting.Horizontal;
        grid.Reposition();

        // copy card list 

        List<Transform> list = grid.GetChildList();

        // When a temp grid is set, the current hand is copied into it and the real grid is hidden.
        // Old copies are destroyed first so repeated deals do not pile up duplicates. The copies
        // are separate objects, so later changes to the real cards do not reach them.
        if (tempGrid != null)
        {
            tempGrid.gameObject.SetActive(true);

            List<Transform> listTemp = tempGrid.GetChildList();
            for (int i = 0; i < listTemp.Count; ++i)
            {
                Destroy(listTemp[i].gameObject);
            }

            for (int i = 0; i < list.Count; ++i)
            {
                Transform t = list[i];
                NGUITools.AddChild(tempGrid.gameObject, t.gameObject);
            }

            // disable grid
            grid.gameObject.SetActive(false);
        }
    }

    public void KillDeuce()
    {   
        // The penalty amount comes from MainMenu settings; the four-kind amount is scaled by the
        // caller's multiplier.
        StartCoroutine(bonusScore(MainMenu.total_ak_deuce()));
    }

    public void FailKillDeuce()
    {   
        StartCoroutine(fault(MainMenu.total_ak_deuce()));
    }

    public void Kill4Kind(int multiplier)
    {   
        StartCoroutine(bonusScore(MainMenu.total_ak_fourKind() * multiplier));
    }

    public void FailKill4Kind(int multiplier)
    {   
        StartCoroutine(fault(MainMenu.total_ak_fourKind() * multiplier));
    }

    public IEnumerator bonusScore(int plus)
    {
        Debug.Log("-----------bonusScore: " + plus);
        // Win, loss, fault and bonus all share one label. The flag queues them, checking every
        // half second, so that one result is never overwritten by another while it is showing.
        while(isLockWinLabel)
        {
            yield return new WaitForSeconds(0.5f);
        }

        isLockWinLabel = true;

        winLabel.enabled = true;
        winLabel.color = Color.red;
        winLabel.text = "+" + plus;

        // Bonus score is added only after the lock is taken. Win, loose and fault change the score
        // before they wait, so their totals update at once even while their label is still queued.
        score += plus;
        CacheUtils.saveScore(this);

        yield return new WaitForSeconds(MainMenu.timeWin());

        winLabel.enabled = false;
        isLockWinLabel = false;
    }

    public void playLastCards()
    {
    }

    public IEnumerator win(int plus)
    {   
        score += plus;

        while(isLockWinLabel)
        {
            yield return new WaitForSeconds(0.5f);
        }

        isLockWinLabel = true;

        if (!isBot)
        {
            CacheUtils.plusTotalWon();
        }

        winLabel.enabled = true;
        winLabel.color = Color.green;
        winLabel.text = "+" + plus;

        CacheUtils.saveScore(this);

        yield return new WaitForSeconds(MainMenu.timeWin());

        winLabel.enabled = false;
        isLockWinLabel = false;
		
		// reset top card state

        bao1Sprite.gameObject.SetActive(false);
        baoXamSprite.gameObject.SetActive(false);

        if (tempGrid != null)
        {
            tempGrid.gameObject.SetActive(false);
        }
    }

    public IEnumerator loose(int plus, bool isFault)
    {   
        score -= plus;

        while(isLockWinLabel)
        {
            yield return new WaitForSeconds(0.5f);
        }

        isLockWinLabel = true;

        winLabel.enabled = true;
        winLabel.color = Color.yellow;
        winLabel.text = "-" + plus;

        CacheUtils.saveScore(this);

        if (isFault)
        {
            faultCardSprite.gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(MainMenu.timeFault());

        faultCardSprite.gameObject.SetActive(false);

        winLabel.enabled = false;
        isLockWinLabel = false;

        // reset top card state
        bao1Sprite.gameObject.SetActive(false);
        baoXamSprite.gameObject.SetActive(false);

        if (tempGrid != null)
        {
            tempGrid.gameObject.SetActive(false);
        }
    }

    public IEnumerator fault(int plus)
    {   
        score -= plus;
        Debug.Log("-----------fault: " + plus);
        while(isLockWinLabel)
        {
            yield return new WaitForSeconds(0.5f);
        }

        isLockWinLabel = true;

        winLabel.enabled = true;
        winLabel.color = Color.yellow;
        winLabel.text = "-" + plus;

        CacheUtils.saveScore(this);

        faultCardSprite.gameObject.SetActive(true);

        yield return new WaitForSeconds(MainMenu.timeFault());

        faultCardSprite.gameObject.SetActive(false);
        winLabel.enabled = false;
        isLockWinLabel = false;
    }

    public int totalFailDeuce()
    {
        return MainMenu.totalFailDeuce();
    }

    public bool IsPassTurn
    {
        set { 
            
            // Only clearing hides the pass icon. Setting the flag to true leaves the icon for the
            // caller to show.
            if(!value)
            {
                enablePassIcon(false);
            }
            isPassTurn = value; 
        }

        get{return isPassTurn;}

    }

    public void goToPotClick()
    {
        grid.Reposition();
    }

    public void lockCards(bool islock)
    {
        // Bot cards always stay non-interactive, so only the human hand is locked or unlocked.
        if(isBot)
            return;

        foreach(OfflineCard card in cardList)
        {
            card.enableButon(!islock);
        }

    }

    public void setNickName(String name)
    {
        this.nickname = name;
    }

    /// <summary>
    /// The name is generated once and then kept, so Start and later calls see the same nickname.
    /// </summary>
    public String getNickName()
    {
        if (nickname == null)
        {
            nickname = NameGenerator.GenRandomName();
        }
        return nickname;
    }

    public void Reset()
    {
        resetCard();

        winLabel.enabled = false;
        IsPassTurn = false;
        enablePassIcon(false );
        enableFireIcon(false);

        cardList.Clear();

        // Sorting None keeps the next deal from applying any order until endDealCardSmooth sets
        // one.
        grid.sorting = UIGrid.Sorting.None;
    }

    public void passClick()
    {
        grid.Reposition();
    }

    public int Compare(Transform a, Transform b)
    {
        CardCompare cardCompare = new CardCompare();
        OfflineCard aCard = a.GetComponent<OfflineCard>();
        OfflineCard bCard = b.GetComponent<OfflineCard>();
        return cardCompare.Compare(aCard, bCard);
    }

    /// <summary>
    /// Runs after every grid layout. The human seat clears the cards staged for play, because a
    /// re-sort drops any selection.
    /// </summary>
    void OnReposition()
    {   
        // reset/clear centor pot
        if(!isBot)
        {
            table.clearCardToPlay();
        }

        List<Transform> children = grid.GetChildList ();
        for (int i = 0; i < children.Count; ++i)
        {   
            Transform t = children [i];

            OfflineCard card = t.GetComponent<OfflineCard> ();

			SpringPosition sp = t.GetComponent<SpringPosition>();
			if (sp != null)
			{
				sp.enabled = true;
			}

            // reset card status 
            card.setSelected(false);
			
            if(!isBot)
            {
                // The human hand is drawn at depth 101 and up, above the bot hands at 1 and up.
                // Increasing depth makes each card overlap the one to its left, so five human
                // cards get depths 101 to 105.
                card.setDepth(100 + i + 1);
            }
            else
            {
                card.setDepth(i + 1);
            }
        }
    }

    public void bao1()
    {
        // A bot declaring bao 1 shows its real grid again in place of the temp copy.
        if (isBot)
        {
            grid.gameObject.SetActive(true);
            if (tempGrid != null)
            {
                tempGrid.gameObject.SetActive(false);
            }
        }

        bao1Sprite.gameObject.SetActive(true);
    }

    public bool isBao1()
    {
        // A missing sprite reads as not declared instead of throwing.
        if (bao1Sprite == null)
        {
            return false;
        }

        return bao1Sprite.gameObject.activeSelf;
    }

    public void resetCard()
    {
		if (grid != null)
		{
			grid.gameObject.SetActive(true);
		}

        if (isBot)
        {
            if (tempGrid != null)
            {
                tempGrid.gameObject.SetActive(false);
            }
        }

        bao1Sprite.gameObject.SetActive(false);
        baoXamSprite.gameObject.SetActive(false);
    }

    public void baoXam()
    {
        baoXamSprite.gameObject.SetActive(true);
    }

    public bool isBaoXam()
    {
        if (baoXamSprite == null)
        {
            return false;
        }
        return baoXamSprite.gameObject.activeSelf;
    }

    public void clearListXamGroup()
    {
        listXamGroup.Clear();
    }

    public void setListXamGroup(List<List<OfflineCard>> listXam)
    {
        // This keeps the caller's list, not a copy, so clearListXamGroup will clear the caller's
        // list as well.
        listXamGroup = listXam;
    }

    public List<List<OfflineCard>> getListXam()
    {
        return listXamGroup;
    }
}
