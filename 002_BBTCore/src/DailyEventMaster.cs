using SQLite;

namespace BBTCore
{
    /// <summary>
    /// 今日のできごとマスタ
    /// </summary>
    public class DailyEventMaster : LocalMasterBase
    {
    }
}
