using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WP7Booster.Data;
using WP7Booster.ViewModel;
using Xunit;

namespace WP7Booster.Tests
{
    public class FormattingTests
    {
        /// <summary>
        /// The unit steps at 1024, not 1000, so 1000 stays in bytes while 2048 becomes 2 KB.
        /// </summary>
        [Theory]
        [InlineData(500L, "500 B")]
        [InlineData(1000L, "1000 B")]
        [InlineData(2048L, "2 KB")]
        [InlineData(5L * 1024 * 1024, "5 MB")]
        [InlineData(3L * 1024 * 1024 * 1024, "3 GB")]
        public void FormatLengthNamesTheUnitOfItsDivisions(long size, string text)
        {
            Assert.Equal(text, Utility.FormatLength(size));
        }

        [Fact]
        public void TotalMemoryIsTheDevices()
        {
            // The expected text goes through FormatLength too, so the test holds on any machine.
            Assert.Equal(Utility.FormatLength(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes), SysInfo.GetTotalMemory());
        }

        [Fact]
        public void FormatDatetimeReadsHoursToMilliseconds()
        {
            // Hours, minutes and seconds take two digits and milliseconds three, joined by colons:
            // 1 h 2 min 3 s 456 ms gives 01:02:03:456.
            Assert.Equal("01:02:03:456", Utility.FormatDatetime(new TimeSpan(0, 1, 2, 3, 456)));
        }

        [Fact]
        public void FormatUtcGivesSignAndMinutes()
        {
            // A negative offset keeps its minutes, so -3:30 gives UTC-03:30. A zero offset has no
            // sign and no digits.
            Assert.Equal("UTC-03:30", Utility.FormatUTC(new TimeSpan(-3, -30, 0)));
            Assert.Equal("UTC+05:45", Utility.FormatUTC(new TimeSpan(5, 45, 0)));
            Assert.Equal("UTC", Utility.FormatUTC(TimeSpan.Zero));
        }

        [Fact]
        public void WaveHeaderHoldsTheFormatAndLength()
        {
            MemoryStream stream = new MemoryStream();
            // The header is for 1000 data bytes, 2 channels, 8000 Hz and 16-bit samples.
            PcmToWave.GenerateHeader(stream, 1000, 2, 8000);
            byte[] header = stream.ToArray();

            Assert.Equal(44, header.Length);
            Assert.Equal("RIFF", Encoding.ASCII.GetString(header, 0, 4));
            // The RIFF size counts everything after that field: 1000 data bytes plus 36 header
            // bytes gives 1036.
            Assert.Equal(1036, BitConverter.ToInt32(header, 4));
            Assert.Equal("WAVEfmt ", Encoding.ASCII.GetString(header, 8, 8));
            Assert.Equal(16, BitConverter.ToInt32(header, 16));
            Assert.Equal(1, BitConverter.ToInt16(header, 20));
            Assert.Equal(2, BitConverter.ToInt16(header, 22));
            Assert.Equal(8000, BitConverter.ToInt32(header, 24));
            // Byte rate is 8000 Hz × 2 channels × 2 bytes = 32000. Block align is 2 × 2 = 4.
            Assert.Equal(32000, BitConverter.ToInt32(header, 28));
            Assert.Equal(4, BitConverter.ToInt16(header, 32));
            Assert.Equal(16, BitConverter.ToInt16(header, 34));
            Assert.Equal("data", Encoding.ASCII.GetString(header, 36, 4));
            Assert.Equal(1000, BitConverter.ToInt32(header, 40));
        }

        [Fact]
        public void ContactsAreJoinedInTheBackupLayout()
        {
            ContactsData full = new ContactsData
            {
                Name = "Ann", HasAdress = 1, Address = "Main St", HasEmail = 1, Email = "a@b.c", HasWebsite = 1, Website = "w",
                HasBirthday = 1, Birthday = "b", HasCompany = 1, Company = "Co", HasPicture = 1, bytePicture = new byte[] { 9, 8 },
                nMobileCount = 2, arrMobile = new List<string> { "1", "22" }, nTelePhoneCount = 1, arrTelePhone = new List<string> { "333" },
                HasNote = 1, Note = "n"
            };
            ContactsData nameOnly = new ContactsData { Name = "Bo" };
            List<byte[]> blocks = full.wrap().Concat(nameOnly.wrap()).ToList();
            ResponseObject response = new ResponseObject();
            // The summed self lengths go with the blocks, so data must be both contacts' blocks
            // back to back.
            response.setArrayList(blocks, full.nSelfLength + nameOnly.nSelfLength);

            // Each string is a 4-byte length, then its UTF-8 bytes. Each flag or count is a 4-byte
            // int. The picture is its length, then raw bytes, and each phone list is its count,
            // then the numbers. A name-only contact is its name, then nine zeros with no text.
            byte[] expected = Layout(Text("Ann"), Int(1), Text("Main St"), Int(1), Text("a@b.c"), Int(1), Text("w"), Int(1), Text("b"),
                Int(1), Text("Co"), Int(1), Int(2), new byte[] { 9, 8 }, Int(2), Text("1"), Text("22"), Int(1), Text("333"), Int(1), Text("n"),
                Text("Bo"), Int(0), Int(0), Int(0), Int(0), Int(0), Int(0), Int(0), Int(0), Int(0));
            Assert.Equal(expected, response.data);
        }

        private static byte[] Int(int value)
        {
            return BitConverter.GetBytes(value);
        }

        private static byte[] Text(string text)
        {
            // The length prefix counts UTF-8 bytes, not characters.
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            return Layout(Int(bytes.Length), bytes);
        }

        private static byte[] Layout(params byte[][] parts)
        {
            return parts.SelectMany(part => part).ToArray();
        }
    }
}
