/*
 * Holds one shared integer limit, MAX_LENGTH, set to 1024.
 */
namespace peldeNex.Net.Common
{
    public class Consts
    {
        public const int MAX_LENGTH = 1024;
    }
}
