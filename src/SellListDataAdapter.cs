using System;
using System.Collections.Generic;

namespace ViceController
{
    /// <summary>
    /// 商品列表界面数据容器对象
    /// </summary>
    public class SellListDataAdapter
    {
        /// <summary>
        /// 商品记录列表
        /// </summary>
        public List<SellListData> SellList { get; set; }
    }
}
