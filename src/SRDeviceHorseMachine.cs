/*
 * Wraps the native riding-machine library for one device. Active scans for devices, takes the port
 * number just before the Knight_emu entry in the scan text, opens that port and stores it. Every
 * later call checks the stored port, where -1 means nothing is open, before using the native
 * library. Init does nothing, so Active must succeed first.
 */
using SRInputDeviceLib;
using System;
using System.Runtime.InteropServices;
using HorseDrivingMachine;

/// <summary>
/// 实现骑马机设备类的初始化、设置运行速度、设置设备停止及获取设备信息等功能
/// </summary>
[Autofac.Register(Singleton = false)]
class SRDeviceHorseMachine : ISRDeviceHorseMachine, ISRDevicePart
{
    #region 常量

    /// <summary>
    /// 控制设备运行状态命令
    /// </summary>
    public const int CMD_CONTROL_HORSE_SPEED = 2001;

    /// <summary>
    /// 获取运行状态信息命令
    /// </summary>
    public const int CMD_INFO_HORSE_STATE = 2001;

    /// <summary>
    /// 端口号
    /// </summary>
    private int _portID = -1;
    public int portID { get => _portID; }
    /// <summary>
    /// 获取当前运行模式
    /// </summary>
    private string _currentMode
    {
        get
        {
            // Asks the native library for state info each time it is read; nothing is cached.
            IntPtr pRes = SRHorseMachineInterface.Device_GetInfo (_portID, CMD_INFO_HORSE_STATE);
            return Marshal.PtrToStringAnsi(pRes);
        }
    }
    public string currentMode { get => _currentMode; }
    /// <summary>
    /// 扫描信息中骑马机设备的名称
    /// </summary>
    public const string KNIGHTEMU = "Knight_emu";
    #endregion
    public SRDeviceHorseMachine()
    {
        Init();
    }
    /// <summary>
    /// 初始化骑马机设备
    /// </summary>
    public bool Init()
    {
        return true;
    }
    public bool Active()
    {
        IntPtr pRes = SRHorseMachineInterface.ScanDevice();
        string szScanDevice = Marshal.PtrToStringAnsi(pRes);
        if (!string.IsNullOrEmpty(szScanDevice))
        {
            // Splitting on both ':' and ',' puts the port right before the device name:
            // "3:Knight_emu" becomes ["3", "Knight_emu"], with the name at index 1 and port "3" at
            // index 0.
            string[] args = szScanDevice.Split(new char[]{':', ','});
            if (args.Length > 0)
            {
                for (int i = 0, length = args.Length; i < length; i++)
                {
                    if (args[i] == KNIGHTEMU)
                    {
                        int port = 0;
                        // If the name is the first token, no port precedes it, so activation
                        // fails.
                        if (i < 1)
                        {
                            UnityEngine.Debug.LogError("扫描到的设备信息中未包含骑马机设备的端口号。");
                            return false;
                        }
                        // If the token before the name does not parse as a number, the loop goes
                        // on to look for a later match.
                        if (int.TryParse(args[i - 1], out port))
                        {
                            bool bResult = SRHorseMachineInterface.OpenDevice(port);
                            if (bResult)
                            {
                                _portID = port;
                            }
                            // Returns at the first match whose port parses; _portID changes only
                            // if the open succeeds.
                            return bResult;
                        }
                    }
                }
            }
        }

        return false;
    }
    /// <summary>
    /// 获取设备信息
    /// </summary>
    /// <param name="nType">信息的种类</param>
    public string GetDeviceInfo(int nType)
    {
        if (_portID == -1)
        {
            UnityEngine.Debug.LogError("未找到骑马机设备，无法获取设备信息。");
            return null;
        }
        // The size callback gets the info length but discards it.
        IntPtr pRes = SRHorseMachineInterface.Device_GetInfo(_portID, nType, new SRHorseMachineInterface.InfoSizeCB((ulong len) => { }));
        return Marshal.PtrToStringAnsi(pRes);
    }
    /// <summary>
    /// 设置骑马机运行速度
    /// </summary>
    public bool SetSpeed(int speed)
    {
        if (_portID == -1)
        {
            UnityEngine.Debug.LogError("未找到骑马机设备，无法设置设备运行模式。");
            return false;
        }

        return SRHorseMachineInterface.Device_Control(_portID, CMD_CONTROL_HORSE_SPEED, speed, 10);
    }

    /// <summary>
    /// 设备停止
    /// </summary>
    public bool Stop()
    {
        if (_portID == -1)
        {
            UnityEngine.Debug.LogError("未找到骑马机设备，停止接口无效。");
            return false;
        }

        // Stopping sends the same speed command as SetSpeed with a speed of 0.
        return SRHorseMachineInterface.Device_Control(_portID, CMD_CONTROL_HORSE_SPEED, 0, 10);
    }
}
