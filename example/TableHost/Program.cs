using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using SouthernPoker;

/// <summary>
/// The host's part of the engine: loads the table scene, runs its frames on the virtual clock and
/// turns typed commands into the taps a player's fingers would give. `resume` as the argument
/// continues the saved round, as the menu's Continue would.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "resume")
        {
            SPConstant.RESUME = true;
        }
        TableScene scene = TableScene.Load();
        runFrames();
        Console.WriteLine(screen(scene));
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string refused = deliver(scene, line.Trim());
            if (refused != null)
            {
                Console.WriteLine(refused);
            }
            runFrames();
            if (EngineLoop.requestedLevel == "MainMenu")
            {
                Console.WriteLine("Back to MainMenu. The round goes on with `resume`.");
                return;
            }
            Console.WriteLine(screen(scene));
        }
    }

    /// <summary>
    /// Runs frames of 0.1 s until the game waits for the player, at most two virtual minutes.
    /// </summary>
    public static void runFrames()
    {
        int idle = 0;
        for (int i = 0; i < 1200 && idle < 2; i++)
        {
            EngineLoop.RunFrame(0.1f);
            idle = EngineLoop.hasCoroutines ? 0 : idle + 1;
        }
    }

    /// <summary>
    /// Delivers one command as the engine would; returns why it could not be, or null.
    /// </summary>
    public static string deliver(TableScene scene, string command)
    {
        OfflineTable table = scene.table;
        switch (command)
        {
            case "":
                return null;
            case "play":
                return tap(scene.playButton, command, table.playButtonClick);
            case "pass":
                return tap(scene.passButton, command, table.passButtonClick);
            case "xam":
                return tap(scene.xamReportButton, command, table.xamReportButtonClick);
            case "confirm":
                return tap(scene.xamReportConfirmButton, command, table.xamReportConfirmButtonClick);
            case "noxam":
                return tap(scene.noXamButton, command, table.noXamButtonClick);
            case "leaderboard":
                return tap(scene.leaderBoardButton, command, table.OnLeaderBoardClick);
            case "sound":
                table.toggleVolume();
                return null;
            case "finish":
                table.Finish();
                return null;
            case "back":
                EngineLoop.PressKey(KeyCode.Escape);
                return null;
        }
        foreach (OfflineCard card in scene.seats[0].player.getCardList())
        {
            if (card.toCacheString() == command)
            {
                if (!card.isButtonEnabled())
                {
                    return "The card " + command + " takes no tap now.";
                }
                card.gameObject.SendMessage("OnClick");
                return null;
            }
        }
        return "Not a command or a card of your hand: " + command;
    }

    private static string tap(UIButton button, string command, Action click)
    {
        if (!button.gameObject.activeSelf || !button.isEnabled)
        {
            return "The " + command + " button is not shown or not enabled now.";
        }
        click();
        return null;
    }

    public static string screen(TableScene scene)
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("---- " + EngineLoop.time.ToString("0.0") + " s ----");
        foreach (TableScene.Seat seat in scene.seats)
        {
            s.Append(seat.labelNickName.text.PadRight(8) + " score " + seat.player.score.ToString().PadLeft(4) + "  cards " + seat.player.getCardList().Count.ToString().PadLeft(2));
            s.Append(mark(seat.fireIcon, " [turn]") + mark(seat.passIcon, " [pass]") + mark(seat.bao1Sprite, " [bao 1]") + mark(seat.baoXamSprite, " [xam]"));
            s.AppendLine(seat.winLabel.enabled ? "  " + seat.winLabel.text : "");
        }
        s.Append("Your hand:");
        foreach (Transform t in scene.seats[0].grid.GetChildList())
        {
            OfflineCard card = t.GetComponent<OfflineCard>();
            s.Append(" " + (card.isSelected() ? "*" : "") + card.toCacheString());
        }
        s.AppendLine();
        s.AppendLine("Pot: " + cards(scene.potTemp) + (scene.pot.GetChildList().Count > 0 ? "   (before: " + cards(scene.pot) + ")" : ""));
        List<string> buttons = new List<string>();
        UIButton[] shown = { scene.playButton, scene.passButton, scene.xamReportButton, scene.xamReportConfirmButton, scene.noXamButton, scene.leaderBoardButton };
        string[] names = { "play", "pass", "xam", "confirm", "noxam", "leaderboard" };
        for (int i = 0; i < shown.Length; i++)
        {
            if (shown[i].gameObject.activeSelf)
            {
                buttons.Add(names[i] + (shown[i].isEnabled ? "" : " (disabled)"));
            }
        }
        buttons.Add(mark(scene.volumeOn, "sound on") + mark(scene.volumeOff, "sound off"));
        s.Append("Buttons: " + string.Join(", ", buttons));
        if (scene.gameOverLabel.enabled)
        {
            s.Append(Environment.NewLine + scene.gameOverLabel.text);
        }
        return s.ToString();
    }

    private static string mark(UISprite sprite, string text)
    {
        return sprite.gameObject.activeSelf ? text : "";
    }

    // The codes of the cards that a grid shows.
    public static string cards(UIGrid grid)
    {
        List<string> codes = new List<string>();
        foreach (Transform t in grid.GetChildList())
        {
            codes.Add(t.GetComponent<OfflineCard>().toCacheString());
        }
        return string.Join(" ", codes);
    }
}
