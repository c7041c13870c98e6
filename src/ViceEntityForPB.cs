using System;

namespace ViceController
{
    /// <summary>
    /// 副屏数据实体（由InitVice创建，其余方法据此找到副屏显示程序）
    /// </summary>
    public class ViceEntityForPB
    {
        /// <summary>
        /// 副屏显示程序的进程Id
        /// </summary>
        public int ViceProcessId { get; set; }

        /// <summary>
        /// 副屏显示程序服务端的IPC地址
        /// </summary>
        public string ServerUri { get; set; }
    }
}
