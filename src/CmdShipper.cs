using System;

namespace ViceController
{
    /// <summary>
    /// 副屏显示程序在ServerUri上提供的远程命令对象（由副屏显示程序实现）
    /// </summary>
    public abstract class CmdShipper : MarshalByRefObject
    {
        /// <summary>
        /// 获取通道状态
        /// </summary>
        /// <returns>0：通道已就绪</returns>
        public abstract int GetChannelStatus();

        /// <summary>
        /// 发送命令
        /// </summary>
        /// <param name="cmd">命令</param>
        /// <returns>true：副屏显示程序接受命令、false：没有接受</returns>
        public abstract bool Send(ViceCmd cmd);

        /// <summary>
        /// 获取副屏窗口的显示状态
        /// </summary>
        /// <returns>0：显示、1：不显示</returns>
        public abstract int GetViceFromStatus();

        /// <summary>
        /// 获取商品列表的显示标记
        /// </summary>
        /// <returns>1：显示商品列表、0：不显示</returns>
        public abstract int GetShowItemListFlag();
    }
}
