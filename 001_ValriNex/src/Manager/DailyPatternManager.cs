/*
 * Binds the shared XML read and write logic to the file named by the DailyPattern setting.
 */
namespace ValriNex.Manager
{
    public class DailyPatternManager : AbstractManager
    {
        public DailyPatternManager() : base("DailyPattern")
        {
        }
    }
}
