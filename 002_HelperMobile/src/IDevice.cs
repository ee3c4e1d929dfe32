namespace Helper.Mobile
{
    /// <summary>
    /// 设备信息
    /// </summary>
    public interface IDevice
    {
    }
}
