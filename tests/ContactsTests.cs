using System;
using System.Collections.Generic;
using System.Device.Location;
using System.Linq;
using System.Windows.Media.Imaging;
using Microsoft.Phone.UserData;
using WP7Booster.Data;
using WP7Booster.Engine;
using WP7Booster.Model;
using WP7Booster.ViewModel;
using Xunit;

namespace WP7Booster.Tests
{
    public class ContactsTests
    {
        [Fact]
        public void EngineHandsOnEveryContactsBlocksInOrder()
        {
            DateTime birthday = new DateTime(1990, 5, 17);
            Contact ann = new Contact { DisplayName = "Ann", Picture = new byte[] { 1, 2, 3 } };
            ann.Addresses.Add(new ContactAddress { PhysicalAddress = new CivicAddress { AddressLine1 = "Main St 1" } });
            ann.EmailAddresses.Add(new ContactEmailAddress { EmailAddress = "ann@example.org" });
            ann.Websites.Add("ann.example.org");
            ann.Birthdays.Add(birthday);
            ann.Companies.Add(new ContactCompanyInformation { CompanyName = "Acme" });
            ann.PhoneNumbers.Add(new ContactPhoneNumber { PhoneNumber = "0701", Kind = PhoneNumberKind.Mobile });
            ann.PhoneNumbers.Add(new ContactPhoneNumber { PhoneNumber = "0202", Kind = PhoneNumberKind.Home });
            ann.Notes.Add("met at work");
            // Stored is static and shared by every test, so it is cleared first to keep contacts
            // from other runs out of the expected bytes.
            Contacts.Stored.Clear();
            Contacts.Stored.Add(ann);
            Contacts.Stored.Add(new Contact { DisplayName = "Bo" });

            ResponseObject response = new ResponseObject();
            // The engine fills the response through the ref argument while it is being
            // constructed, so the instance itself is not kept.
            new ContactsEngine(ref response);

            ContactsData annData = new ContactsData
            {
                Name = "Ann", HasAdress = 1, Address = "Main St 1", HasEmail = 1, Email = "ann@example.org", HasWebsite = 1, Website = "ann.example.org",
                HasBirthday = 1, Birthday = birthday.ToLongDateString(), HasCompany = 1, Company = "Acme", HasPicture = 1, bytePicture = new byte[] { 1, 2, 3 },
                nMobileCount = 1, arrMobile = new List<string> { "0701" }, nTelePhoneCount = 1, arrTelePhone = new List<string> { "0202" },
                HasNote = 1, Note = "met at work"
            };
            // Every block of each contact is joined in storage order, Ann before Bo. Bo, with only
            // a name, gives the all-empty layout.
            byte[] expected = annData.wrap().Concat(new ContactsData { Name = "Bo" }.wrap()).SelectMany(block => block).ToArray();
            Assert.Equal(expected, response.data);

            Contacts.Stored.Clear();
            // The same response is refilled with nothing stored. It must end up empty rather than
            // keep Ann's and Bo's bytes.
            new ContactsEngine(ref response);
            Assert.Equal(0, response.GetDataLength());
        }

        [Fact]
        public void ConverterDecodesThePictureOrFallsBackToThePlaceholder()
        {
            ContactsImageConverter converter = new ContactsImageConverter();
            byte[] jpeg = { 0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x04, 0x00, 0x00, 0xFF, 0xC0, 0x00, 0x11, 0x08, 0x00, 0x10, 0x00, 0x20, 0x03 };

            // Only the decoded size is checked here, not the pixels.
            WriteableBitmap picture = Assert.IsType<WriteableBitmap>(converter.Convert(new ContactsItemData { Picture = jpeg }, null, null, null));
            Assert.Equal(32, picture.PixelWidth);
            Assert.Equal(16, picture.PixelHeight);

            Assert.NotNull(Phone.App); // the package content lies beside the app
            // A contact without a picture gets the packaged placeholder, which is 64 pixels wide.
            WriteableBitmap placeholder = Assert.IsType<WriteableBitmap>(converter.Convert(new ContactsItemData(), null, null, null));
            Assert.Equal(64, placeholder.PixelWidth);

            // A value that is not a ContactsItemData converts to null rather than throwing.
            Assert.Null(converter.Convert("Ann", null, null, null));
        }
    }
}
