/*
 * Declares an input device part with Init and Active, and a horse-riding machine part adding port,
 * mode, device info, speed and stop.
 */
namespace SRInputDeviceLib
{
    /// <summary>
    /// 输入设备部件
    /// </summary>
    public interface ISRDevicePart
    {
        bool Init();
        bool Active();
    }

    /// <summary>
    /// 骑马机设备
    /// </summary>
    public interface ISRDeviceHorseMachine : ISRDevicePart
    {
        int portID { get; }
        string currentMode { get; }
        string GetDeviceInfo(int nType);
        bool SetSpeed(int speed);
        bool Stop();
    }
}
