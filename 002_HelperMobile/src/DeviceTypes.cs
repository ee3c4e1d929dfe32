namespace Helper.Mobile
{
    /// <summary>
    /// 设备类型
    /// </summary>
    public enum DeviceTypes
    {
        Android
    }
}
