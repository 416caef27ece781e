/*
 * Keeps the player's seven hotkeys as strings, reading and writing them through Serializer under
 * the name SystemConfig. Before storing, it checks that no key is empty and no two are equal. It
 * then turns each string into combined System.Windows.Forms.Keys flags for
 * ConfigPlayHotkey.SetHotKey. LoadConfig runs from the constructor, so a new instance pushes
 * either the stored keys or freshly saved defaults. PlayHotKey is the bindable holder whose
 * property setters raise change notifications for the view.
 */
using BraviVel.Model.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Soft.Controls.Wpf;
using Soft.Core;
using CommonDialog = Microsoft.Win32.CommonDialog;
using MessageBox = System.Windows.MessageBox;

namespace BraviVel.ViewModel
{
    public class PlayHotKeyConfig : OperatorControl
    {
        private PlayHotKey config;

        public PlayHotKey Config
        {
            get
            {
                return config;
            }
            set
            {
                config = value;
            }
        }
        private readonly string ConfigFileName;
        public PlayHotKeyConfig()
        {
            // The name passed to Serializer for both Pack and Unpack.
            ConfigFileName = "SystemConfig";
            LoadConfig();
        }
        /// <summary>
        /// Passing isReturn true discards the stored keys and saves the defaults. The defaults are
        /// seven distinct, non-empty names, so validation passes and Save also pushes them. A
        /// successfully loaded config goes straight to NoticeHotKey without validation.
        /// </summary>
        public void LoadConfig(bool isReturn = false)
        {
            config = Serializer.Unpack(ConfigFileName, typeof(PlayHotKey)) as PlayHotKey;
            if (config == null || isReturn)
            {
                config = new PlayHotKey();
                Save();
            }
            else
            {
                NoticeHotKey();
            }
        }

        public void Cancel()
        {
            // Replaces the edited config with the stored copy but does not call NoticeHotKey, so
            // the active hotkeys stay as last pushed. If Unpack yields null, the next Save fails
            // the empty check and shows the message.
            config = Serializer.Unpack(ConfigFileName, typeof(PlayHotKey)) as PlayHotKey;
        }
        /// <summary>
        /// A null config, or any of the seven strings equal to string.Empty, counts as empty.
        /// </summary>
        private bool IsEmpty()
        {
            if (config == null)
                return true;
            if (config.Playkey == string.Empty)
                return true;
            if (config.QuickKey == string.Empty)
                return true;
            if (config.SlowKey == string.Empty)
                return true;
            if (config.FrameFowardKey == string.Empty)
                return true;
            if (config.FrameBackKey == string.Empty)
                return true;
            if (config.ReversePlayKey == string.Empty)
                return true;
            if (config.CaptureImageKey == string.Empty)
                return true;
            return false;
        }
        private List<string> GetHotKeyList()
        {
            List<string> hotkeypList = new List<string>();
            hotkeypList.Add(config.Playkey);
            hotkeypList.Add(config.QuickKey);
            hotkeypList.Add(config.SlowKey);
            hotkeypList.Add(config.FrameFowardKey);
            hotkeypList.Add(config.FrameBackKey);
            hotkeypList.Add(config.ReversePlayKey);
            hotkeypList.Add(config.CaptureImageKey);
            return hotkeypList;
        }
        /// <summary>
        /// Each pair is compared once: seven keys give 6+5+4+3+2+1 = 21 comparisons. Matching is
        /// exact and case-sensitive, so "Control+C" and "C+Control" do not count as a repeat.
        /// </summary>
        private bool IsRepeat()
        {
            List<string> hotkeypList = GetHotKeyList();
            string BackValue = "";
            for (int i = 0; i < hotkeypList.Count - 1; i++)
            {
                BackValue = hotkeypList[i];
                for (int j = i + 1; j < hotkeypList.Count; j++)
                {
                    if (BackValue.Equals(hotkeypList[j]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        private void MessageBoxInfomation(string info)
        {
            CMessageBox.Show(info, MsgTextCom.MsgCaptionStr1, CMessageBoxButton.OK, CMessageBoxImage.Information);
        }

        /// <summary>
        /// The empty check runs first. A config with two empty keys, which would also be a
        /// duplicate, therefore shows only the empty message.
        /// </summary>
        private bool IsSetOk()
        {
            string value = "";
            if (IsEmpty())
            {
                value = MsgTextCom.MsgContentStr40;
                MessageBoxInfomation(value);
                return false;
            }

            if (IsRepeat())
            {
                value = MsgTextCom.MsgContentStr41;
                MessageBoxInfomation(value);
                return false;
            }
            return true;
        }

        public bool Save()
        {
            // Nothing is written when validation fails, and the keys are pushed only after a
            // successful Pack.
            if (!IsSetOk() || config == null)
            {
                return false;
            }
            Serializer.Pack(ConfigFileName, config);
            NoticeHotKey();
            return true;
        }
        public void NoticeHotKey()
        {
            if (config == null)
                return;
            HotKeys tempHot = new HotKeys();
            // Each string is a '+'-joined list of Keys member names. Each part is parsed with
            // Enum.Parse (case-sensitive by default) and the results are ORed together. For
            // example, "Control+Shift+C" becomes Keys.Control | Keys.Shift | Keys.C. An unknown
            // name, or an empty string (which splits into one empty part), makes Enum.Parse throw
            // ArgumentException out of NoticeHotKey and its callers.
            var values = config.Playkey.Split('+');
            foreach (var value in values)
            {
                tempHot.PlayKey = tempHot.PlayKey | (Keys)Enum.Parse(typeof(Keys), value);
            }
            values = config.QuickKey.Split('+');
            foreach (var value in values)
            {
                tempHot.QuickKey = tempHot.QuickKey | (Keys)Enum.Parse(typeof(Keys), value);
            }
            values = config.SlowKey.Split('+');
            foreach (var value in values)
            {
                tempHot.SlowKey = tempHot.SlowKey | (Keys)Enum.Parse(typeof(Keys), value);
            }
            values = config.FrameFowardKey.Split('+');
            foreach (var value in values)
            {
                tempHot.FrameForwardKey = tempHot.FrameForwardKey | (Keys)Enum.Parse(typeof(Keys), value.Trim());
            }
            values = config.FrameBackKey.Split('+');
            foreach (var value in values)
            {
                tempHot.FrameBackKey = tempHot.FrameBackKey | (Keys)Enum.Parse(typeof(Keys), value.Trim());
            }
            values = config.ReversePlayKey.Split('+');
            foreach (var value in values)
            {
                tempHot.ReversePlayKey = tempHot.ReversePlayKey | (Keys)Enum.Parse(typeof(Keys), value.Trim());
            }
            values = config.CaptureImageKey.Split('+');
            foreach (var value in values)
            {
                tempHot.CaptureImageKey = tempHot.CaptureImageKey | (Keys)Enum.Parse(typeof(Keys), value.Trim());
            }
            // SetHotKey is called once, only after all seven strings have parsed.
            ConfigPlayHotkey.SetHotKey(tempHot);
        }
    }

    /// <summary>
    /// Holds the seven hotkeys as strings in the '+'-joined format NoticeHotKey parses. Each key
    /// setter raises NotifyChange with its own property name.
    /// </summary>
    public class PlayHotKey : ViewModelBase
    {
        private string _playKey;

        private string _quickKey;

        private string _slowKey;

        private string _frameForwardKey;

        private string _frameBackKey;

        private string _reversePlayKey;

        private string _captureImageKey;

        private bool _resetHotKey;

        /// <summary>
        /// Keys.ToString gives single names here: "Space", "Up", "Down", "Right", "Left", "R" and
        /// "C". Each parses back to the same Keys value, and no two repeat.
        /// </summary>
        public PlayHotKey()
        {
            _playKey = Keys.Space.ToString();
            _quickKey = Keys.Up.ToString();
            _slowKey = Keys.Down.ToString();
            _frameForwardKey = Keys.Right.ToString();
            _frameBackKey = Keys.Left.ToString();
            _reversePlayKey = Keys.R.ToString();
            _captureImageKey = Keys.C.ToString();
        }
        public string Playkey
        {
            get
            {
                return _playKey;
            }
            set
            {
                _playKey = value;
                NotifyChange("Playkey");
            }

        }

        public string QuickKey
        {
            get
            {
                return _quickKey;
            }
            set
            {
                _quickKey = value;
                NotifyChange("QuickKey");
            }
        }


        public string SlowKey
        {
            get
            {
                return _slowKey;

            }
            set
            {
                _slowKey = value;
                NotifyChange("SlowKey");
            }
        }
        public string FrameFowardKey
        {
            get
            {
                return _frameForwardKey;
            }
            set
            {
                _frameForwardKey = value;
                NotifyChange("FrameFowardKey");
            }
        }

        public string FrameBackKey
        {
            get
            {
                return _frameBackKey;
            }
            set
            {
                _frameBackKey = value;
                NotifyChange("FrameBackKey");

            }
        }
        public string ReversePlayKey
        {
            get
            {
                return _reversePlayKey;
            }
            set
            {
                _reversePlayKey = value;
                NotifyChange("ReversePlayKey");
            }
        }

        public string CaptureImageKey
        {
            get
            {
                return _captureImageKey;
            }
            set
            {
                _captureImageKey = value;
                NotifyChange("CaptureImageKey");
            }
        }
        /// <summary>
        /// Unlike the key properties, this setter raises no change notification.
        /// </summary>
        public bool ResetHotKey
        {
            get
            {
                return _resetHotKey;
            }
            set
            {
                _resetHotKey = value;
            }
        }

    }
}
