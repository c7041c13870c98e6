// 副屏显示程序ViceDisplay.exe的简单替身（stand-in）：真正的副屏显示程序不属于本项目，
// 这里只做ViceController调用到的部分：开启IPC服务端通道、提供CmdShipper、把收到的命令写到标准输出。
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using ViceController;

namespace ViceDisplay
{
    public class Program
    {
        /// <summary>
        /// 参数按InitVice的顺序：productVer、notNull、branchNo、notNull、posId、notNull、processId、processName、uuid
        /// </summary>
        public static void Main(string[] args)
        {
            ChannelServices.RegisterChannel(new IpcServerChannel(args[8]), false);
            RemotingServices.Marshal(new DisplayCmdShipper(), args[6] + args[7] + args[2] + args[4], typeof(CmdShipper));

            // 收银主程序的进程结束后退出，约每秒检查一次
            int tillProcessId = int.Parse(args[6]);
            while (true)
            {
                Thread.Sleep(1000);
                try
                {
                    if (Process.GetProcessById(tillProcessId).HasExited)
                    {
                        return;
                    }
                }
                catch (ArgumentException)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 替身的命令对象：把收到的命令逐条写到标准输出
    /// </summary>
    public class DisplayCmdShipper : CmdShipper
    {
        private static readonly List<string> knownCmds = new List<string> { "show_setting", "show_vice", "sell_data",
            "sell_list", "enter_sell", "leave_sell", "vip_data", "pay_data", "pay_code", "leave_pay", "lock_no" };
        private int viceFromStatus = 1;
        private int showItemListFlag = 0;

        /// <summary>
        /// 收银机空闲时租约不过期
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public override int GetChannelStatus()
        {
            return 0;
        }

        public override bool Send(ViceCmd cmd)
        {
            bool ret = true;
            foreach (KeyValuePair<string, string> item in cmd.Cmds)
            {
                Console.WriteLine("ViceDisplay: {0} {1} {2}", cmd.CmdType, item.Key,
                    item.Value.Replace("\u0001", "^A").Replace("\u0002", "^B").Replace("\u0003", "^C"));
                if (item.Key == "show_vice")
                {
                    this.viceFromStatus = 0;
                }
                else if (item.Key == "enter_sell")
                {
                    this.showItemListFlag = 1;
                }
                else if (item.Key == "leave_sell")
                {
                    this.showItemListFlag = 0;
                }
                ret = ret && knownCmds.Contains(item.Key);
            }
            return ret;
        }

        public override int GetViceFromStatus()
        {
            return this.viceFromStatus;
        }

        public override int GetShowItemListFlag()
        {
            return this.showItemListFlag;
        }
    }
}
