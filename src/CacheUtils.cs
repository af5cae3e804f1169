/*
 * Saves an offline game's state in Unity PlayerPrefs so an interrupted round can be restored. save
 * writes each active player's score under that player's name, the turn players' hands as one
 * delimited string, the actor, focus player, position and the last evaluated play. getPlayer and
 * the getters read these values back. The played and won counters have their own keys, and the
 * played counter alone decides hasCache. A reload must use the activePlayer array in the same
 * order as at save time, because each record names its player by index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SouthernPoker;

public class CacheUtils
{

    private const string POSITION = "p1-pos";
    private const string PLAYER_FOCUS_NAME = "p1-focus-name";
    private const string ACTOR_NAME = "p1-actor-name";
    private const string EVALUE = "p1-evalue";
    private const string PLAYER = "p1-info";
    private const string TOTAL_PLAYED = "p1-played";
    private const string TOTAL_WON = "p1-won";

    public CacheUtils()
    {

    }

    public static void plusTotalPlayed()
    {
        PlayerPrefs.SetInt(TOTAL_PLAYED, PlayerPrefs.GetInt(TOTAL_PLAYED, 0) + 1);
    }

    public static void plusTotalWon()
    {
        PlayerPrefs.SetInt(TOTAL_WON, PlayerPrefs.GetInt(TOTAL_WON, 0) + 1);
    }

    public static string getEvalue()
    {
        return PlayerPrefs.GetString(EVALUE);
    }

    public static int getWon()
    {
        return PlayerPrefs.GetInt(TOTAL_WON, 0);
    }

    public static int getPlayed()
    {
        return PlayerPrefs.GetInt(TOTAL_PLAYED, 0);
    }

    /// <summary>
    /// Clears only the evaluated play, the player records and the actor name; position, focus name,
    /// scores and both counters remain.
    /// </summary>
    public static void Delete()
    {
        PlayerPrefs.DeleteKey(EVALUE);
        PlayerPrefs.DeleteKey(PLAYER);
        PlayerPrefs.DeleteKey(ACTOR_NAME);
    }

    /*remove cached name*/
    public static void deleteScore(OfflinePlayer[] list)
    {
        // Null or empty input does nothing, and players with an empty name are skipped because the
        // name itself is the key.
        if (list == null || list.Length < 1)
        {
            return;
        }

        Debug.Log("Delete cache");
        foreach (OfflinePlayer player in list)
        {
            if (!string.IsNullOrEmpty(player.name))
            {
                PlayerPrefs.DeleteKey(player.name);
            }
        }
    }

    public static void saveScore(params OfflinePlayer[] list)
    {
        if (list == null || list.Length < 1)
        {
            return;
        }

        foreach (OfflinePlayer player in list)
        {
            if (!string.IsNullOrEmpty(player.name))
            {
                PlayerPrefs.SetInt(player.name, player.score);
            }
        }
    }

    /// <summary>
    /// True once any game has been counted, whether or not a round snapshot is stored.
    /// </summary>
    public static bool hasCache()
    {
        return PlayerPrefs.GetInt(TOTAL_PLAYED, 0) > 0;
    }

    /// <summary>
    /// When evalue is given, its cards are removed from each active player's hand before the turn
    /// players are serialized, so stored hands exclude the cards on the table. Each record carries
    /// the player's index in actives, and records are joined with '@'. An exception is only logged,
    /// so keys written before it keep their new values.
    /// </summary>
    public static void save(OfflinePlayer[] actives, List<OfflinePlayer> hasTurnPlayers, OfflinePlayer actor, EvalueResult evalue, int actorPositon, OfflinePlayer hasFocusPlayer)
    {
        try
        {
            string strPlayers = string.Empty;
            if (actor == null)
            {
                // A missing actor falls back to the first turn player, which needs hasTurnPlayers
                // to be non-empty.
                actor = hasTurnPlayers[0];
            }
            for (int i = 0; i < actives.Length; i++)
            {
                OfflinePlayer player = actives[i];
                if (!string.IsNullOrEmpty(player.name))
                {
                    PlayerPrefs.SetInt(player.name, player.score);
                }
                if (evalue != null)
                {
                    player.removeCard(evalue.getSimpleCards());
                }
                if (hasTurnPlayers.Contains(player))
                {
                    strPlayers += getPlayerInfo(player, i) + "@";
                }
            }
            if (evalue != null)
            {

                PlayerPrefs.SetString(EVALUE, evalue.toCacheString());
            }
            else
            {
                Debug.Log("EvalueResult is null for caching");
                PlayerPrefs.DeleteKey(EVALUE);
            }
            // With no focus player, the previously stored focus name stays in place.
            if (hasFocusPlayer != null)
            {
                PlayerPrefs.SetString(PLAYER_FOCUS_NAME, hasFocusPlayer.getNickName());
            }
            PlayerPrefs.SetInt(POSITION, actorPositon);
            PlayerPrefs.SetString(ACTOR_NAME, actor.getNickName());
            // Drops the trailing '@'. This needs at least one active player to be a turn player;
            // otherwise Substring throws and the catch logs it, leaving PLAYER unchanged.
            PlayerPrefs.SetString(PLAYER, strPlayers.Substring(0, strPlayers.Length - 1));
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    public static string getActorName()
    {
        return PlayerPrefs.GetString(ACTOR_NAME);
    }

    public static string getHasFocusPlayerName()
    {
        return PlayerPrefs.GetString(PLAYER_FOCUS_NAME);
    }

    public static int getActorPosition()
    {
        return PlayerPrefs.GetInt(POSITION, 0);
    }

    public static EvalueResult getEvalueResult()
    {
        // GetString yields an empty string for a missing key, and that becomes null here.
        string str = PlayerPrefs.GetString(EVALUE);
        if (string.IsNullOrEmpty(str))
        {
            Debug.Log("------ EvalueResult from cache is null------ ");
            return null;
        }
        EvalueResult eval = new EvalueResult(str);
        Debug.Log("EvalueResult from cache: " + eval.getHandValueType() + " | cards: " + eval.getSimpleCards().Length);
        return eval;
    }

    /// <summary>
    /// Builds 'index,nickname,pass,cards' with the card codes joined by '-'. A bool prints as True
    /// or False, which bool.Parse in getPlayer reads back; an empty hand leaves an empty fourth
    /// field.
    /// </summary>
    private static string getPlayerInfo(OfflinePlayer p, int i)
    {
        //position, name, pass, cardList
        string str = i + "," + p.getNickName() + "," + p.IsPassTurn + string.Empty;
        string strLockedCards = string.Empty;

        List<OfflineCard> cards = p.getCardList();
        foreach (OfflineCard c in cards)
        {
            strLockedCards += c.toCacheString() + "-";
        }
        if (strLockedCards.Length > 1)
        {
            return str + "," + strLockedCards.Substring(0, strLockedCards.Length - 1);
        }

        return str + "," + strLockedCards;
    }

    /// <summary>
    /// The deck is reset first. Then each saved card is dealt from it by rank and suit into the
    /// player at the saved index, and the nickname and pass flag are restored. On a parse error,
    /// the players restored so far are returned.
    /// </summary>
    public static List<OfflinePlayer> getPlayer(OfflinePlayer[] activePlayer, OfflineDeck deck)
    {
        List<OfflinePlayer> list = new List<OfflinePlayer>();
        try
        {
            string strPlayers = PlayerPrefs.GetString(PLAYER);
            if (string.IsNullOrEmpty(strPlayers))
            {
                return list;
            }
            Debug.Log("Cache: " + strPlayers);
            string[] players = strPlayers.Split('@');
            deck.reset();
            foreach (string playerStr in players)
            {

                string[] playerValue = playerStr.Trim().Split(',');
                int position = int.Parse(playerValue[0].Trim());
                OfflinePlayer player = activePlayer[position];

                string nickname = playerValue[1].Trim();
                player.setNickName(nickname);
                player.IsPassTurn = bool.Parse(playerValue[2].Trim());

                // A player saved with no cards gives one empty code, which is skipped.
                string[] cards = playerValue[3].Trim().Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                Debug.Log("deal from cache - " + nickname + " | player.score: " + player.score);
                foreach (string strCard in cards)
                {
                    // Each code is read as a rank symbol followed by a suit symbol.
                    player.AddCard(deck.deal(OfflineBaseCard.GetRankBySymbol(strCard[0].ToString()), OfflineBaseCard.GetSuitBySymbol(strCard[1].ToString())));
                }
                player.lockCards(true);
                list.Add(player);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
        return list;
    }
}

public class CardCompare : IComparer<OfflineCard>
{
    public CardCompare()
    {
    }

    /// <summary>
    /// Sorts ascending by rank, breaking ties by suit.
    /// </summary>
    public int Compare(OfflineCard pa, OfflineCard pb)
    {
        int value = pa.getRank() - pb.getRank();
        if (value != 0)
        {
            return value;
        }

        return pa.getSuit() - pb.getSuit();
    }
}
