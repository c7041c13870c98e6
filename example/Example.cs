// 收银主程序一方的示例：启动副屏显示程序（stubs/ViceDisplay替身），依次发送各界面数据，然后关闭副屏。
using System;
using System.Diagnostics;
using ViceController;

namespace Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // The same manager and the returned entity are passed to every later call; the entity
            // is how each call finds the display.
            ViceManagerForPB manager = new ViceManagerForPB();
            // The till is this process. The display watches this id and exits about a second after
            // the process ends.
            Process till = Process.GetCurrentProcess();
            ViceEntityForPB vice = manager.InitVice(AppDomain.CurrentDomain.BaseDirectory, "1.0.0", "0001", "01", till.Id, till.ProcessName);
            // InitVice returns null when an argument is empty or negative, when the folder has no
            // ViceDisplay.exe, or when the display never opens its channel.
            if (vice == null)
            {
                Console.WriteLine("InitVice: null");
                return;
            }
            Console.WriteLine("InitVice: " + vice.ServerUri);
            Console.WriteLine("IsOn: " + manager.IsOn(vice));

            Console.WriteLine("GetViceFromStatus: " + manager.GetViceFromStatus(vice));
            Console.WriteLine("ShowViceFrom: " + manager.ShowViceFrom(vice));
            // The status is expected to be false before ShowViceFrom and true after it.
            Console.WriteLine("GetViceFromStatus: " + manager.GetViceFromStatus(vice));

            SellListDataAdapter rows = manager.CreateSellListDataList();
            // The unit is added to the price, giving "3.50/kg". The second row has an empty unit,
            // so its price stays "2.00".
            manager.AddSellListDataToList(rows, manager.CreateSellListData("1001", "苹果", "红富士", "2", "3.50", "7.00", "kg"));
            manager.AddSellListDataToList(rows, manager.CreateSellListData("1002", "矿泉水", "", "1", "2.00", "2.00", ""));
            Console.WriteLine("SendSellListData: " + manager.SendSellListData(vice, rows, "3", "9.00", "", 1));
            Console.WriteLine("GetShowItemListStatus: " + manager.GetShowItemListStatus(vice));
            Console.WriteLine("SendSellData: " + manager.SendSellData(vice,
                manager.CreateSellData("1002", "矿泉水", "1", "2.00", "2.00", "", "9.00")));
            Console.WriteLine("SendVipData: " + manager.SendVipData(vice, manager.CreateVipData("V001", "张三", "100.00")));
            Console.WriteLine("SendPayData: " + manager.SendPayData(vice, manager.CreatePayData("9.00", "9.00", "0.00", "10.00", "1.00")));
            Console.WriteLine("SendPayCodeData: " + manager.SendPayCodeData(vice, manager.CreatePayCodeData("paycode.png")));
            // The window is shown at this point, so the lock number goes out as a type-1 data
            // command rather than a control command.
            Console.WriteLine("SendLockNo: " + manager.SendLockNo(vice, "12"));
            Console.WriteLine("EndPay: " + manager.EndPay(vice));
            // EndSell turns the item list off, so the next status check reads false.
            Console.WriteLine("EndSell: " + manager.EndSell(vice));
            Console.WriteLine("GetShowItemListStatus: " + manager.GetShowItemListStatus(vice));

            manager.Close(vice);
            // Gives the display process time to exit before IsOn is checked.
            System.Threading.Thread.Sleep(500);
            Console.WriteLine("Close, IsOn: " + manager.IsOn(vice));
        }
    }
}
