/*
 * Holds the member details shown on the member password screen and packs them into a single
 * "vip_data" command entry.
 */
using System;
using System.Collections.Generic;

namespace ViceController
{
    /// <summary>
    /// 会员密码界面数据对象
    /// </summary>
    public class VipData
    {
        /// <summary>
        /// 会员编号
        /// </summary>
        public string VipId { get; set; }

        /// <summary>
        /// 会员名称
        /// </summary>
        public string VipName { get; set; }

        /// <summary>
        /// 会员账户
        /// </summary>
        public string VipAcc { get; set; }

        /// <summary>
        /// 获取命令数据（vip_data，各项以\u0001切割）
        /// </summary>
        public Dictionary<string, string> GetData()
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            ret.Add("vip_data", string.Join("\u0001", this.VipId, this.VipName, this.VipAcc));
            return ret;
        }
    }
}
