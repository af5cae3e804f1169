using System;
using System.Collections.Generic;
using UnityEngine;
using SouthernPoker;

/// <summary>
/// The table's seats, buttons and round state, shared by OfflineTable. The human sits at
/// activePlayer[0].
/// </summary>
public class OfflineBaseTable : MonoBehaviour
{
    [SerializeField]
    protected GameObject potObject;

    [SerializeField]
    protected UIGrid potTempUIGrid;

    [SerializeField]
    protected OfflinePlayer[] activePlayer;

    [SerializeField]
    protected UILabel gameOverLabel;

    [SerializeField]
    protected GameObject scoreBoard;

    [SerializeField]
    protected UIButton playButton, passButton, xamReportButton, xamReportConfirmButton, noXamButton;

    [SerializeField]
    protected DebugCards debugCards;

    public static List<OfflinePlayer> listPlayer = new List<OfflinePlayer>();

    protected OfflineDeck deck;
    protected UIGrid potUIGrid;
    protected List<OfflinePlayer> hasTurnPlayers = new List<OfflinePlayer>();
    protected List<OfflinePlayer> listWinner = new List<OfflinePlayer>();
    protected OfflinePlayer actor;
    protected int actorPosition;
    protected OfflinePlayer hasFocusPlayer;
    protected OfflinePlayer baoXamPlayer;
    protected EvalueResult evalueResult;
    protected List<OfflineCard> cardToPlayList = new List<OfflineCard>();
    protected bool isNextTurn;

    /// <summary>
    /// Shows or hides the play and pass buttons; the human's cards take taps only while play is
    /// shown.
    /// </summary>
    protected void enableActButton(bool play, bool pass)
    {
        playButton.gameObject.SetActive(play);
        passButton.gameObject.SetActive(pass);
        activePlayer[0].lockCards(!play);
    }

    protected int getNumHasTurn()
    {
        int count = 0;
        foreach (OfflinePlayer player in hasTurnPlayers)
        {
            if (!player.IsPassTurn)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Seats the players and gives them their hands: the saved round when resuming, else 10 new
    /// cards each. The last round's first finisher leads, or in the first round the holder of the
    /// lowest card. Returns true when a saved round came back.
    /// </summary>
    protected bool initPlayerAndCardCache(OfflinePlayer firstWin)
    {
        hasTurnPlayers = new List<OfflinePlayer>(activePlayer);
        if (SPConstant.RESUME)
        {
            SPConstant.RESUME = false;
            List<OfflinePlayer> players = CacheUtils.getPlayer(activePlayer, deck);
            if (players.Count > 0)
            {
                hasTurnPlayers = players;
                evalueResult = CacheUtils.getEvalueResult();
                actorPosition = CacheUtils.getActorPosition();
                actor = findPlayer(CacheUtils.getActorName());
                hasFocusPlayer = findPlayer(CacheUtils.getHasFocusPlayerName());
                return true;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            foreach (OfflinePlayer player in hasTurnPlayers)
            {
                player.AddCard(deck.deal());
            }
        }
        actor = firstWin;
        if (actor == null)
        {
            CardCompare compare = new CardCompare();
            OfflineCard lowest = null;
            foreach (OfflinePlayer player in hasTurnPlayers)
            {
                foreach (OfflineCard card in player.getCardList())
                {
                    if (lowest == null || compare.Compare(card, lowest) < 0)
                    {
                        lowest = card;
                        actor = player;
                    }
                }
            }
        }
        actorPosition = hasTurnPlayers.IndexOf(actor);
        hasFocusPlayer = null;
        evalueResult = null;
        return false;
    }

    private OfflinePlayer findPlayer(string nickName)
    {
        return hasTurnPlayers.Find(p => p.getNickName() == nickName);
    }
}

/// <summary>
/// Debug switches set in the scene. userServer false: the table starts the round itself.
/// </summary>
[Serializable]
public class DebugCards
{
    public bool userServer;
}
