using System;
using System.Collections.Generic;

namespace ViceController
{
    /// <summary>
    /// 销售界面初始数据对象
    /// </summary>
    public class SellData
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        public string ItemNo { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        public string ItemQty { get; set; }

        /// <summary>
        /// 商品单价
        /// </summary>
        public string ItemPrice { get; set; }

        /// <summary>
        /// 商品金额
        /// </summary>
        public string ItemAmt { get; set; }

        /// <summary>
        /// 商品图片路径
        /// </summary>
        public string ItemPicPath { get; set; }

        /// <summary>
        /// 合计金额
        /// </summary>
        public string TotalAmt { get; set; }

        /// <summary>
        /// 获取命令数据（sell_data，各项以\u0001切割）
        /// </summary>
        public Dictionary<string, string> GetData()
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            ret.Add("sell_data", string.Join("\u0001", this.ItemNo, this.ItemName, this.ItemQty,
                this.ItemPrice, this.ItemAmt, this.ItemPicPath, this.TotalAmt));
            return ret;
        }
    }
}
