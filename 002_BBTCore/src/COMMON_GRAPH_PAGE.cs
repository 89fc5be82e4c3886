namespace BBTCore
{
    /// <summary>
    /// ステージ（ProfileDto.HopeTypeCodeと同じ値）
    /// </summary>
    public static class COMMON_GRAPH_PAGE
    {
        // 避妊
        public const int HINNIN_STAGE = 1;
        // 妊活
        public const int NINKI_STAGE = 2;
        // 妊娠中
        public const int NINSIN_STAGE = 3;
    }
}
