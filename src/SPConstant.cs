using UnityEngine;

namespace SouthernPoker
{
    /// <summary>
    /// Layout, timing, ad and leaderboard constants shared by the screens.
    /// </summary>
    public class SPConstant
    {
        public static readonly Vector3 PLAYER_GRID_SCALE = Vector3.one;
        public static readonly Vector3 PLAYER_GRID_SCALE_3x4 = new Vector3(0.8f, 0.8f, 1f);
        public static readonly Vector3 GRID_SCALE_1 = new Vector3(0.6f, 0.6f, 1f);
        public static readonly Vector3 GRID_SCALE_2 = new Vector3(0.8f, 0.8f, 1f);
        public static readonly Vector3 AppBannerTopPos = new Vector3(0f, 320f, 0f);
        public static readonly Vector3 AppBannerBottomPos = new Vector3(0f, -320f, 0f);

        public static float BotThingkingTime = 1f;

        // Set by whoever opens the table to continue the saved round.
        public static bool RESUME;

        public static bool isAdsTop;

        // The custom ad image, null while none is had.
        public static Texture2D IMG_POKER;

        public const string LEADER_BOARD_HEIGHT_SCORE = "highest_score";
        public const string LEADER_BOARD_MOST_PLAY = "most_play";
        public const string KEY_MOST_PLAY = "most_play";

        public static bool isUseCustomAds()
        {
            return PlayerPrefs.GetInt("isUseCustomAds", 0) == 1;
        }
    }
}
