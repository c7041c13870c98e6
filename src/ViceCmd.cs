using System;
using System.Collections.Generic;

namespace ViceController
{
    /// <summary>
    /// 副屏命令（经IPC通道传递）
    /// </summary>
    [Serializable]
    public class ViceCmd
    {
        /// <summary>
        /// 命令类型（0：控制命令、1：界面数据）
        /// </summary>
        public int CmdType { get; set; }

        /// <summary>
        /// 命令名称与命令值
        /// </summary>
        public Dictionary<string, string> Cmds { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// 屏幕Id
        /// </summary>
        public int ScreenId { get; set; }
    }
}
