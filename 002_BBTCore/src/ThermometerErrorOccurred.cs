namespace BBTCore
{
    /// <summary>
    /// 体温計連携のエラー
    /// </summary>
    public delegate void ThermometerErrorOccurred(object sender, ThermometerErrorEventArgs e);
}
