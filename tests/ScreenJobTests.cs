/*
 * Shares one running display process among all tests of ScreenJobTests through xUnit's
 * IClassFixture. StartedDisplay launches the display through InitVice when the fixture is built
 * and closes it in Dispose after the class's last test. Every test gets the same manager and
 * entity, so display state such as the shown window and the item-list flag carries over from one
 * test to the next.
 */
using System;
using System.Diagnostics;
using ViceController;
using Xunit;

namespace ViceController.Tests
{
    /// <summary>
    /// 由InitVice启动的副屏显示程序（stubs/ViceDisplay替身），测试结束时关闭
    /// </summary>
    public class StartedDisplay : IDisposable
    {
        public readonly ViceManagerForPB Manager = new ViceManagerForPB();
        /// <summary>
        /// Null if InitVice failed, and then every test fails on the shared entity.
        /// </summary>
        public readonly ViceEntityForPB ViceEntity;

        public StartedDisplay()
        {
            this.ViceEntity = this.Manager.InitVice(AppDomain.CurrentDomain.BaseDirectory, "1.0", "B01", "P03",
                Process.GetCurrentProcess().Id, "till");
        }

        public void Dispose()
        {
            // Stops the display even if tests failed, so it does not stay up until the test run's
            // own process exits.
            this.Manager.Close(this.ViceEntity);
        }
    }

    /// <summary>
    /// 收银主程序调用的各界面功能
    /// </summary>
    public class ScreenJobTests : IClassFixture<StartedDisplay>
    {
        private readonly ViceManagerForPB manager;
        private readonly ViceEntityForPB viceEntity;

        public ScreenJobTests(StartedDisplay display)
        {
            this.manager = display.Manager;
            this.viceEntity = display.ViceEntity;
        }

        [Fact]
        public void ShowSettingAndViceFroms()
        {
            // The stub display starts with its window status at 1 (not shown) and only show_vice
            // changes it, so the first read is false.
            Assert.False(this.manager.GetViceFromStatus(this.viceEntity));
            Assert.True(this.manager.ShowSettingFrom(this.viceEntity));
            // show_vice sets the stub's status to 0, which the manager reports as true.
            Assert.True(this.manager.ShowViceFrom(this.viceEntity));
            Assert.True(this.manager.GetViceFromStatus(this.viceEntity));
        }

        [Fact]
        public void SellListShowsUntilEndSell()
        {
            SellListDataAdapter rows = this.manager.AddSellListDataToList(this.manager.CreateSellListDataList(),
                this.manager.CreateSellListData("1", "苹果", "", "2", "3.50", "7.00", "kg"));
            Assert.True(this.manager.SendSellListData(this.viceEntity, rows, "2", "7.00", "", 0));
            // enter_sell, sent with the list, sets the stub's item-list flag to 1.
            Assert.True(this.manager.GetShowItemListStatus(this.viceEntity));
            // The stub clears the flag only on leave_sell, so the next assertion holds only if
            // EndSell's command carries that key.
            Assert.True(this.manager.EndSell(this.viceEntity));
            Assert.False(this.manager.GetShowItemListStatus(this.viceEntity));
        }

        [Fact]
        public void SaleVipAndPayScreensAreAccepted()
        {
            // Each call returns true only when the stub recognizes every command key it receives;
            // an unknown key makes Send answer false.
            Assert.True(this.manager.SendSellData(this.viceEntity, this.manager.CreateSellData("1", "苹果", "2", "3.50", "7.00", "", "7.00")));
            Assert.True(this.manager.SendVipData(this.viceEntity, this.manager.CreateVipData("V1", "张三", "100")));
            Assert.True(this.manager.SendPayData(this.viceEntity, this.manager.CreatePayData("7", "7", "0", "10", "3")));
            Assert.True(this.manager.SendPayCodeData(this.viceEntity, this.manager.CreatePayCodeData("code.png")));
            Assert.True(this.manager.EndPay(this.viceEntity));
            Assert.True(this.manager.SendLockNo(this.viceEntity, "5"));
        }
    }
}
