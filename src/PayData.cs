using System;
using System.Collections.Generic;

namespace ViceController
{
    /// <summary>
    /// 支付界面数据对象
    /// </summary>
    public class PayData
    {
        /// <summary>
        /// 合计金额
        /// </summary>
        public string TotalAmt { get; set; }

        /// <summary>
        /// 应收金额
        /// </summary>
        public string RecAmt { get; set; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public string PreAmt { get; set; }

        /// <summary>
        /// 实收金额
        /// </summary>
        public string RealAmt { get; set; }

        /// <summary>
        /// 找零金额
        /// </summary>
        public string OddAmt { get; set; }

        /// <summary>
        /// 获取命令数据（pay_data，各项以\u0001切割）
        /// </summary>
        public Dictionary<string, string> GetData()
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            ret.Add("pay_data", string.Join("\u0001", this.TotalAmt, this.RecAmt, this.PreAmt,
                this.RealAmt, this.OddAmt));
            return ret;
        }
    }
}
