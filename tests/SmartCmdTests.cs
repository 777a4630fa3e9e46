using System;
using WP7Booster.ViewModel;
using Xunit;

namespace WP7Booster.Tests
{
    public class SmartCmdTests
    {
        /// <summary>
        /// Known commands come back as their own code with STATUS_OKEY. Other values return 0 with
        /// STATUS_UNKNOW.
        /// </summary>
        [Theory]
        [InlineData(SmartCmd.CMD_GET_VERSION, SmartCmd.CMD_GET_VERSION, SmartCmd.STATUS_OKEY)]
        [InlineData(150, 0, SmartCmd.STATUS_UNKNOW)]
        [InlineData(SmartCmd.CMD_SAVE_SCREEN, SmartCmd.CMD_SAVE_SCREEN, SmartCmd.STATUS_OKEY)]
        [InlineData(350, 0, SmartCmd.STATUS_UNKNOW)]
        [InlineData(SmartCmd.CMD_SET_RINGTONE, SmartCmd.CMD_SET_RINGTONE, SmartCmd.STATUS_OKEY)]
        [InlineData(700, 0, SmartCmd.STATUS_UNKNOW)]
        public void ParseCmdAnswersEachBand(int command, int code, int status)
        {
            byte[] bytes = BitConverter.GetBytes(command);

            Assert.Equal(code, SmartCmd.ParseCmd(ref bytes));
            // ParseCmd writes the status into the buffer it gets by ref.
            Assert.Equal(status, BitConverter.ToInt32(bytes, 0));
        }
    }
}
