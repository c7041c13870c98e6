/*
 * Starts a separate ViceDisplay.exe customer-display process and then drives it over .NET Remoting
 * IPC, through CmdShipper proxies fetched from a URI built at launch. InitVice launches the
 * process with quoted positional arguments and polls until the remote channel answers. The
 * ViceEntityForPB it returns carries the process id and ServerUri that every later call needs.
 * IsOn and Close work only from the process id. The sending methods build a ViceCmd (a dictionary
 * of command keys plus CmdType and ScreenId) and pass it to the private Send, while the status
 * methods query the proxy directly. Sending and querying methods catch exceptions and report
 * failure as false or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;

namespace ViceController
{
    /// <summary>
    /// Holds no fields; every method works only on the ViceEntityForPB and data objects passed in,
    /// so one instance can serve any number of display processes.
    /// </summary>
    public class ViceManagerForPB
    {
        #region 副屏启动、状态、关闭等管理功能

        /// <summary>
        /// 启动副屏显示程序
        /// </summary>
        /// <param name="startupPath">启动副屏显示程序的路径（必填项、不能为空或null）</param>
        /// <param name="productVer">产品版本号（必填项、不能为空或null，传递到副屏显示程序）</param>
        /// <param name="branchNo">门店编号（必填项、不能为空或null）</param>
        /// <param name="posId">收银机号（必填项、不能为空或null）</param>
        /// <param name="processId">主程序进程Id（必填项、大于-1）</param>
        /// <param name="processName">主程序进程名称（必填项、不能为空或null）</param>
        /// <returns>成功返回副屏数据实体、不成功返回null</returns>
        public ViceEntityForPB InitVice(string startupPath, string productVer, string branchNo, string posId, int processId, string processName)
        {
            // Stays null unless validation passes, the executable exists, the process starts and
            // its channel answers in time, so any of those failing returns null.
            ViceEntityForPB viceEntity = null;
            System.Diagnostics.Process _proc = null;
            try
            {
                // All five strings must be non-empty and processId must be 0 or more; otherwise
                // nothing is launched and null is returned without an exception.
                if (!string.IsNullOrEmpty(startupPath) && !string.IsNullOrEmpty(productVer)
                    && !string.IsNullOrEmpty(branchNo) && !string.IsNullOrEmpty(posId)
                    && !string.IsNullOrEmpty(processName) && processId > -1)
                {
                    // The executable must sit directly in startupPath; if File.Exists is false the
                    // method returns null without starting anything.
                    string path = Path.Combine(startupPath, "ViceDisplay.exe");
                    if (File.Exists(path))
                    {
                        viceEntity = new ViceEntityForPB();
                        // The same GUID is the last launch argument and the host part of the ipc
                        // URI below, and the readiness poll only succeeds if the display process
                        // serves at that name, so both uses must change together.
                        string uuid = Guid.NewGuid().ToString();
                        // Builds nine space-separated, double-quoted arguments in a fixed order:
                        // version, "notNull", branch, "notNull", posId, "notNull", processId,
                        // processName, uuid. For version "1.0 ", branch "B1", pos "01", id 1234
                        // and name "pos" this gives "1.0" "notNull" "B1" "notNull" "01" "notNull"
                        // "1234" "pos" "<uuid>", with only the version trimmed.
                        StringBuilder args = new StringBuilder();
                        args.Append("\"");
                        args.Append(productVer.Trim());
                        args.Append("\" \"");
                        args.Append("notNull");
                        args.Append("\" \"");
                        args.Append(branchNo);
                        args.Append("\" \"");
                        args.Append("notNull");
                        args.Append("\" \"");
                        args.Append(posId);
                        args.Append("\" \"");
                        args.Append("notNull");
                        args.Append("\" \"");
                        args.Append(processId);
                        args.Append("\" \"");
                        args.Append(processName);
                        args.Append("\" \"");
                        args.Append(uuid);
                        args.Append("\"");

                        // The process object is kept in _proc so the catch block below can kill it
                        // if anything later fails.
                        _proc = new System.Diagnostics.Process();
                        _proc.StartInfo = new System.Diagnostics.ProcessStartInfo(path, args.ToString());
                        _proc.Start();

                        StringBuilder url = new StringBuilder();
                        url.Append("ipc://");
                        url.Append(uuid);
                        url.Append("/");
                        url.Append(processId);
                        url.Append(processName);
                        url.Append(branchNo);
                        url.Append(posId);

                        // These fields are filled before the readiness wait, but a timeout still
                        // discards the whole entity in the catch block.
                        viceEntity.ViceProcessId = _proc.Id;
                        viceEntity.ServerUri = url.ToString();

                        #region 确保新开启的副屏进程已经创建ServerChannel
                        // Readiness loop: every 200 ms it fetches a proxy and calls
                        // GetChannelStatus, stopping only when it returns 0. Exceptions while the
                        // channel is not yet registered are swallowed and retried, and so is any
                        // non-zero reply.
                        DateTime timeout = DateTime.Now;
                        int flag = 1;
                        while (true)
                        {
                            System.Threading.Thread.Sleep(200);
                            try
                            {
                                CmdShipper _cmdShipper = (CmdShipper)Activator.GetObject(typeof(CmdShipper), viceEntity.ServerUri);
                                flag = _cmdShipper.GetChannelStatus();
                                if (flag == 0)
                                {
                                    break;
                                }
                            }
                            catch (Exception) { }
                            // Measured from the start of the wait, so the last attempt falls a
                            // little after 10 seconds; the exception thrown here lands in the
                            // outer catch, which kills the process and returns null.
                            if ((DateTime.Now - timeout).TotalSeconds > 10)
                            {
                                throw new Exception("启动超时");
                            }
                        }
                        #endregion
                    }
                }
            }
            catch
            {
                // Kills the launched process so a failed start leaves no display running. If Start
                // itself threw, Kill on the unstarted process throws as well, and that is ignored.
                if (_proc != null)
                {
                    try
                    {
                        _proc.Kill();
                    }
                    catch { }
                    _proc = null;
                }
                // Any failure yields null, even when the entity was already partly filled.
                viceEntity = null;
            }

            return viceEntity;
        }

        /// <summary>
        /// 通过传递的参数判断副屏显示程序是否运行状态
        /// </summary>
        /// <param name="viceEntity">副屏数据实体</param>
        /// <returns>
        /// true表示副屏显示程序正在运行、false表示副屏显示程序没有运行
        /// </returns>
        public bool IsOn(ViceEntityForPB viceEntity)
        {
            // Any exception, such as GetProcessById not finding the id, leaves this false.
            bool ret = false;
            try
            {
                // Only the process id is checked, not the process name, so any live process with
                // that id counts as running.
                if (viceEntity != null && viceEntity.ViceProcessId > 0)
                {
                    // GetProcessById throws for an id with no running process, and the catch turns
                    // that into false.
                    if (!System.Diagnostics.Process.GetProcessById(viceEntity.ViceProcessId).HasExited)
                    {
                        ret = true;
                    }
                }
            }
            catch { }

            return ret;
        }

        /// <summary>
        /// 关闭副屏显示程序
        /// </summary>
        /// <param name="viceEntity">副屏数据实体</param>
        public void Close(ViceEntityForPB viceEntity)
        {
            // Does not clear the entity's fields, so after closing, Send and the status queries
            // still try ServerUri and return false when the remote call fails.
            Process _proc;
            if (viceEntity != null 
                && viceEntity.ViceProcessId > 0)
            {
                try
                {
                    // A missing process or a failing Kill is swallowed, so Close never reports an
                    // error.
                    if ((_proc = System.Diagnostics.Process.GetProcessById(viceEntity.ViceProcessId)) != null)
                    {
                        _proc.Kill();
                    }
                }
                catch { }
            }
        }
        #endregion

        /// <summary>
        /// 副屏显示程序接受控制命令
        /// </summary>
        /// <param name="viceEntity">副屏数据实体</param>
        /// <param name="cmd">命令</param>
        /// <returns>
        /// true表示副屏显示程序接受命令、
        /// false表示副屏显示程序没有接受命令。
        /// </returns>
        private bool Send(ViceEntityForPB viceEntity, ViceCmd cmd)
        {
            // This shared path returns false both for rejected input and for a remote call that
            // throws.
            bool ret = false;
            try
            {
                // Rejects a null entity, an empty URI, a null command, and null or empty Cmds
                // before any remote call. Every public sender depends on this check.
                if (viceEntity != null && !string.IsNullOrEmpty(viceEntity.ServerUri) 
                    && cmd != null && cmd.Cmds != null && cmd.Cmds.Count > 0)
                {
                    //用于创建通道的客户端
                    CmdShipper _cmdShipper = (CmdShipper)Activator.GetObject(typeof(CmdShipper), viceEntity.ServerUri);
                    // Activator.GetObject only builds a proxy; a dead or unreachable display shows
                    // up as an exception on this call, which the catch turns into false.
                    ret = _cmdShipper.Send(cmd);
                }
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        #region 基础控制方法

        /// <summary>
        /// 启动显示页设置窗口
        /// </summary>
        /// <param name="viceEntity">副屏数据实体</param>
        /// <returns>true 成功、false 失败</returns>
        public bool ShowSettingFrom(ViceEntityForPB viceEntity)
        {
            try
            {
                Dictionary<string, string> cmds = new Dictionary<string, string>();
                // A single show_setting key with an empty value satisfies Send's non-empty check;
                // CmdType 0 is sent and ScreenId keeps its default.
                cmds.Add("show_setting", "");
                ViceCmd cmd = new ViceCmd();
                cmd.CmdType = 0;
                cmd.Cmds = cmds;
                return this.Send(viceEntity, cmd);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 显示显示指定的副屏窗口
        /// </summary>
        /// <param name="viceEntity">副屏数据实体</param>
        /// <returns>true 成功、false 失败</returns>
        public bool ShowViceFrom(ViceEntityForPB viceEntity)
        {
            try
            {
                Dictionary<string, string> cmds = new Dictionary<string, string>();
                // Same shape as ShowSettingFrom but with the show_vice key; the existing ScreenId
                // comment explains why 0 is set.
                cmds.Add("show_vice", "");
                ViceCmd cmd = new ViceCmd();
                cmd.CmdType = 0;
                cmd.Cmds = cmds;
                cmd.ScreenId = 0; //复用字段由于显示开启副屏
                return this.Send(viceEntity, cmd);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取副屏的显示状态
        /// </summary>
        /// <param name="viceEntity">副屏数据实体</param>
        /// <returns>true：显示、false：不显示</returns>
        public bool GetViceFromStatus(ViceEntityForPB viceEntity)
        {
            bool ret = false;

            try
            {
                if (viceEntity != null && !string.IsNullOrEmpty(viceEntity.ServerUri))
                {
                    //用于创建通道的客户端
                    CmdShipper _cmdShipper = (CmdShipper)Activator.GetObject(typeof(CmdShipper), viceEntity.ServerUri);
                    // The remote reply 0 means shown; any other value, a missing URI or a failing
                    // call all read as not shown, so an unreachable display looks the same as a
                    // hidden one.
                    ret = (_cmdShipper.GetViceFromStatus() == 0);
                }
            }
            catch (Exception)
            {
            }

            return ret;
        }

        /// <summary>
        /// 获取副屏商品列表的显示标记
        /// </summary>
        /// <param name="viceEntity">副屏数据实体</param>
        /// <returns>true：显示商品列表、false：不显示</returns>
        public bool GetShowItemListStatus(ViceEntityForPB viceEntity)
        {
            bool ret = false;

            try
            {
                if (viceEntity != null && !string.IsNullOrEmpty(viceEntity.ServerUri))
                {
                    //用于创建通道的客户端
                    CmdShipper _cmdShipper = (CmdShipper)Activator.GetObject(typeof(CmdShipper), viceEntity.ServerUri);
                    // Unlike GetViceFromStatus, here the remote value 1 means true; every other
                    // value or a failure gives false.
                    ret = (_cmdShipper.GetShowItemListFlag() == 1);
                }
            }
            catch (Exception)
            {
            }

            return ret;
        }
        #endregion

        #region 销售界面
        //销售界面初始化图片
        /// <summary>
        /// 创建销售初始数据对象
        /// </summary>
        /// <param name="itemNo">商品编号</param>
        /// <param name="itemName">商品名称</param>
        /// <param name="itemQty">商品数量</param>
        /// <param name="itemPrice">商品单价</param>
        /// <param name="itemAmt">商品金额</param>
        /// <param name="itemPicPath">商品图片路径</param>
        /// <param name="totalAmt">合计金额</param>
        public SellData CreateSellData(string itemNo, string itemName, string itemQty, string itemPrice, string itemAmt, string itemPicPath, string totalAmt)
        {

            // Copies the strings unchanged with no validation or trimming; the keys actually sent
            // come from SellData.GetData when SendSellData runs.
            SellData ret = new SellData();
            ret.ItemNo = itemNo;
            ret.ItemName = itemName;
            ret.ItemQty = itemQty;
            ret.ItemPrice = itemPrice;
            ret.ItemAmt = itemAmt;
            ret.ItemPicPath = itemPicPath;
            ret.TotalAmt = totalAmt;
            return ret;
        }

        /// <summary>
        /// 发送销售初始数据（销售界面）
        /// </summary>
        /// <param name="viceEntity">副屏数据实体</param>
        /// <param name="data">销售界面初始数据对象</param>
        public bool SendSellData(ViceEntityForPB viceEntity, SellData data)
        {
            bool ret = false;
            try
            {
                // Null data returns false without any remote call. A GetData result that is empty
                // is rejected by Send, which also gives false.
                if (data != null)
                {
                    ViceCmd cmd = new ViceCmd();
                    // CmdType 1 is used by every screen-content sender in this class; the plain
                    // window commands above use 0.
                    cmd.CmdType = 1;
                    cmd.Cmds = data.GetData();
                    cmd.ScreenId = 0;
                    ret = this.Send(viceEntity, cmd);
                }
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 创建商品列表界面数据容器对象
        /// </summary>
        public SellListDataAdapter CreateSellListDataList()
        {
            SellListDataAdapter ret = new SellListDataAdapter();
            // The list is created here so that AddSellListDataToList accepts the adapter; one with
            // a null SellList would be skipped silently.
            ret.SellList = new List<SellListData>();

            return ret;
        }
        /// <summary>
        /// 创建商品列表界面数据对象
        /// </summary>
        /// <param name="itemNo">商品编号</param>
        /// <param name="itemName">商品名称</param>
        /// <param name="itemNameAffix">商品名称附加属性</param>
        /// <param name="itemQty">商品数量</param>
        /// <param name="itemPrice">商品单价</param>
        /// <param name="itemAmt">商品金额</param>
        /// <param name="itemUnit">商品单位</param>
        public SellListData CreateSellListData(string itemNo, string itemName, string itemNameAffix,
            string itemQty, string itemPrice, string itemAmt, string itemUnit)
        {
            // Plain field copy with no checks; ItemUnit is trimmed, and ignored when blank, only
            // later in SendSellListData.
            SellListData ret = new SellListData();

            ret.ItemNo = itemNo;
            ret.ItemName = itemName;
            ret.ItemNameAffix = itemNameAffix;
            ret.ItemQty = itemQty;
            ret.ItemPrice = itemPrice;
            ret.ItemAmt = itemAmt;
            ret.ItemUnit = itemUnit;

            return ret;
        }

        

        /// <summary>
        /// 向商品列表界面数据容器对象中添加一个商品记录数据
        /// </summary>
        /// <param name="dataList">商品列表界面数据容器对象</param>
        /// <param name="data">一个商品记录数据</param>
        public SellListDataAdapter AddSellListDataToList(SellListDataAdapter dataList, SellListData data)
        {
            // Null arguments or a null list are skipped without error, and the same adapter
            // instance is always returned so calls can be chained.
            if (dataList != null && dataList.SellList != null
                && data != null)
            {
                dataList.SellList.Add(data);
            }

            return dataList;
        }

        /// <summary>
        /// 发送初始化商品列表界面数据
        /// </summary>
        /// <param name="viceEntity">副屏数据实体</param>
        /// <param name="rowsData">容器对象</param>
        /// <param name="totalQty">合计数量</param>
        /// <param name="totalAmt">合计金额</param>
        /// <param name="currentItemPicPath">当前商品的图片路径</param>
        /// <param name="currentRowIndex">数据行数</param>
        public bool SendSellListData(ViceEntityForPB viceEntity, SellListDataAdapter rowsData,
            string totalQty, string totalAmt, string currentItemPicPath, int currentRowIndex)
        {
            bool ret = false;
            try
            {
                //数据切割符
                char recordSplitChar1 = '\u0001';
                char recordsSplitChar = '\u0002'; //多条记录切割符
                char dataSplitChar2 = '\u0003';

                StringBuilder cmdSellListBuider = new StringBuilder();

                #region 组合命令一的值
                //记录项切割符按：{itemNo}{recordSplitChar1}{itemName}{recordSplitChar1}{itemNameAffix}{recordSplitChar1}{itemQty}{recordSplitChar1}{itemPrice}/{itemUnit}{recordSplitChar1}{itemAmt}{recordsSplitChar}   
                //记录之间使用：recordsSplitChar切割;rows为零时command设为空；   
                if (rowsData != null && rowsData.SellList != null && rowsData.SellList.Count > 0)
                {
                    // Two rows (1, Cola, "", 2, 3.00, unit "can", 6.00) and (2, Tea, hot, 1, 4.00,
                    // no unit, 4.00) produce 1␁Cola␁␁2␁3.00/can␁6.00␂2␁Tea␁hot␁1␁4.00␁4.00, once
                    // the trailing ␂ is removed below.
                    foreach (SellListData row in rowsData.SellList)
                    {
                        cmdSellListBuider.Append(row.ItemNo);
                        cmdSellListBuider.Append(recordSplitChar1);

                        cmdSellListBuider.Append(row.ItemName);
                        cmdSellListBuider.Append(recordSplitChar1);

                        cmdSellListBuider.Append(row.ItemNameAffix);
                        cmdSellListBuider.Append(recordSplitChar1);

                        cmdSellListBuider.Append(row.ItemQty);
                        cmdSellListBuider.Append(recordSplitChar1);

                        cmdSellListBuider.Append(row.ItemPrice);
                        // The unit is joined to the price with a slash only when it is non-blank
                        // after trimming, so the field count per row stays at six either way.
                        if (row.ItemUnit != null && !string.IsNullOrEmpty(row.ItemUnit.Trim()))
                        {
                            cmdSellListBuider.Append("/");
                            cmdSellListBuider.Append(row.ItemUnit.Trim());
                        }
                        cmdSellListBuider.Append(recordSplitChar1);

                        cmdSellListBuider.Append(row.ItemAmt);
                        cmdSellListBuider.Append(recordsSplitChar);
                    }

                    // Each row ends with a row separator, so the last character is always one;
                    // removing it keeps a separator only between rows.
                    if (cmdSellListBuider.Length > 0)
                    {
                        cmdSellListBuider.Remove(cmdSellListBuider.Length - 1, 1);
                    }
                }
                else
                {
                    cmdSellListBuider.Append("");
                }
                #endregion

                #region  组合命令二的值
                //记录项切割符按：{currentRowIndex}{dataSplit2}{totalQty}{dataSplit2}{totalAmt}{dataSplit2}{currentItemPicPath} 

                //currentRowIndex默认为-1（没有选中行） - 查询列表时默认应该这个选中行  
                int tempRowIndex = (currentRowIndex == int.MinValue || currentRowIndex == int.MaxValue) ? -1 : currentRowIndex;

                // The trailer always has four values. Index 1, totalQty "3 ", totalAmt "9.00" and
                // a null picture path give ␃1␃3␃9.00␃, because null becomes an empty string and
                // the others are trimmed.
                cmdSellListBuider.Append(dataSplitChar2);
                cmdSellListBuider.Append(tempRowIndex);

                string temp = (totalQty == null) ? "" : totalQty.Trim();
                cmdSellListBuider.Append(dataSplitChar2);
                cmdSellListBuider.Append(temp);

                temp = (totalAmt == null) ? "" : totalAmt.Trim();
                cmdSellListBuider.Append(dataSplitChar2);
                cmdSellListBuider.Append(temp);

                temp = (currentItemPicPath == null) ? "" : currentItemPicPath.Trim();
                cmdSellListBuider.Append(dataSplitChar2);
                cmdSellListBuider.Append(temp);
                #endregion

                // One command carries two keys: sell_list with the packed string, and enter_sell
                // with an empty value, so the list data and the screen switch arrive together.
                ViceCmd cmd = new ViceCmd();
                cmd.CmdType = 1;
                cmd.Cmds.Add("sell_list", cmdSellListBuider.ToString());
                cmd.Cmds.Add("enter_sell", "");
                cmd.ScreenId = 0;
                ret = this.Send(viceEntity, cmd);
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 结束销售（退出销售界面）
        /// </summary>
        /// <param name="viceEntity">副屏数据实体</param>
        public bool EndSell(ViceEntityForPB viceEntity)
        {
            bool ret = false;
            try
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                // The single leave_sell key with CmdType 1 is all that is sent; no list or totals
                // go with it.
                dict.Add("leave_sell", "");
                ViceCmd cmd = new ViceCmd();
                cmd.CmdType = 1;
                cmd.Cmds = dict;
                cmd.ScreenId = 0;
                ret = this.Send(viceEntity, cmd);
            }
            catch
            {
                ret = false;
            }
            return ret;
        }

        #endregion

        #region 会员密码输入界面
        /// <summary>
        /// 创建会员密码界面数据对象
        /// </summary>
        public VipData CreateVipData(string vipId, string vipName, string vipAcc)
        {
            // Plain copy of the three strings; the keys sent are decided by VipData.GetData.
            VipData ret = new VipData();
            ret.VipId = vipId;
            ret.VipName = vipName;
            ret.VipAcc = vipAcc;

            return ret;
        }

        /// <summary>
        /// 发送会员密码界面数据（输入界面）
        /// </summary>
        /// <param name="viceEntity">副屏数据实体</param>
        /// <param name="data">会员密码界面数据对象</param>
        public bool SendVipData(ViceEntityForPB viceEntity, VipData data)
        {
            bool ret = false;
            try
            {
                // Same pattern as SendSellData: null data gives false with no remote call, and
                // empty GetData output is rejected by Send.
                if (data != null)
                {
                    ViceCmd cmd = new ViceCmd();
                    cmd.CmdType = 1;
                    cmd.Cmds = data.GetData();
                    cmd.ScreenId = 0;
                    ret = this.Send(viceEntity, cmd);
                }
            }
            catch
            {
                ret = false;
            }

            return ret;
        }
        #endregion

        #region 支付界面
        /// <summary>
        /// 创建支付界面数据对象
        /// </summary>
        public PayData CreatePayData(string totalAmt, string recAmt, string preAmt, string realAmt, string oddAmt)
        {
            // Copies the five amount strings as given, with no parsing or arithmetic between them.
            PayData ret = new PayData();
            ret.TotalAmt = totalAmt;
            ret.RecAmt = recAmt;
            ret.PreAmt = preAmt;
            ret.RealAmt = realAmt;
            ret.OddAmt = oddAmt;

            return ret;
        }

        /// <summary>
        /// 发送支付界面数据（支付界面）
        /// </summary>
        /// <param name="viceEntity">副屏数据实体</param>
        /// <param name="data">支付界面数据对象</param>
        public bool SendPayData(ViceEntityForPB viceEntity, PayData data)
        {
            bool ret = false;
            try
            {
                if (data != null)
                {
                    // Null data returns false; otherwise the dictionary from PayData.GetData is
                    // sent with CmdType 1 and ScreenId 0.
                    ViceCmd cmd = new ViceCmd();
                    cmd.CmdType = 1;
                    cmd.Cmds = data.GetData();
                    cmd.ScreenId = 0;
                    ret = this.Send(viceEntity, cmd);
                }
            }
            catch
            {
                ret = false;
            }

            return ret;
        }
        /// <summary>
        /// 创建支付界面支付码显示数据对象
        /// </summary>
        public PayCodeData CreatePayCodeData(string picPath)
        {
            // Only the picture path is stored; whether it yields any command entry depends on
            // PayCodeData.GetData.
            PayCodeData ret = new PayCodeData();
            ret.PicPath = picPath;
            return ret;
        }

        /// <summary>
        /// 发送支付界面支付码显示数据（支付界面）
        /// </summary>
        /// <param name="viceEntity">副屏数据实体</param>
        /// <param name="data">支付界面支付码显示数据对象</param>
        public bool SendPayCodeData(ViceEntityForPB viceEntity, PayCodeData data)
        {
            bool ret = false;
            try
            {
                if (data != null)
                {
                    ViceCmd cmd = new ViceCmd();
                    cmd.CmdType = 1;
                    cmd.Cmds = data.GetData();
                    cmd.ScreenId = 0;
                    // An empty dictionary returns false here without calling Send at all.
                    if (cmd.Cmds.Count > 0)
                    {
                        ret = this.Send(viceEntity, cmd);
                    }
                }
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 结束支付（退出销售界面）
        /// </summary>
        /// <param name="viceEntity">副屏数据实体</param>
        public bool EndPay(ViceEntityForPB viceEntity)
        {
            bool ret = false;
            try
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                // Sends the leave_pay key, not leave_sell, with CmdType 1 and ScreenId 0.
                dict.Add("leave_pay", "");
                ViceCmd cmd = new ViceCmd();
                cmd.CmdType = 1;
                cmd.Cmds = dict;
                cmd.ScreenId = 0;
                ret = this.Send(viceEntity, cmd);
            }
            catch
            {
                ret = false;
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// 副屏显示收款机锁定号码
        /// </summary>
        /// <param name="viceEntity">副屏数据实体</param>
        /// <param name="lockNo">锁定号码大小1-999；</param>
        public bool SendLockNo(ViceEntityForPB viceEntity, string lockNo)
        {
            bool ret = false;

            try
            {
                //提示用户小键盘锁定或者锁屏
                if (lockNo != null && !string.IsNullOrEmpty(lockNo.Trim()))
                {
                    // Defaults to 1, treated as not shown, when the entity has no URI or the
                    // status query throws, so the command then goes out with CmdType 0.
                    int status = 1;
                    try
                    {
                        if (viceEntity != null && !string.IsNullOrEmpty(viceEntity.ServerUri))
                        {
                            //用于创建通道的客户端
                            CmdShipper _cmdShipper = (CmdShipper)Activator.GetObject(typeof(CmdShipper), viceEntity.ServerUri);
                            status = _cmdShipper.GetViceFromStatus();
                        }
                    }
                    catch (Exception)
                    {
                        status = 1;
                    }

                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    // The trimmed value is sent, so " 12 " arrives as "12".
                    dict.Add("lock_no", lockNo.Trim());
                    ViceCmd cmd = new ViceCmd();
                    // Uses the same convention as GetViceFromStatus, where 0 means the display
                    // window is shown: shown gives CmdType 1, anything else gives CmdType 0.
                    if (status == 0)
                    {
                        cmd.CmdType = 1;
                    }
                    else
                    {
                        cmd.CmdType = 0;
                    }
                    cmd.Cmds = dict;
                    cmd.ScreenId = 0;
                    ret = this.Send(viceEntity, cmd);
                }
            }
            catch
            {
                ret = false;
            }

            return ret;
        }
    }
}
