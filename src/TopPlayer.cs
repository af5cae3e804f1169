/*
 * Ranks the first four players of OfflineBaseTable.listPlayer by score, highest first, using a
 * swap sort on a new list. The helpers read positions or score gaps from that order; for example,
 * scores 50,30,20,10 give a top-to-bottom gap of 40.
 */
using System.Collections.Generic;
using SouthernPoker;
public class TopPlayer
{
	public static List<OfflinePlayer> listTopPlayer() 
	{
		List<OfflinePlayer> listPlayerNew = new List<OfflinePlayer>();
		for (int i = 0; i < 4; i++) {
			listPlayerNew.Add(OfflineBaseTable.listPlayer[i]);
		}
		for (int i = 0; i < 4 - 1; i++) {
			for (int j = i + 1; j < 4; j++) {
				if(listPlayerNew[i].score < listPlayerNew[j].score) 
				{
					OfflinePlayer temp = listPlayerNew[i];
					listPlayerNew[i] = listPlayerNew[j];
					listPlayerNew[j] = temp;
				}
			}
		}
		return listPlayerNew;
	}
	public static OfflinePlayer topBotPlayer ()
	{
		if(listTopPlayer()[0].isBot) {
			return listTopPlayer()[0];
		} else {
			return listTopPlayer()[1];
		}
	}
	public static OfflinePlayer topPlayer ()
	{
		return listTopPlayer()[0];
	}
	public static OfflinePlayer chickenPlayer ()
	{
		return listTopPlayer()[3];
	}
	public static int topMorechicken ()
	{
		List<OfflinePlayer> listPlayerNew = listTopPlayer();
		return listPlayerNew[0].score - listPlayerNew[3].score;
	}
	public static int moreTopBot ()
	{
		if(OfflineBaseTable.listPlayer == null || OfflineBaseTable.listPlayer.Count == 0) return 0;
		// Compares the player at table index 0, not the top scorer, with the best-scoring bot.
		return (OfflineBaseTable.listPlayer[0].score - topBotPlayer().score);
	}
}
