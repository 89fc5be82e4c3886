namespace BBTCore
{
    /// <summary>
    /// 体温計数値の取得
    /// </summary>
    public delegate void ThermometerUpdateTemperatures(object sender, ThermometerDataEventArgs e);
}
