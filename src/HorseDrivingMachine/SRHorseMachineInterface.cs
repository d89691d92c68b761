namespace HorseDrivingMachine
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 骑马机库功能接口
    /// </summary>
    internal static class SRHorseMachineInterface
    {
        /// <summary>
        /// 动态库路径
        /// </summary>
        public const string SdkPath = "SRHorseMachineLib";

        /// <summary>
        /// 扫描连接的骑马机设备
        /// </summary>
        /// <returns>返回扫描到的设备信息，字符串缓冲区，需要解析字符串，包含骑马机端口号等信息</returns>
        [DllImport(SdkPath, EntryPoint = "ScanDevice", CharSet = CharSet.Auto)]
        public static extern IntPtr ScanDevice();

        /// <summary>
        /// 打开骑马机设备
        /// </summary>
        /// <param name="portnum">输入需要打开的端口号</param>
        /// <returns>返回true表示成功，false表示失败</returns>
        [DllImport(SdkPath, EntryPoint = "OpenDevice", CharSet = CharSet.Auto)]
        public static extern bool OpenDevice(int portnum);

        /// <summary>
        /// 关闭骑马机设备
        /// </summary>
        /// <param name="portnum">输入需要关闭的端口号</param>
        /// <returns>返回true表示成功，false表示失败</returns>
        [DllImport(SdkPath, EntryPoint = "CloseDevice", CharSet = CharSet.Auto)]
        public static extern bool CloseDevice(int portnum);

        /// <summary>
        /// 关闭所有骑马机设备
        /// </summary>
        [DllImport(SdkPath, EntryPoint = "CloseAllDevice", CharSet = CharSet.Auto)]
        public static extern void CloseAllDevice();

        /// <summary>
        /// 设备控制
        /// </summary>
        /// <param name="portnum">需要访问的骑马机设备端口号</param>
        /// <param name="ctl_type">控制指令类型 CMD_CONTROL_HORSE_SPEED</param>
        /// <param name="para_1">参数1 CMD_CONTROL_HORSE_SPEED时表示速度值</param>
        /// <param name="para_2">参数2</param>
        /// <returns>返回是否成功</returns>
        [DllImport(SdkPath, EntryPoint = "Device_Control", CharSet = CharSet.Auto)]
        public static extern bool Device_Control(int portnum, int ctl_type, long para_1, long para_2);

        /// <summary>
        /// 获取设备信息
        /// </summary>
        /// <param name="portnum">骑马机端口号</param>
        /// <param name="info_type">设备信息类型</param>
        /// <param name="cb">信息所占空间的回调函数</param>
        /// <returns>返回设备信息，字符串缓冲区，需要解析字符串</returns>
        [DllImport(SdkPath, EntryPoint = "Device_GetInfo", CharSet = CharSet.Auto)]
        public static extern IntPtr Device_GetInfo(int portnum, int info_type, InfoSizeCB cb = null);

        /// <summary>
        /// 获得存储大小的回调函数
        /// </summary>
        /// <param name="savedLen">信息内容长度</param>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void InfoSizeCB(UInt64 savedLen);
    }
}
