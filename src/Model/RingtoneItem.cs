/*
 * Holds one ringtone's file name, title and creation date as plain strings, with no checks and no
 * change notification, so a bound view won't see later edits.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace WP7Booster.Model
{
    public class RingtoneItem
    {
        private string _fileName;
        private string _title;
        private string _creationDate;

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        /// <summary>
        /// The date is kept as text, so any parsing or sorting is up to the reader.
        /// </summary>
        public string CreationDate
        {
            get
            {
                return _creationDate;
            }
            set
            {
                _creationDate = value;
            }
        }
    }
}
