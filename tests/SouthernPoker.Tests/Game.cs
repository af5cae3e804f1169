using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using SouthernPoker;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine: no objects, coroutines, PlayerPrefs or table statics left
/// by another test, and a seeded Random.
/// </summary>
public abstract class TableTest
{
    [ModuleInitializer]
    internal static void usePrefsFile()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "southernpoker-tests-" + Environment.ProcessId + ".txt"));
    }

    protected TableTest()
    {
        EngineLoop.Clear();
        PlayerPrefs.DeleteAll();
        OfflineBaseTable.listPlayer.Clear();
        OfflineTable.AdsPostionHasChanged = false;
        OfflineTable.is4KindDeuceStreak = false;
        OfflineTable.num4KindDeuceStreak = 1;
        NGUITools.soundVolume = 1f;
        SPConstant.RESUME = false;
        SPConstant.isAdsTop = false;
        SPConstant.IMG_POKER = null;
        // A resumed bot lead must not play while the human's hand is still re-sorted after its deal
        // (1.6 s): each re-sort clears the table's play list, the bot's one included.
        SPConstant.BotThingkingTime = 2f;
        UnityEngine.Random.InitState(7);
    }

    /// <summary>
    /// Loads the table scene and runs it until it waits for the human.
    /// </summary>
    protected static TableScene Open()
    {
        TableScene scene = TableScene.Load();
        Program.runFrames();
        return scene;
    }

    /// <summary>
    /// Saves a round in CacheUtils' format and opens the table on it, as the menu's Continue does.
    /// players: "seat,nickname,passed,cards@..." with the nicknames P0 to P3.
    /// </summary>
    protected static TableScene Resume(string players, string actor, string pot = null, string focus = null)
    {
        PlayerPrefs.SetString("p1-info", players);
        PlayerPrefs.SetString("p1-actor-name", actor);
        PlayerPrefs.SetInt("p1-pos", actor[1] - '0');
        if (pot != null)
        {
            PlayerPrefs.SetString("p1-evalue", pot);
        }
        if (focus != null)
        {
            PlayerPrefs.SetString("p1-focus-name", focus);
        }
        SPConstant.RESUME = true;
        return Open();
    }

    protected static string Send(TableScene scene, params string[] commands)
    {
        string refused = null;
        foreach (string command in commands)
        {
            refused = Program.deliver(scene, command) ?? refused;
            Program.runFrames();
        }
        return refused;
    }

    protected static List<string> Codes(IEnumerable<OfflineCard> cards)
    {
        List<string> codes = new List<string>();
        foreach (OfflineCard card in cards)
        {
            codes.Add(card.toCacheString());
        }
        return codes;
    }

    protected static int[] Scores(TableScene scene)
    {
        return Array.ConvertAll(scene.seats, s => s.player.score);
    }

    protected static T Get<T>(object target, string field)
    {
        return (T)TableScene.field(target, field).GetValue(target);
    }

    /// <summary>
    /// Cards dealt from a deck of their own, in the order of the codes.
    /// </summary>
    protected static List<OfflineCard> Cards(string codes)
    {
        OfflineDeck deck = new OfflineDeck(new GameObject("Deck").AddComponent<OfflineTable>());
        List<OfflineCard> cards = new List<OfflineCard>();
        foreach (OfflineSimpleCard c in OfflineSimpleCard.parser(codes))
        {
            cards.Add(deck.deal(c.getRank(), c.getSuit()));
        }
        return cards;
    }
}
