using System;

namespace ViceController
{
    /// <summary>
    /// 商品列表界面数据对象（一个商品记录）
    /// </summary>
    public class SellListData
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
        /// 商品名称附加属性
        /// </summary>
        public string ItemNameAffix { get; set; }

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
        /// 商品单位
        /// </summary>
        public string ItemUnit { get; set; }
    }
}
