using System.Collections.Generic;

namespace Poker
{
    /// <summary>
    /// Nicknames for the seats, drawn from a short list without repeating until it is used up, so
    /// that the seats of a table differ. None holds ',' or '@', on which the saved round is split.
    /// </summary>
    public class NameGenerator
    {
        private static readonly string[] NAMES = { "Tuan", "Lan", "Minh", "Hoa", "Long", "Mai", "Nam", "Thu", "Hung", "Linh", "Phong", "Trang" };
        private static List<string> unused = new List<string>();

        public static string GenRandomName()
        {
            if (unused.Count == 0)
            {
                unused.AddRange(NAMES);
            }
            int index = UnityEngine.Random.Range(0, unused.Count);
            string name = unused[index];
            unused.RemoveAt(index);
            return name;
        }
    }
}
