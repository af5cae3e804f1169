// Stand-in for the sign-in and leaderboard service. Signing in is local and at once; the boards
// keep the best score of each board in memory and are written to standard output when shown.
using System;
using System.Collections.Generic;

public class GameManager
{
    private static GameManager instance;
    private readonly Dictionary<string, long> boards = new Dictionary<string, long>();

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }

    public bool Authenticating { get; private set; }
    public bool Authenticated { get; private set; }

    public void Authenticate()
    {
        Authenticated = true;
    }

    public void PutScore(long score, string board)
    {
        long best;
        if (!boards.TryGetValue(board, out best) || score > best)
        {
            boards[board] = score;
        }
    }

    public void ShowLeaderboardUI()
    {
        Console.WriteLine("leaderboard:");
        foreach (KeyValuePair<string, long> kv in boards)
        {
            Console.WriteLine("  " + kv.Key + ": " + kv.Value);
        }
    }
}
