using System;
using System.Reflection;
using UnityEngine;
using SouthernPoker;

/// <summary>
/// The table's scene, made in code as Unity's scene loading would make it: the objects, their
/// scripts and the [SerializeField] fields that the scripts read. Art is left blank. What it made
/// stays at hand, so that the host and the tests read the screen without reflection.
/// </summary>
public class TableScene
{
    public class Seat
    {
        public OfflinePlayer player;
        public UIGrid grid;
        public UILabel labelNickName, winLabel;
        public UISprite passIcon, fireIcon, faultCardSprite, baoXamSprite, bao1Sprite;
    }

    public OfflineTable table;
    public Seat[] seats = new Seat[4];
    public UIGrid pot, potTemp;
    public UILabel gameOverLabel;
    public UIButton playButton, passButton, xamReportButton, xamReportConfirmButton, noXamButton, leaderBoardButton, backToMenuButton;
    public UISprite volumeOn, volumeOff;
    public ParticleSystem firework;
    public Transform appTopBanner, appBottomBanner;

    /// <summary>
    /// Makes the scene; its scripts wake on the first frame that the host runs.
    /// </summary>
    public static TableScene Load()
    {
        TableScene s = new TableScene();
        GameObject tableObject = new GameObject("Table");
        Transform root = tableObject.transform;
        s.table = tableObject.AddComponent<OfflineTable>();
        s.pot = make<UIGrid>("Pot", root, true);
        s.potTemp = make<UIGrid>("PotTemp", root, true);
        s.gameOverLabel = make<UILabel>("GameOverLabel", root, true);
        s.playButton = make<UIButton>("PlayButton", root, false);
        s.passButton = make<UIButton>("PassButton", root, false);
        s.xamReportButton = make<UIButton>("XamReportButton", root, false);
        s.xamReportConfirmButton = make<UIButton>("XamReportConfirmButton", root, false);
        s.noXamButton = make<UIButton>("NoXamButton", root, false);
        s.leaderBoardButton = make<UIButton>("LeaderBoardButton", root, true);
        s.backToMenuButton = make<UIButton>("BackToMenuButton", root, true);
        s.volumeOn = make<UISprite>("VolumeOn", root, true);
        s.volumeOff = make<UISprite>("VolumeOff", root, false);
        s.firework = make<ParticleSystem>("Firework", root, true);
        s.appTopBanner = new GameObject("AppTopBanner").transform;
        s.appBottomBanner = new GameObject("AppBottomBanner").transform;
        OfflinePlayer[] players = new OfflinePlayer[4];
        for (int i = 0; i < 4; i++)
        {
            players[i] = s.makeSeat(i);
        }
        wire(s.table, "potObject", s.pot.gameObject);
        wire(s.table, "potTempUIGrid", s.potTemp);
        wire(s.table, "activePlayer", players);
        wire(s.table, "scoreBoard", new GameObject("ScoreBoard"));
        wireSame(s.table, s, "gameOverLabel", "playButton", "passButton", "xamReportButton", "xamReportConfirmButton", "noXamButton", "leaderBoardButton", "backToMenuButton", "volumeOn", "volumeOff", "firework");
        wire(s.table, "AppTopBanner", s.appTopBanner);
        wire(s.table, "AppBottomBanner", s.appBottomBanner);
        wire(s.table, "fireworkSound", new AudioClip { name = "firework" });
        wire(s.table, "dealStartCardClip", new AudioClip { name = "deal" });
        wire(s.table, "goToPotClip", new AudioClip { name = "pot" });
        wire(s.table, "debugCards", new DebugCards());
        return s;
    }

    // Seat 0 is the human; the bots' aggression spans the values that the bot code tells apart.
    private OfflinePlayer makeSeat(int i)
    {
        Seat seat = new Seat();
        GameObject seatObject = new GameObject("Player" + i);
        Transform t = seatObject.transform;
        seat.grid = make<UIGrid>("Grid", t, true);
        seat.grid.cellWidth = 40f;
        seat.player = seatObject.AddComponent<OfflinePlayer>();
        seat.player.isBot = i > 0;
        seat.player.aggression = i * 50;
        seat.labelNickName = make<UILabel>("NickName", t, true);
        seat.winLabel = make<UILabel>("WinLabel", t, true);
        seat.passIcon = make<UISprite>("PassIcon", t, false);
        seat.fireIcon = make<UISprite>("FireIcon", t, false);
        seat.faultCardSprite = make<UISprite>("FaultCard", t, false);
        seat.baoXamSprite = make<UISprite>("BaoXam", t, false);
        seat.bao1Sprite = make<UISprite>("Bao1", t, false);
        wireSame(seat.player, seat, "labelNickName", "winLabel", "passIcon", "fireIcon", "faultCardSprite", "baoXamSprite", "bao1Sprite");
        wire(seat.player, "table", table);
        seats[i] = seat;
        return seat.player;
    }

    private static T make<T>(string name, Transform parent, bool active) where T : Component, new()
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.SetActive(active);
        return o.AddComponent<T>();
    }

    private static void wire(object target, string name, object value)
    {
        field(target, name).SetValue(target, value);
    }

    // Wires each named field of the script to what this scene keeps under the same name.
    private static void wireSame(object target, object source, params string[] names)
    {
        foreach (string name in names)
        {
            wire(target, name, source.GetType().GetField(name).GetValue(source));
        }
    }

    /// <summary>
    /// A script's field by name, private ones and those of its base classes included.
    /// </summary>
    public static FieldInfo field(object target, string name)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo f = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                return f;
            }
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }
}
