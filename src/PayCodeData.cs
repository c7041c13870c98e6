/*
 * Turns a pay-code picture path into the pay_code command entry. A path that is null, empty or
 * blank gives an empty dictionary, and a padded path is trimmed, so " a.png " becomes "a.png".
 */
using System;
using System.Collections.Generic;

namespace ViceController
{
    /// <summary>
    /// 支付界面支付码显示数据对象
    /// </summary>
    public class PayCodeData
    {
        /// <summary>
        /// 支付码图片路径
        /// </summary>
        public string PicPath { get; set; }

        /// <summary>
        /// 获取命令数据（pay_code；图片路径为空时不含任何命令）
        /// </summary>
        public Dictionary<string, string> GetData()
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            if (this.PicPath != null && !string.IsNullOrEmpty(this.PicPath.Trim()))
            {
                ret.Add("pay_code", this.PicPath.Trim());
            }
            return ret;
        }
    }
}
