/*
 * Keeps one process-wide system hotkey that calls NextSampleApp.ChangeShowModel(false) when
 * pressed. The combination is registered with RegisterHotKey against no window, so Windows posts
 * WM_HOTKEY to the thread queue, and the manager catches it once added to the application as an
 * IMessageFilter. IsRegisteHotKey, together with the stored modifier and key, describes what is
 * currently held. Registering a new combination first releases the old one, and HotKeyRegisted
 * then reports the key text, or an empty string when none is held. One shared instance is reached
 * through Instance.
 */
using System;
using System.Windows.Forms;

using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;


namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// fsModifiers如下：
    ///   MOD_ALT = 0x0001
    ///   MOD_CONTROL = 0x0002
    ///   MOD_SHIFT = 0x0004
    ///   MOD_WIN = 0x0008
    ///   这是几个常量数值,也可以是他们的组合，例如CTRL＋ALT就是0x0002＋0x0001＝0x0003；
    /// vk是定义热键的代码。列表如下：                    
    /// A B C D E F G H I J K L M N O P Q R S T U V W X Y Z 0 1 2 3 4 5 6 7 8 9 F1 F2 F3 F4 F5 F6 F7 F8 F9 F10 F11 F12
    /// </summary>
    public class HotKeyManager : IMessageFilter
    {
        /// <summary>
        /// Combination last registered successfully; it is compared only while IsRegisteHotKey is
        /// true.
        /// </summary>
        private KeyModifiers usedCtrlKey;
        private Keys usedVirtKey;

        public event EventHandler<SingleEventArgs<string>> HotKeyRegisted;

        public static HotKeyManager Instance
        {
            get
            {
                return instance;
            }
        }

        public bool IsRegisteHotKey
        {
            get;
            private set;
        }

        protected HotKeyManager()
        {
            IsRegisteHotKey = false;
        }

        public bool PreFilterMessage(ref Message m)
        {
            // A hotkey registered with a zero window handle arrives with HWnd zero. This filter
            // accepts only that case, the WM_HOTKEY message and the ShowNextSample id; everything
            // else passes on.
            if (m.HWnd != IntPtr.Zero ||
                m.Msg != WindowsNativeMethods.WM_HOTKEY ||
                m.WParam.ToInt32() != HotKeyId.ShowNextSample)
            {
                return false;
            }
            NextSampleApp.Intstance.ChangeShowModel(false);
            // Returning true removes the message, so no other handler sees it.
            return true;
        }

        public bool UnregisteHotKey()
        {
            if (!IsRegisteHotKey)
            {
                return true;
            }
            // The flag becomes the inverse of the unregister result, so a failed call leaves the
            // key counted as registered.
            IsRegisteHotKey = !WindowsNativeMethods.UnregisterHotKey(IntPtr.Zero, HotKeyId.ShowNextSample);
            if (!IsRegisteHotKey)
            {
                // An empty string tells listeners that no hotkey is held now.
                DelegateHelper.RaiseEvent(HotKeyRegisted, this, new SingleEventArgs<string>(string.Empty));
            }
            else
            {
                // Readable because the hotkey imports set SetLastError; the HRESULT form is turned
                // into an exception only to obtain its message text.
                var errorcode = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                var errorcodeExt = System.Runtime.InteropServices.Marshal.GetHRForLastWin32Error();
                var exp = System.Runtime.InteropServices.Marshal.GetExceptionForHR(errorcodeExt);
                GenericLogger<TraceLogger>.RecordInfo("UnregisterHotKey is failed, error is {0}!", exp != null ? exp.Message : errorcode.ToString());
            }
            return !IsRegisteHotKey;
        }

        public bool RegisteHotKey()
        {
            var cfg = ConfigProvider.ReadConfig<EnvironmentConfig>();
            if (cfg == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("OnConfigUpdated is failed, cfg is {0}", cfg);
                return false;
            }

            var result = RegisteHotKey(cfg.HotCtrlKey, cfg.HotVirtKey);
            if (!result)
            {
                MsgTipsHelp.Instance.ShowMessage("IDS_HOTKEY_IN_USED", MessageBoxButtons.OK);
            }
            return result;
        }

        public bool IsValidHotKey(KeyModifiers ckey, Keys vkey)
        {
            // The combination already held counts as valid without probing.
            if (IsUsedHotKey(ckey, vkey))
            {
                return true;
            }
            // 尝试注册并立即卸载热键
            if (WindowsNativeMethods.RegisterHotKey(IntPtr.Zero, HotKeyId.SetNextSampple, ckey, vkey) &&
                WindowsNativeMethods.UnregisterHotKey(IntPtr.Zero, HotKeyId.SetNextSampple))
            {
                // Registering under the separate SetNextSampple id and releasing it right away
                // tests the combination without touching the live ShowNextSample registration.
                return true;
            }
            // Reached when the probe registration or its release failed; the Win32 error is logged
            // for diagnosis.
            var errorcode = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
            var errorcodeExt = System.Runtime.InteropServices.Marshal.GetHRForLastWin32Error();
            var exp = System.Runtime.InteropServices.Marshal.GetExceptionForHR(errorcodeExt);
            GenericLogger<TraceLogger>.RecordInfo("IsValidHotKey is failed, error is {0}!", exp != null ? exp.Message : errorcode.ToString());
            return false;
        }

        public bool RegisteHotKey(KeyModifiers ckey, Keys vkey)
        {
            // 假如已经是使用的热键，直接返回成功
            if (IsUsedHotKey(ckey, vkey))
            {
                // Asking for the combination already held skips re-registration, so no event is
                // raised.
                return true;
            }
            //首先取消先前设置的热键，假如取消失败，返回
            if (false == UnregisteHotKey())
            {
                // If the old key cannot be released, the new one is not attempted and the old
                // state stays.
                return false;
            }
            string msg = string.Empty;

            // 重新注册热键
            IsRegisteHotKey = WindowsNativeMethods.RegisterHotKey(IntPtr.Zero, HotKeyId.ShowNextSample, ckey, vkey);
            if (IsRegisteHotKey)
            {
                // The combination is remembered for IsUsedHotKey. The event text joins modifier
                // and key, so KeyModifiers.None with Keys.F5 gives just F5.
                usedCtrlKey = ckey;
                usedVirtKey = vkey;
                msg = (ckey == KeyModifiers.None ? string.Empty : ckey.ToString() + "+");
                msg += vkey;
            }
            else
            {
                var errorcode = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                var errorcodeExt = System.Runtime.InteropServices.Marshal.GetHRForLastWin32Error();
                var exp = System.Runtime.InteropServices.Marshal.GetExceptionForHR(errorcodeExt);
                GenericLogger<TraceLogger>.RecordInfo("RegisterHotKey is failed, error is {0}!", exp != null ? exp.Message : errorcode.ToString());
            }

            // Raised on both outcomes; on failure the text is empty, matching the state left by
            // the earlier unregister.
            DelegateHelper.RaiseEvent(HotKeyRegisted, this, new SingleEventArgs<string>(msg));
            return IsRegisteHotKey;
        }

        private bool IsUsedHotKey(KeyModifiers ckey, Keys vkey)
        {
            return IsRegisteHotKey && ckey == usedCtrlKey && vkey == usedVirtKey;
        }

        /// <summary>
        /// Created once when the type is first used; the protected constructor keeps this as the
        /// shared instance.
        /// </summary>
        private static HotKeyManager instance = new HotKeyManager();
    }
}
