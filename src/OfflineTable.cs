/*
 * Runs an offline round-based card game in Unity between one local seat and bots: it deals the
 * cards, passes turns, moves played cards into a pot, detects the end of a round, scores it and
 * starts the next round. Awake builds the deck and starts GameStart, which deals and sets up the
 * first turn. Update polls the isNextTurn flag, which rotateActor, the button handlers and
 * GameStart raise, and runs waitAct once per raise. waitAct plays or passes for the current actor,
 * then either rotates to the next player or routes to one of three end-game methods; each starts a
 * scoring coroutine that finishes with Reset and a fresh GameStart. Turn state (actor,
 * actorPosition, hasTurnPlayers, hasFocusPlayer, evalueResult, cardToPlayList, baoXamPlayer) is
 * inherited from OfflineBaseTable and shared by all of these methods, while banner-ad events and
 * leaderboard posting hang off the same object.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using SouthernPoker;

public class OfflineTable : OfflineBaseTable
{
    [SerializeField] private ParticleSystem firework;
    [SerializeField] private UISprite volumeOn;
    [SerializeField] private UISprite volumeOff;
    [SerializeField] private AudioClip fireworkSound;
    [SerializeField] private Transform AppTopBanner;
    [SerializeField] private Transform AppBottomBanner;
    [SerializeField] private AudioClip dealStartCardClip;
    [SerializeField] private AudioClip goToPotClip;
    [SerializeField]
    public static bool AdsPostionHasChanged;
    /// <summary>
    /// resetCycle puts this pair back to false and 1 whenever a new cycle of plays begins.
    /// </summary>
    public static bool is4KindDeuceStreak;
    public static int num4KindDeuceStreak = 1;
    [SerializeField]
    private UIButton leaderBoardButton;
    [SerializeField]
    private UIButton backToMenuButton;
    /// <summary>
    /// Set when the leaderboard is requested before sign-in; Update opens the leaderboard once
    /// authentication finishes and then clears the flag.
    /// </summary>
    private bool flagShowLeaderBoard;

    /// <summary>
    /// Assigned in Awake, so getInstance returns the table that woke most recently.
    /// </summary>
    private static OfflineTable instance;

    /// <summary>
    /// Updated at each round end from listWinner: it drops to 0 when the first finisher is the
    /// local seat and grows by one for every other entry. For example, three bot wins in a row with
    /// one finisher each leave it at 3.
    /// </summary>
    private int totalLose = 0;
    /// <summary>
    /// Delay before each bot move; GameStart reloads it from SPConstant, and Finish shrinks it
    /// until then.
    /// </summary>
    private float BotThingkingTime = SPConstant.BotThingkingTime;
    /// <summary>
    /// Starts at 0 for each table, so the first positive score posted in a session always goes
    /// through.
    /// </summary>
    private int mHighestPostedScore;
    /// <summary>
    /// Set by every end-game path and cleared by GameStart on a new deal; BackToMenu saves the game
    /// only while this is false.
    /// </summary>
    private bool isEndGame;
    private System.Random random = new System.Random();
    /// <summary>
    /// Ad callbacks and ShowCustomAds only raise this flag; the banner transform is actually moved
    /// on the next Update.
    /// </summary>
    private bool notifyUpdatePos;
    public static OfflineTable getInstance()
    {
        return instance;
    }

    public List<OfflinePlayer> getHasTurnPlayers()
    {
        return hasTurnPlayers;
    }

    public void foundFourTest(int i)
    {
    }

    void Awake()
    {
        print(" ---totalLoseToFake: " + MainMenu.totalLoseToFake());
        // The static instance must be set before GameStart runs, because other code reaches the
        // table through getInstance.
        instance = this;
        totalLose = 0;
        setVolumeIcon();
        this.deck = new OfflineDeck(this);
        this.potUIGrid = this.potObject.GetComponent<UIGrid>();

        // On resume, each seat's nickname and score come from PlayerPrefs keys built from the
        // GameObject name ("nick" is appended for the nickname), defaulting to the current
        // nickname and 0.
        if (SPConstant.RESUME)
        {
            foreach (OfflinePlayer player in this.activePlayer)
            {
                player.setNickName(PlayerPrefs.GetString(player.name + "nick", player.getNickName()));
                player.score = PlayerPrefs.GetInt(player.name, 0);
            }
        }
        else
        {
            Debug.Log("begin delete score");
            // A fresh game wipes the stored scores of every seat instead.
            CacheUtils.deleteScore(activePlayer);
        }
        // With debugCards.userServer set, no deal starts here.
        if (!this.debugCards.userServer)
        {
            StartCoroutine(this.GameStart(true));
        }
    }

    void Start()
    {
        // The custom-image path skips AdMob entirely and only moves the banner anchors.
        if (SPConstant.isUseCustomAds() && SPConstant.IMG_POKER != null)
        {
            ShowCustomAds();
        }
        else
        {
            StartCoroutine(loadAds());
        }

        // listPlayer is static and is filled only while empty; each seat's id is its index in
        // activePlayer.
        if (OfflineBaseTable.listPlayer.Count == 0)
        {
            for (int i = 0; i < this.activePlayer.Length; i++)
            {
                this.activePlayer[i].id = i;
                OfflineBaseTable.listPlayer.Add(this.activePlayer[i]);
            }
        }
    }

    private void ShowCustomAds()
    {
        ChangeAppPos();
    }

    /// <summary>
    /// The first time, the table subscribes its handlers to the shared banner view and requests an
    /// ad. Later, it only shows the banner and queues the reposition. The interstitial ad is loaded
    /// in both cases.
    /// </summary>
    IEnumerator loadAds()
    {
        if (!AdsPostionHasChanged)
        {
            if (MainMenu.getBannerView() != null)
            {
                MainMenu.getBannerView().AdLoaded += this.HandleAdLoaded;
                MainMenu.getBannerView().AdFailedToLoad += this.HandleAdFailedToLoad;
                MainMenu.getBannerView().AdOpened += this.HandleAdOpened;
                MainMenu.getBannerView().AdClosing += this.HandleAdClosing;
                MainMenu.getBannerView().AdClosed += this.HandleAdClosed;
                MainMenu.getBannerView().AdLeftApplication += this.HandleAdLeftApplication;
                MainMenu.getBannerView().LoadAd(MainMenu.getAdRequest());
                MainMenu.showBannerAd();
            }
        }
        else
        {
            MainMenu.showBannerAd();
            notifyUpdatePos = true;
        }
        MainMenu.loadInterAds();
        yield return null;
    }

    void Update()
    {
        // The Escape key goes through the same save-and-leave path as the back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackToMenu();
        }
        bool authenticating = GameManager.Instance.Authenticating;
        bool authenticated = GameManager.Instance.Authenticated;
        if (authenticating)
        {

        }
        else if (authenticated)
        {
            // Completes a leaderboard request that OnLeaderBoardClick deferred until
            // authentication.
            if(flagShowLeaderBoard){
                GameManager.Instance.ShowLeaderboardUI();
                flagShowLeaderBoard = false;
            }
        }

        if(notifyUpdatePos){
            notifyUpdatePos = false;
            // Only one banner anchor is moved, chosen by SPConstant.isAdsTop.
            if (SPConstant.isAdsTop)
                AppTopBanner.localPosition = SPConstant.AppBannerTopPos;
            else
                AppBottomBanner.localPosition = SPConstant.AppBannerBottomPos;
        }
        // The flag is cleared before the coroutine starts, so each raise runs exactly one waitAct.
        if (isNextTurn)
        {
            isNextTurn = false;
            StartCoroutine(waitAct());
        }
    }

    /// <summary>
    /// True only while nobody has finished the current round and totalLose has reached
    /// MainMenu.totalLoseToFake(); for example, with a threshold of 3 and totalLose of 3, it is
    /// true until the first player goes out.
    /// </summary>
    public bool isValidFake()
    {
        return listWinner.Count < 1 && totalLose >= MainMenu.totalLoseToFake();
    }

    private void ChangeAppPos()
    {
        // Marking the position as changed stops later tables from re-subscribing to banner events.
        AdsPostionHasChanged = true;
        notifyUpdatePos = true;
    }
    //AdMob
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
        ChangeAppPos();
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        string message = string.Empty;
        if (args != null)
        {
            message = args.Message;
        }
        print("HandleFailedToReceiveAd event received with message: " + message);
        ShowCustomAds();
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
        ChangeAppPos();
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    /// <summary>
    /// Runs one move for the current actor, then either ends the round or rotates to the next
    /// player. Bots choose cards after the thinking delay; for the local seat, cardToPlayList and
    /// evalueResult were already filled by addCardToPlay and playButtonClick.
    /// </summary>
    IEnumerator waitAct()
    {
        // Saving before every move lets a resumed game restart at this turn.
        CacheUtils.save(this.activePlayer, this.hasTurnPlayers, this.actor, this.evalueResult, this.actorPosition, this.hasFocusPlayer);
        // Neighbours wrap around hasTurnPlayers: with 3 players and actorPosition 2, nextPosition
        // is 0 and prevPosition is 1.
        int nextPosition = actorPosition + 1;
        if (nextPosition >= hasTurnPlayers.Count)
        {
            nextPosition = 0;
        }
        OfflinePlayer nextPlayer = hasTurnPlayers[nextPosition];
        int prevPosition = actorPosition - 1;
        if (prevPosition < 0)
        {
            prevPosition = hasTurnPlayers.Count - 1;
        }
        OfflinePlayer prevPlayer = hasTurnPlayers[prevPosition];
        bool isEndGamePhatXam = false;
        actor.enablePassIcon(false);
        if (actor.isBot)
        {
            if (BotThingkingTime > 0)
            {
                yield return new WaitForSeconds(BotThingkingTime);
            }
            // A null focus player is passed when the bot itself made the last play. The last
            // argument tells the bot whether someone has declared Xam.
            cardToPlayList = actor.genarateCardList(evalueResult, (hasFocusPlayer == actor ? null : hasFocusPlayer), nextPlayer, baoXamPlayer != null);
        }
        if (cardToPlayList.Count > 0)
        {
            hasFocusPlayer = actor;
            if (actor.isBot)
            {
                // Only a bot's choice is evaluated here; for the local seat, playButtonClick has
                // already stored the result.
                evalueResult = HandEvaluator.getEvalueCard(cardToPlayList);
            }
            OfflineSimpleCard[] simpleCards = evalueResult.getSimpleCards();
            Comparison<Transform> oldSort = potTempUIGrid.onCustomSort;
            // Plays of three or more cards whose first rank is above their last rank (for example
            // first 12, last 1) are sorted with CompareA2; all other plays use Compare.
            if (simpleCards != null && simpleCards.Length >= 3 && simpleCards[0].getRank() > simpleCards[simpleCards.Length - 1].getRank())
            {
                potTempUIGrid.onCustomSort = CompareA2;
            }
            else
            {
                potTempUIGrid.onCustomSort = Compare;
            }

            // Older pot cards are hidden. The previous play is then dimmed gray at depth 1 and
            // moved from the temp grid into the main pot, so the temp grid ends up holding only
            // the new play.
            List<Transform> potList = potUIGrid.GetChildList();
            {
                for (int i = 0; i < potList.Count; ++i)
                {
                    Transform t = potList[i];
                    t.gameObject.SetActive(false);
                }   
            }
            
            List<Transform> potTempList =  potTempUIGrid.GetChildList();
            for (int i = 0; i < potTempList.Count; ++i)
            {
                Transform t = potTempList[i];
                t.GetComponent<OfflineCard>().setDepth(1);
                t.GetComponent<OfflineCard>().colorTint(Color.gray);
                potUIGrid.AddChild(t);
            }
            // The main pot takes the comparison the temp grid used before it was switched above,
            // matching the cards just moved into it.
            potUIGrid.onCustomSort = oldSort;
            yield return new WaitForSeconds(0.1f);
            // Each card is revealed and taken out of the actor's hand with a sound, then added to
            // the temp grid 0.1 s later.
            foreach (OfflineCard card in cardToPlayList)
            {
                card.gameObject.SetActive(true);
                card.showCard(true);
                actor.removeCard(card, goToPotClip);
                yield return new WaitForSeconds(0.1f);
                potTempUIGrid.AddChild(card.transform);
            }
            clearCardToPlay();
            potUIGrid.Reposition();
            potTempUIGrid.Reposition();
            actor.goToPotClick();
            // While a Xam declaration stands, any successful play by another player ends the round
            // at once.
            if (this.baoXamPlayer != null && actor != this.baoXamPlayer)
                isEndGamePhatXam = true;
        }
        else
        {
            // IsPassTurn makes rotateActor skip this player until resetCycle clears it.
            actor.IsPassTurn=true;
            actor.enablePassIcon(true);
            yield return new WaitForSeconds(0.3f);
        }
        // A player left with exactly one card announces it through bao1.
        if (actor.getCardList().Count == 1)
        {
            actor.bao1();
        }

        // The round ends when the actor empties their hand or breaks a Xam.
        if (actor.getCardList().Count == 0 || isEndGamePhatXam)
        {
            if(actorPosition >= 0) actorPosition--;
            else if (actorPosition == hasTurnPlayers.Count - 1) actorPosition = 0;
            print("---------------winner: " + actor.name + " ----------------");
            // The finisher leaves the turn order and is recorded in listWinner, which the end-game
            // methods read.
            hasTurnPlayers.Remove(actor);
            listWinner.Add(actor);
            actor.playLastCards();
            // Fireworks play only for the local seat, and only while more than one player still
            // has a turn.
            if (hasTurnPlayers.Count > 1 && !actor.isBot)
            {
                this.firework.Play();
                NGUITools.PlaySound(fireworkSound, 0.5f, 0.5f);
            }
            if (!actor.isBot)
            {
                MainMenu.actionUtils("win");
            }
            else
            {
                MainMenu.actionUtils("botwin");
            }

            // isPhatBao1 holds when the last play was a single card, the main pot holds exactly
            // one card, the actor had announced one card left, and the previous player held a
            // higher rank; gameOver then charges the whole payout to that previous player.
            bool isPhatBao1 = false;
            if (evalueResult != null)
            { 
                if (evalueResult.getHandValueType() == HandValueType.HIGH_CARD && evalueResult.getSimpleCards().Length == 1)
                {
                    List<Transform> potList = potUIGrid.GetChildList();
                    if (potList.Count == 1)
                    {
                        Transform t = potList[0];
                        OfflineCard c = t.GetComponent<OfflineCard>();
                        int lastRank = c.getRank();
                        if (actor.isBao1() && OfflineBotUtils.hasHigherCardRank(prevPlayer.getCardList(), lastRank))
                        {
                            isPhatBao1 = true;
                        }
                    }
                }
            }
             
            // Without a Xam the normal scoring runs; when isEndGamePhatXam is false and a declarer
            // exists, the actor is that declarer, who has just emptied their hand.
            if (isEndGamePhatXam)
            {
                if (this.actor != this.baoXamPlayer)
                {
                    endGamePhatXam(actor, this.baoXamPlayer);
                }
            }
            else if (this.baoXamPlayer == null)
            {
                endGame(actor, isPhatBao1 ? prevPlayer : null);
            }
            else if ((actor = this.baoXamPlayer))
            {
                endGameThangXam(actor);
            }
        }
        else
        {
            rotateActor();
        }
    }

    /// <summary>
    /// Moves to the next player who has not passed. A new cycle starts when play comes back to the
    /// player who made the last play, or when getNumHasTurn() returns 0.
    /// </summary>
    protected void rotateActor()
    {
        actor.enableFireIcon(false);
        // The index wraps with modulo: with 4 players, position 3 becomes 0.
        actorPosition = (actorPosition + 1) % hasTurnPlayers.Count;
        actor = hasTurnPlayers[actorPosition];
        actor.enableFireIcon(true);
        // resetCycle clears evalueResult and all passes, so the player who now leads is
        // unconstrained.
        if (actor == hasFocusPlayer || getNumHasTurn() == 0)
        {
            resetCycle();
        }
        // Passed players are skipped by recursing, and each step repeats the cycle check above.
        if (actor.IsPassTurn)
        {
            rotateActor();
        }
        else if (actor.isBot)
        {
            // A bot's move is queued through isNextTurn. The local seat gets its buttons, with
            // Play disabled until addCardToPlay finds a valid selection.
            enableActButton(false, false);
            isNextTurn = true;
        }
        else
        {
            enableActButton(true, true);
            playButton.isEnabled = false;
            isNextTurn = false;
        }
        // After the recursion, a cycle that restarted gives the local seat enableActButton(true,
        // false) instead of (true, true).
        if (actor == hasFocusPlayer || getNumHasTurn() == 0)
        {
            resetCycle();
            if (!actor.isBot)
            {
                enableActButton(true, false);
                isNextTurn = false;
            }
            else
            {
                enableActButton(false, false);
                isNextTurn = true;
            }
        }
    }

    public OfflinePlayer getActor()
    {
        return actor;
    }

    /// <summary>
    /// Normal scoring. Each non-winner owes their card count, or 15 when holding 10 or more cards.
    /// Add 5 for each card of rank 12, plus MainMenu.total_ak_four() if four cards of one rank
    /// remain. For example, 7 cards including two of rank 12 owe 17. The winner receives the sum.
    /// </summary>
    IEnumerator gameOver(OfflinePlayer winner, OfflinePlayer phatBao1Player)
    {
        gameOverLabel.enabled = true;
        gameOverLabel.text = "Game End";
        backToMenuButton.isEnabled = false;
        yield return new WaitForSeconds(MainMenu.timeGameOver());
        int winScore = 0;
        for (int i = 0; i < activePlayer.Length; ++i)
        {
            OfflinePlayer player = activePlayer[i];

            if (player != winner)
            {
                int looseScore = 0;
                List<OfflineCard> cardList = player.getCardList();
                int cardCount = 0;
                if (cardList != null)
                {
                    cardCount = cardList.Count;
                }
                // The jump is sharp: 9 cards owe 9, while 10 cards owe 15.
                if (cardCount < 10)
                {
                    looseScore = cardCount;
                }
                else
                {
                    looseScore = 15;
                }

                int deuceCount = OfflineBotUtils.hasCardRankCount(cardList, 12);
                if (deuceCount > 0)
                {
                    looseScore += deuceCount * 5;
                }
               
                    
                bool isFourOfKindFault = false;
                foreach(var card in cardList){
                    List<OfflineCard> sameKindCards = OfflineBotUtils.findSameKindFromCard(cardList, card, 4);
                    if(sameKindCards != null){
                        isFourOfKindFault = true;
                    }
                }
                
                if (isFourOfKindFault){
                    looseScore += MainMenu.total_ak_four();
                }
                    
                winScore += looseScore;
                // When a previous player failed to block a last card, the individual losses are
                // not shown; that player alone loses the whole sum below.
                if (phatBao1Player == null)
                {
                    StartCoroutine(player.loose(looseScore, (looseScore >= 10)));
                }
            }
           
        }
        if (phatBao1Player != null)
        {
            StartCoroutine(phatBao1Player.loose(winScore, true));
        }
        StartCoroutine(winner.win(winScore));
        // After a second delay, the back button comes back, the score is posted, and the table
        // resets and deals again.
        yield return new WaitForSeconds(MainMenu.timeGameOver());
        backToMenuButton.isEnabled = true;
        PostToLeaderboard();
        MainMenu.actionUtils("over");
        gameOverLabel.text = "New Game";
        Reset();
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(this.GameStart(false));
        gameOverLabel.enabled = false;
    }

    /// <summary>
    /// Instant-win scoring: every other seat loses a flat 20, and the winner is credited a fixed 60
    /// whatever the number of seats.
    /// </summary>
    IEnumerator gameOverST(OfflinePlayer winner)
    {
        gameOverLabel.enabled = true;
        gameOverLabel.text = "Game End";
        backToMenuButton.isEnabled = false;
        yield return new WaitForSeconds(MainMenu.timeGameOver());
        int winScore = 60;
        for (int i = 0; i < activePlayer.Length; ++i)
        {
            OfflinePlayer player = activePlayer[i];

            if (player != winner)
            {
                int looseScore = 20;
                StartCoroutine(player.loose(looseScore, false));
            }
        }
        StartCoroutine(winner.win(winScore));
        yield return new WaitForSeconds(MainMenu.timeGameOver());
        backToMenuButton.isEnabled = true;
        PostToLeaderboard();
        MainMenu.actionUtils("over");
        gameOverLabel.text = "New Game";
        Reset();
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(this.GameStart(false));
        gameOverLabel.enabled = false;
    }

    /// <summary>
    /// A declarer who empties their hand collects 20 from each other seat, so 3 opponents give 60.
    /// </summary>
    IEnumerator gameOverThangXam(OfflinePlayer winner)
    {
        gameOverLabel.enabled = true;
        gameOverLabel.text = "Game End";
        backToMenuButton.isEnabled = false;
        yield return new WaitForSeconds(MainMenu.timeGameOver());
        int winScore = 0;
        for (int i = 0; i < activePlayer.Length; ++i)
        {
            OfflinePlayer player = activePlayer[i];

            if (player != winner)
            {
                int looseScore = 20;
                winScore += looseScore;
                StartCoroutine(player.loose(looseScore, (looseScore >= 10)));
            }
        }
        StartCoroutine(winner.win(winScore));
        yield return new WaitForSeconds(MainMenu.timeGameOver());
        backToMenuButton.isEnabled = true;
        MainMenu.actionUtils("over");
        gameOverLabel.text = "New Game";
        Reset();
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(this.GameStart(false));
        gameOverLabel.enabled = false;
    }

    /// <summary>
    /// The declarer who was beaten pays the fixed 60 alone, and the winner gains the same 60; the
    /// other seats are not scored.
    /// </summary>
    IEnumerator gameOverPhatXam(OfflinePlayer winner, OfflinePlayer phatXamPlayer)
    {
        gameOverLabel.enabled = true;
        gameOverLabel.text = "Game End";
        backToMenuButton.isEnabled = false;
        int winScore = 60;
        yield return new WaitForSeconds(MainMenu.timeGameOver());
        StartCoroutine(phatXamPlayer.loose(winScore, true));
        StartCoroutine(winner.win(winScore));
        yield return new WaitForSeconds(MainMenu.timeGameOver());
        backToMenuButton.isEnabled = true;
        MainMenu.actionUtils("over");
        gameOverLabel.text = "New Game";
        Reset();
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(this.GameStart(false));
        gameOverLabel.enabled = false;
    }

    /// <summary>
    /// Starts a new cycle: the next play is unconstrained, every pass is lifted, and all pot cards
    /// are hidden, with the temp grid emptied into the main pot.
    /// </summary>
    private void resetCycle()
    {
        print("Reset Cycle");
        is4KindDeuceStreak = false;
        num4KindDeuceStreak = 1;
        evalueResult = null;
        for (int i = 0; i < hasTurnPlayers.Count; ++i)
        {
            hasTurnPlayers[i].IsPassTurn = false;
        }

        List<Transform> potList = potUIGrid.GetChildList();
        for (int i = 0; i < potList.Count; ++i)
        {
            Transform t = potList[i];
            t.gameObject.SetActive(false);
        }

        List<Transform> potTempList =  potTempUIGrid.GetChildList();
        for (int i = 0; i < potTempList.Count; ++i)
        {
            Transform t = potTempList[i];
            t.gameObject.SetActive(false);
            potUIGrid.AddChild(t);
        }
    }

    /// <summary>
    /// Each end-game method shares the same steps: hands are cleared, the scoreboard is shown, the
    /// saved game is deleted so a finished round cannot be resumed, its scoring coroutine starts,
    /// totalLose is updated, and the play counter is bumped.
    /// </summary>
    private void endGamePhatXam(OfflinePlayer winner, OfflinePlayer phatXamPlayer)
    {
        print("-------Game over------------");
        for (int i = 0; i < activePlayer.Length; ++i)
        {
            OfflinePlayer player = activePlayer[i];
            player.resetCard();
        }
        scoreBoard.SetActive(true);
        isEndGame = true;
        CacheUtils.Delete();
        StartCoroutine(gameOverPhatXam(winner, phatXamPlayer));
        for (int i = 0; i < listWinner.Count; ++i)
        {
            OfflinePlayer p = listWinner[i];
            if (i == 0 && !p.isBot)
            {
                totalLose = 0;
            }
            else
            {
                totalLose++;
            }
            print(p.name + " |stt: " + (i + 1));
        }
        PostToMostPlay();
    }

    /// <summary>
    /// isWinST selects the flat instant-win scoring in gameOverST instead of card-count scoring.
    /// </summary>
    private void endGame(OfflinePlayer winner, OfflinePlayer phatBao1Player, bool isWinST = false)
    {
        print("-------Game over------------");
        for (int i = 0; i < activePlayer.Length; ++i)
        {
            OfflinePlayer player = activePlayer[i];
            player.resetCard();
        }
        scoreBoard.SetActive(true);
        isEndGame = true;
        CacheUtils.Delete();

        if (!isWinST)
        {
            StartCoroutine(gameOver(winner, phatBao1Player));
        }
        else { StartCoroutine(gameOverST(winner)); }

        // The coroutine started above is already waiting on its first delay, so this totalLose
        // update runs before any scoring is shown.
        for (int i = 0; i < listWinner.Count; ++i)
        {
            OfflinePlayer p = listWinner[i];
            if (i == 0 && !p.isBot)
            {
                totalLose = 0;
            }
            else
            {
                totalLose++;
            }
            print(p.name + " |stt: " + (i + 1));
        }
        PostToMostPlay();
    }

    private void endGameThangXam(OfflinePlayer winner)
    {
        print("-------Game over------------");
        for (int i = 0; i < activePlayer.Length; ++i)
        {
            OfflinePlayer player = activePlayer[i];
            player.resetCard();
        }
        scoreBoard.SetActive(true);
        isEndGame = true;
        CacheUtils.Delete();
        StartCoroutine(gameOverThangXam(winner));
        for (int i = 0; i < listWinner.Count; ++i)
        {
            OfflinePlayer p = listWinner[i];
            if (i == 0 && !p.isBot)
            {
                totalLose = 0;
            }
            else
            {
                totalLose++;
            }
            print(p.name + " |stt: " + (i + 1));
        }
        PostToMostPlay();
    }

    /// <summary>
    /// The new selection is evaluated against the previous play before it replaces evalueResult.
    /// The local seat then holds the focus, and waitAct moves the cards.
    /// </summary>
    public void playButtonClick()
    {
        if (cardToPlayList.Count > 0)
        {
            EvalueResult eResult = HandEvaluator.getEvalueCard(cardToPlayList);
            HandEvaluator.playerKillOrFault(this.evalueResult, eResult, actor, hasFocusPlayer);
            this.evalueResult = eResult;
        }
        this.hasFocusPlayer = actor;
        isNextTurn = true;
        enableActButton(false, false);
    }

    public void passButtonClick()
    {
        enableActButton(false, false);
        // Emptying the selection makes the following waitAct take its pass branch.
        this.clearCardToPlay();
        this.actor.passClick();
        isNextTurn = true;
    }

    /// <summary>
    /// Declaring Xam takes two clicks: this click only swaps in the confirm and decline buttons.
    /// </summary>
    public void xamReportButtonClick()
    {
        xamReportButton.gameObject.SetActive(false);
        xamReportConfirmButton.gameObject.SetActive(true);
        noXamButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// The first non-bot seat becomes the declarer and the actor. Its index in activePlayer is used
    /// as its position in hasTurnPlayers.
    /// </summary>
    public void xamReportConfirmButtonClick()
    {
        xamReportButton.gameObject.SetActive(false);
        xamReportConfirmButton.gameObject.SetActive(false);
        noXamButton.gameObject.SetActive(false);
        for (int i = 0; i < activePlayer.Length; ++i)
        {
            OfflinePlayer player = activePlayer[i];
            if (!player.isBot)
            {
                this.baoXamPlayer = player;
                actorPosition = i;
                actor = hasTurnPlayers[actorPosition];
                enableActButton(true, false);
                isNextTurn = false;
                actor.baoXam();
                break;
            }
        }
    }

    public void noXamButtonClick()
    {
        xamReportButton.gameObject.SetActive(false);
        xamReportConfirmButton.gameObject.SetActive(false);
        noXamButton.gameObject.SetActive(false);
        findXamBot();
    }

    /// <summary>
    /// After the local seat declines, the first bot whose hand passes isCanXam declares instead.
    /// The check works on a copy of the hand, and the Xam groups it finds are stored on the bot.
    /// </summary>
    private void findXamBot()
    {
        for (int i = 0; i < activePlayer.Length; ++i)
        {
            OfflinePlayer player = activePlayer[i];
            if (player.isBot)
            {
                player.clearListXamGroup();
                List<OfflineCard> cards = new List<OfflineCard>(player.getCardList());
                List<List<OfflineCard>> groupXams = new List<List<OfflineCard>>();
                if (OfflineBotUtils.isCanXam(cards, groupXams))
                {
                    player.setListXamGroup(groupXams);
                    this.baoXamPlayer = player;
                    actorPosition = i;
                    actor = hasTurnPlayers[actorPosition];
                    player.baoXam();
                    break;
                }
            }
        }
        completeXamState();
    }

    /// <summary>
    /// With a bot to act, its move is queued; otherwise the Play button is restored after the Xam
    /// choice hid it.
    /// </summary>
    private void completeXamState()
    {
        if (actor != null && actor.isBot)
        {
            isNextTurn = true;
        }
        else
        {
            playButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Deals a round, or rebuilds a saved one. During the deal the pot grids are stacked at small
    /// scale; afterwards they switch to spaced, custom-sorted layout.
    /// </summary>
    public IEnumerator GameStart(bool loadedServer)
    {
  
        print("Game start");
        this.firework.Stop();
        potUIGrid.transform.localScale = SPConstant.GRID_SCALE_1;
        potTempUIGrid.transform.localScale = SPConstant.GRID_SCALE_1;

        potUIGrid.cellWidth = 0f;
        potTempUIGrid.cellWidth = 0f;

        potUIGrid.Reposition();

        scoreBoard.SetActive(true);
        this.deck.shuffle();
        CacheUtils.plusTotalPlayed();
        // The previous round's first finisher is captured before listWinner is cleared and is
        // handed to initPlayerAndCardCache, whose result, isLoadcached, gates the resume branches
        // below.
        OfflinePlayer firstWin = listWinner.Count > 0 ? listWinner[0] : null;
        if (firstWin != null)
        {
            Debug.Log("frist winner: " + firstWin.name);
        }
        listWinner.Clear();
        bool isLoadcached = initPlayerAndCardCache(firstWin);
        // Undoes any speed-up that Finish applied in the previous round.
        BotThingkingTime = SPConstant.BotThingkingTime;
        this.gameOverLabel.enabled = false;
        if (playButton != null)
        {
            playButton.isEnabled = false;
        }

        this.potTempUIGrid.cellWidth = 0f;
        this.potUIGrid.cellWidth = 0f;
        yield return new WaitForSeconds(1f);
        // One deal mode goes round-robin, one card per player per pass, using the first player's
        // hand size as the number of passes and skipping shorter hands. The other mode deals each
        // hand whole in turn. Cards take 0.05 s each for bots and 0.1 s for the local seat.
        if (!MainMenu.isDealCardNormal())
        {
            for (int i = 0; i < hasTurnPlayers[0].getCardList().Count; i++)
            {
                foreach (OfflinePlayer p in hasTurnPlayers)
                {
                    if (p.getCardList().Count < i + 1)
                        continue;
                    NGUITools.PlaySound(dealStartCardClip);
                    p.DealCard(p.getCardList()[i]);
                    yield return new WaitForSeconds(p.isBot ? 0.05f : 0.1f);
                }
            }

            for (int i = 0; i < hasTurnPlayers.Count; i++)
            {
                OfflinePlayer player = hasTurnPlayers[i];
                player.enablePassIcon(player.IsPassTurn);
                player.endDealCard();
            }
        }
        else
        {
            for (int i = 0; i < hasTurnPlayers.Count; i++)
            {
                OfflinePlayer player = hasTurnPlayers[i];
                player.enablePassIcon(player.IsPassTurn);
                foreach (OfflineCard card in player.getCardList())
                {
                    NGUITools.PlaySound(dealStartCardClip);
                    player.DealCard(card);
                    yield return new WaitForSeconds(player.isBot ? 0.05f : 0.1f);
                }
                player.endDealCard();
            }
        }
        scoreBoard.SetActive(false);
        potUIGrid.transform.localScale = SPConstant.GRID_SCALE_2;
        potTempUIGrid.transform.localScale = SPConstant.GRID_SCALE_2;
        potUIGrid.cellWidth = 40f;
        potTempUIGrid.cellWidth = 40f;
        // Both grids sort with Compare, and their reposition callbacks assign draw depths.
        potUIGrid.onCustomSort = Compare;
        potUIGrid.onReposition = OnPotReposition;
        potUIGrid.sorting = UIGrid.Sorting.Custom;
        potTempUIGrid.onCustomSort = Compare;
        potTempUIGrid.onReposition = OnPotTempReposition;
        potTempUIGrid.sorting = UIGrid.Sorting.Custom;
        print("end deal card");
        MainMenu.actionUtils("dealcard");
        bool hasCardOnResume = false;
        // On resume, the stored last play is redealt from the deck into the temp grid, so the next
        // play must beat it.
        if (evalueResult != null)
        {
            foreach (OfflineSimpleCard card in evalueResult.getSimpleCards())
            {
                hasCardOnResume = true;
                OfflineCard c = deck.deal(card.getRank(), card.getSuit());
                c.showCard(true);
                c.goToPot(goToPotClip);
                potTempUIGrid.AddChild(c.transform);
                potTempUIGrid.Reposition();
                yield return new WaitForSeconds(0.1f);
            }
        }
        List<Transform> list = potUIGrid.GetChildList();
        for (int i = 0; i < list.Count; ++i)
        {
            Transform t = list[i];
            t.gameObject.SetActive(false);
        }
        this.baoXamPlayer = null;
        // On a fresh deal, each hand is sorted and checked for an instant win. The first hit plays
        // those cards and ends the round through gameOverST.
        if (!hasCardOnResume)
        {
            this.isEndGame = false;
            List<OfflinePlayer> playerList = new List<OfflinePlayer>(hasTurnPlayers);
            for (int i = 0; i < playerList.Count; i++)
            {
                OfflinePlayer player = playerList[i];
                List<OfflineCard> sortedCards = player.getCardList();
                sortedCards.Sort(new CardCompare());
                List<OfflineCard> winList = HandEvaluator.checkForWinST(sortedCards);
                if (winList != null)
                {
                    yield return new WaitForSeconds(1f);
                    if (!player.isBot)
                    {
                        this.firework.Play();
                        NGUITools.PlaySound(fireworkSound, 0.5f, 0.5f);
                    }
                    foreach (OfflineCard card in winList)
                    {
                        card.showCard(true);
                        player.removeCard(card, goToPotClip);
                        yield return new WaitForSeconds(0.1f);
                        potTempUIGrid.AddChild(card.transform);
                        sortedCards.Remove(card);
                    }
                    endGame(player, null, true);
                    yield break;
                }
            }
            if (isEndGame)
            {
                Reset();
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(this.GameStart(false));
                yield break;
            }
        }

        // A resumed game with the local seat to act, and not holding the focus, gets both action
        // buttons. Otherwise, the Xam choice is offered before the first play.
        if (isLoadcached && actor != this.hasFocusPlayer && !actor.isBot)
        {
            enableActButton(true, true);
        }
        else if (actor != null && !actor.isBot)
        {
                enableActButton(true, false);
                playButton.gameObject.SetActive(false);
                xamReportButton.gameObject.SetActive(true);
                noXamButton.gameObject.SetActive(true);
        }
        else
        {
            xamReportButton.gameObject.SetActive(true);
            noXamButton.gameObject.SetActive(true);
        }
        isNextTurn = false;
        // A resumed game where a bot, or a player left with no cards, is to move skips the Xam
        // choice and starts the turn at once; with no cards that turn ends the round.
        if (isLoadcached && (actor.isBot || actor.getCardList().Count == 0))
        {
            xamReportButton.gameObject.SetActive(false);
            noXamButton.gameObject.SetActive(false);
            isNextTurn = true;
        }
        actor.enableFireIcon(true);
        print("starting game..");
    }

    /// <summary>
    /// Clears each seat, the selection, the last play, the turn order and the deck, which GameStart
    /// expects before dealing.
    /// </summary>
    public void Reset()
    {
        if (playButton != null)
        {
            playButton.isEnabled = false;
        }
        foreach (OfflinePlayer player in activePlayer)
        {
            player.Reset();
        }
		cardToPlayList.Clear();
        evalueResult = null;
        isNextTurn = false;
        hasTurnPlayers.Clear();
        deck.resetCard();
    }


    /// <summary>
    /// Adds a clicked card and, when it beats the current play, auto-selects the rest of a matching
    /// group from the local hand. The Play button is then enabled only if checkValid accepts the
    /// selection.
    /// </summary>
    public void addCardToPlay(OfflineCard card)
    {
        cardToPlayList.Add(card);
        if (evalueResult != null)
        {
            List<OfflineCard> cards = getMyCardList();
            cards.Sort(new CardCompare());
            if (evalueResult.getHandValueType() >= HandValueType.ONE_PAIR
              && evalueResult.getHandValueType() <= HandValueType.FOUR_OF_A_KIND)
            {
                if (card.getRank() > evalueResult.getSimpleCards()[0].getRank())
                {
                    // The hand type's numeric value plus one is passed as the group size, so this
                    // depends on the integer values of these HandValueType members.
                    List<OfflineCard> sameKindCards = OfflineBotUtils.findSameKindFromCard(cards, card, evalueResult.getHandValueType() + 1);
                    if (sameKindCards != null)
                    {
                        foreach (OfflineCard c in sameKindCards)
                        {
                            if (!c.isSelected())
                            {
                                c.selectCard();
                                cardToPlayList.Add(c);
                            }
                        }
                    }
                }
            }
            else if (evalueResult.getHandValueType() == HandValueType.STRAIGHT)
            {
                if (card.getRank() > evalueResult.getSimpleCards()[0].getRank())
                {
                    // A straight is completed from the clicked card, with the same length as the
                    // straight on the table.
                    List<OfflineCard> sameKindCards = OfflineBotUtils.findStraightFromCard(cards, card, evalueResult.getSimpleCards().Length);
                    if (sameKindCards != null)
                    {
                        foreach (OfflineCard c in sameKindCards)
                        {
                            if (!c.isSelected())
                            {
                                c.selectCard();
                                cardToPlayList.Add(c);
                            }
                        }
                    }
                }
            }
            else if (evalueResult.getHandValueType() == HandValueType.HIGH_CARD)
            {
                // When a single rank-12 card is on the table, the clicked card pulls in four of
                // its own rank.
                if (evalueResult.getSimpleCards()[0].getRank() == 12)
                {
                    List<OfflineCard> sameKindCards = OfflineBotUtils.findSameKindFromCard(cards, card, 4);
                    if (sameKindCards != null)
                    {
                        foreach (OfflineCard c in sameKindCards)
                        {
                            if (!c.isSelected())
                            {
                                c.selectCard();
                                cardToPlayList.Add(c);
                            }
                        }
                    }
                }
            }
        }
        if (playButton != null)
        {
            playButton.isEnabled = HandEvaluator.checkValid(cardToPlayList, evalueResult, getMyCardList());
        }
    }

    public void removeCardToPlay(OfflineCard card)
    {
        cardToPlayList.Remove(card);
        if (playButton != null)
            playButton.isEnabled = HandEvaluator.checkValid(cardToPlayList, evalueResult, getMyCardList());
    }

    public void clearCardToPlay()
    {
        cardToPlayList.Clear();
        if (playButton != null)
            playButton.isEnabled = false;
    }

    /// <summary>
    /// Adapters that let UIGrid custom sorting use the card comparers; a new comparer is built for
    /// each comparison.
    /// </summary>
    public int Compare(Transform a, Transform b)
    {
        CardCompare comparer = new CardCompare();
        OfflineCard cardA = a.GetComponent<OfflineCard>();
        OfflineCard cardB = b.GetComponent<OfflineCard>();
        return comparer.Compare(cardA, cardB);
    }
    public int CompareA2(Transform a, Transform b)
    {
        CardCompareA2 comparer = new CardCompareA2();
        OfflineCard cardA = a.GetComponent<OfflineCard>();
        OfflineCard cardB = b.GetComponent<OfflineCard>();
        return comparer.Compare(cardA, cardB);
    }

    /// <summary>
    /// The temp grid's depth base of 100 keeps the newest play drawn above the dimmed cards in the
    /// main pot, which use base 0.
    /// </summary>
    void OnPotTempReposition()
    {
        OnReposition(potTempUIGrid, 100);
    }

    void OnPotReposition()
    {
        OnReposition(potUIGrid, 0);
    }

    public void BackToMenu()
    {
        // Only a round still in progress with more than one player is saved, so BackToMenu never
        // saves a finished game.
        if (hasTurnPlayers.Count > 1 && !isEndGame)
        {
            CacheUtils.save(this.activePlayer, this.hasTurnPlayers, this.actor, this.evalueResult, this.actorPosition, this.hasFocusPlayer);
        }
        firework.Clear(true);
        MainMenu.actionUtils("back");
        Application.LoadLevelAsync("MainMenu");
        MainMenu.hideBannerView();
    }

    /// <summary>
    /// Bots then act almost immediately until the next GameStart restores the configured delay.
    /// </summary>
    public void Finish()
    {
        BotThingkingTime = 0.001f;
    }

    /// <summary>
    /// Each card gets depth base + index + 1; for example, the third card in the temp grid gets
    /// depth 103. Temp-grid cards are also re-activated, and every card's scale is reset to one.
    /// </summary>
    private void OnReposition(UIGrid potUIGrid, int padDeth)
    {
        List<Transform> cardList = potUIGrid.GetChildList();
        for (int i = 0; i < cardList.Count; ++i)
        {
            Transform trans = cardList[i];
            OfflineCard card = trans.GetComponent<OfflineCard>();
            if (padDeth == 100)
            {
                card.gameObject.SetActive(true);
            }
            card.transform.localScale = Vector3.one;
            card.setDepth(padDeth + i + 1);
        }
    }

    public void toggleVolume()
    {
        float volume = NGUITools.soundVolume;
        // Any non-zero volume counts as on, so toggling always lands on exactly 0 or 1.
        if (volume == 0f)
        {
            NGUITools.soundVolume = 1f;
        }
        else
        {
            NGUITools.soundVolume = 0f;
        }
        setVolumeIcon();
        MainMenu.actionUtils("sound");
    }

    private void setVolumeIcon()
    {
        float volume = NGUITools.soundVolume;
        if (volume == 0f)
        {
            this.volumeOff.gameObject.SetActive(true);
            this.volumeOn.gameObject.SetActive(false);
        }
        else
        {
            this.volumeOff.gameObject.SetActive(false);
            this.volumeOn.gameObject.SetActive(true);
        }
    }

    public void PostToLeaderboard()
    {
        // Seat 0's score is posted only when signed in and higher than the best score this table
        // has already posted.
        int score = activePlayer[0].score;
        if (GameManager.Instance.Authenticated && score > this.mHighestPostedScore)
        {
            GameManager.Instance.PutScore(score, SPConstant.LEADER_BOARD_HEIGHT_SCORE);
            this.mHighestPostedScore = score;
        }
        else
        {
            Debug.LogWarning("Not reporting score, auth = " + GameManager.Instance.Authenticated + " " + score + " <= " + mHighestPostedScore);
        }
    }

    private static void PostToMostPlay()
    {
        if (GameManager.Instance.Authenticated)
        {
            // The local play counter grows whether or not the player is signed in, so a later
            // signed-in post includes offline rounds.
            int total = PlayerPrefs.GetInt(SPConstant.KEY_MOST_PLAY) + 1;
            PlayerPrefs.SetInt(SPConstant.KEY_MOST_PLAY, total);
            GameManager.Instance.PutScore(total, SPConstant.LEADER_BOARD_MOST_PLAY);
        }
        else
        {
            int total = PlayerPrefs.GetInt(SPConstant.KEY_MOST_PLAY) + 1;
            PlayerPrefs.SetInt(SPConstant.KEY_MOST_PLAY, total);
        }
    }

    public void OnLeaderBoardClick()
    {
        if (GameManager.Instance.Authenticated)
        {
            GameManager.Instance.ShowLeaderboardUI();
        }
        else
        {
            GameManager.Instance.Authenticate();
            flagShowLeaderBoard = true;
        }
    }

    public List<OfflineCard> getMyCardList()
    {
        // Seat 0 is treated as the local hand here, as it is in PostToLeaderboard.
        return this.activePlayer[0].getCardList();
    }
}
