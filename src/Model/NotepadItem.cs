/*
 * Plain data holder for a notepad entry: a file name, a title and a time kept as text, with no
 * change notification or validation.
 */
using System.Windows;
using System.Net.NetworkInformation;
using System;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Resources;
using Microsoft.Phone;
using System.IO.IsolatedStorage;

using Microsoft.Phone.UserData;
using Microsoft.Phone.Shell;
using WP7Booster.Data;

namespace WP7Booster.Model
{
    public class NotepadItem
    {
        private string _FileName;
        private string _title;
        private string _time;

        public string FileName
        {
            get { return this._FileName; }
            set {this._FileName = value; }
        }

        public string Title
        {
            get { return this._title; }
            set { this._title = value; }
        }

        /// <summary>
        /// The type is string, not System.DateTime, so the text set here comes back unchanged and
        /// is never parsed.
        /// </summary>
        public string DateTime
        {
            get { return this._time; }
            set { this._time = value; }
        }
    }
}
