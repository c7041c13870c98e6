/*
 * Checks the exact commands ViceManagerForPB sends without starting the display program. A
 * RecordingCmdShipper is published in this process over an IPC channel, and the entity's ServerUri
 * points at it, so every ViceCmd that arrives is kept for inspection. The static constructor
 * registers the channel once for the class. Each constructor call marshals a new shipper under a
 * new random object URI, and xUnit makes one instance per test, so Received starts empty in every
 * test.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using ViceController;
using Xunit;

namespace ViceController.Tests
{
    /// <summary>
    /// 记录收到的命令的CmdShipper，在测试自己的IPC通道上提供
    /// </summary>
    public class RecordingCmdShipper : CmdShipper
    {
        /// <summary>
        /// Commands in the order they arrived. Tests index into this list by call order.
        /// </summary>
        public List<ViceCmd> Received = new List<ViceCmd>();
        /// <summary>
        /// Set by a test to choose what the manager reads. 0 means the window is shown and 1 means
        /// hidden, as in the CmdShipper contract.
        /// </summary>
        public int ViceFromStatus = 1;

        /// <summary>
        /// A null lease means the remoting object never expires while a test is running.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public override int GetChannelStatus()
        {
            return 0;
        }

        public override bool Send(ViceCmd cmd)
        {
            this.Received.Add(cmd);
            return true;
        }

        public override int GetViceFromStatus()
        {
            return this.ViceFromStatus;
        }

        public override int GetShowItemListFlag()
        {
            return 0;
        }
    }

    /// <summary>
    /// 检查ViceManagerForPB送到副屏显示程序的命令
    /// </summary>
    public class CmdTests
    {
        /// <summary>
        /// Static, so every test in the class shares the one channel registered in the static
        /// constructor.
        /// </summary>
        private static readonly string portName = Guid.NewGuid().ToString();

        private readonly ViceManagerForPB manager = new ViceManagerForPB();
        private readonly RecordingCmdShipper shipper = new RecordingCmdShipper();
        private readonly ViceEntityForPB viceEntity = new ViceEntityForPB();

        static CmdTests()
        {
            ChannelServices.RegisterChannel(new IpcChannel(portName), false);
        }

        public CmdTests()
        {
            string objectUri = Guid.NewGuid().ToString();
            RemotingServices.Marshal(this.shipper, objectUri, typeof(CmdShipper));
            // Only ServerUri is filled in. ViceProcessId stays 0.
            this.viceEntity.ServerUri = "ipc://" + portName + "/" + objectUri;
        }

        [Fact]
        public void SendSellListDataJoinsRowsAndTotals()
        {
            SellListDataAdapter rows = this.manager.CreateSellListDataList();
            this.manager.AddSellListDataToList(rows, this.manager.CreateSellListData("1", "苹果", "红", "2", "3.50", "7.00", " kg "));
            this.manager.AddSellListDataToList(rows, this.manager.CreateSellListData("2", "水", "", "1", "2.00", "2.00", " "));

            Assert.True(this.manager.SendSellListData(this.viceEntity, rows, " 3 ", " 9.00 ", " a.png ", int.MinValue));
            Assert.True(this.manager.SendSellListData(this.viceEntity, this.manager.CreateSellListDataList(), "0", "0.00", null, 2));

            ViceCmd cmd = this.shipper.Received[0];
            Assert.Equal(1, cmd.CmdType);
            Assert.Equal("1\u0001苹果\u0001红\u00012\u00013.50/kg\u00017.00\u0002"
                + "2\u0001水\u0001\u00011\u00012.00\u00012.00"
                + "\u0003-1\u00033\u00039.00\u0003a.png", cmd.Cmds["sell_list"]);
            // enter_sell travels in the same command as sell_list.
            Assert.True(cmd.Cmds.ContainsKey("enter_sell"));
            Assert.Equal("\u00032\u00030\u00030.00\u0003", this.shipper.Received[1].Cmds["sell_list"]);
        }

        [Fact]
        public void ScreenDataCarriesFieldsInOrder()
        {
            Assert.True(this.manager.SendSellData(this.viceEntity, this.manager.CreateSellData("1", "苹果", "2", "3.50", "7.00", null, "9.00")));
            Assert.True(this.manager.SendVipData(this.viceEntity, this.manager.CreateVipData("V1", "张三", "100")));
            Assert.True(this.manager.SendPayData(this.viceEntity, this.manager.CreatePayData("9", "8", "1", "10", "2")));

            Assert.All(this.shipper.Received, cmd => Assert.Equal(1, cmd.CmdType));
            Assert.Equal("1\u0001苹果\u00012\u00013.50\u00017.00\u0001\u00019.00", this.shipper.Received[0].Cmds["sell_data"]);
            Assert.Equal("V1\u0001张三\u0001100", this.shipper.Received[1].Cmds["vip_data"]);
            Assert.Equal("9\u00018\u00011\u000110\u00012", this.shipper.Received[2].Cmds["pay_data"]);
        }

        [Fact]
        public void SendLockNoFollowsViceFromStatus()
        {
            // Status 0 (shown) should give a type-1 data command with the trimmed number "12".
            // Status 1 should give a type-0 control command.
            this.shipper.ViceFromStatus = 0;
            Assert.True(this.manager.SendLockNo(this.viceEntity, " 12 "));
            this.shipper.ViceFromStatus = 1;
            Assert.True(this.manager.SendLockNo(this.viceEntity, "13"));

            Assert.Equal(1, this.shipper.Received[0].CmdType);
            Assert.Equal("12", this.shipper.Received[0].Cmds["lock_no"]);
            Assert.Equal(0, this.shipper.Received[1].CmdType);
        }

        [Fact]
        public void HarmlessMistakesAnswerFalse()
        {
            // A blank lock number, a blank picture path, null sell data and a null entity must
            // each return false. None of them may reach the shipper, as Assert.Empty checks.
            Assert.False(this.manager.SendLockNo(this.viceEntity, " "));
            Assert.False(this.manager.SendPayCodeData(this.viceEntity, this.manager.CreatePayCodeData(" ")));
            Assert.False(this.manager.SendSellData(this.viceEntity, null));
            Assert.False(this.manager.ShowViceFrom(null));

            Assert.Empty(this.shipper.Received);
        }
    }
}
