using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Event;
using System.Threading;

namespace Veltario.NVR.CommonLibrary.Utility
{
    public class Win32HookUtil
    {
        #region C# api
        public delegate int HookProc(int aCode, int wParam, IntPtr IParam);

        [DllImport("user32.dll")]
        public static extern int SetWindowsHookEx(int idHook, HookProc Ipfn, IntPtr hInstance, int threadId);

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool UnhookWindowsHookEx(int idHook);
        
        [DllImport("user32.dll")]
        public static extern int CallNextHookEx(int idHook, int nCode, int wParam, IntPtr IParam);

        [DllImport("kernel32.dll")]
        public static extern int GetCurrentThreadId();
        #endregion

        #region calltype
        public const int WH_KEYBOARD_LL = 2;
        #endregion

        private static int hHook = 0;
        private static string tempFileName;
        private HookProc KeyBoardHookProcedure;
        private bool _excuted = true;
        private Queue<Keys> _keyQueue = new Queue<Keys>();

        private static event HookEventEventHandler hookEventHandler;
        public static event HookEventEventHandler HookEventEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                hookEventHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                hookEventHandler -= value;
            }
        }

        public Win32HookUtil()
        {
            try
            {
                Thread thread = new Thread(() => { this.DoKeyEvent(); });
                thread.Start();
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("Ken.Ito@Win32HookUtil", ex);
            }
        }

        public void Start()
        {
            KeyBoardHookProcedure = new HookProc(this.KeyBoardHookProc);
            hHook = SetWindowsHookEx(WH_KEYBOARD_LL, KeyBoardHookProcedure, IntPtr.Zero, GetCurrentThreadId());
            if (hHook == 0)
            {
                this.Close();
                Outputer.WriteLog("[Leo.Hart@Win32Hook]", "SetWindowsHookEx failed.");
                return;
            }
        }

        public void Close()
        { 
            bool ret = true;

            if (hHook != 0)
            {
                ret = UnhookWindowsHookEx(hHook);
                hHook = 0;
            }

            if (!ret)
                Outputer.WriteLog("[Leo.Hart@Win32Hook]", "UnhookWindowsHookExfailed.");
        }

        public void Dispose() 
        { 
            this.Close();
        }

        private static void OnHookEventEventHandler(object sender, HookEventArgs e)
        {
            if (hookEventHandler != null)
            {
                hookEventHandler(sender, e);
            }
        }

        public int KeyBoardHookProc(int nCode, int wParam, IntPtr lParam)
        {
            try
            {
                if (nCode >= 0)
                {
                    Keys key = (Keys)wParam;
                    if (lParam.ToInt32() < 0)
                    {
                        if (!_keyQueue.Contains(key))
                            _keyQueue.Enqueue(key);

                        if (key == Keys.ControlKey)
                        { 
                            return 1;
                        }
                        else
                            return CallNextHookEx(hHook, nCode, wParam, lParam);
                    }
                    else
                    {
                        OnHookEventEventHandler(null, new HookEventArgs(key, true));    
                    }
                }
            }
            catch (Exception ex)
            { 
                Outputer.WriteLog("Ken.Ito@Win32HookUtil", ex);
            }

            return CallNextHookEx(hHook, nCode, wParam, lParam);
        }

        private void DoKeyEvent()
        {
            while (true)
            {
                try
                {
                    if (_keyQueue.Count == 0)
                    {
                        Thread.Sleep(50);
                        continue;
                    }

                    Keys key = _keyQueue.First();
                    OnHookEventEventHandler(null, new HookEventArgs(key, false));
                    if (_keyQueue.Count != 0)
                        _keyQueue.Dequeue();
                }
                catch (Exception ex)
                {
                    Outputer.WriteLog("Ken.Ito@Win32HookUtil", ex); 
                }
            }
        }
    }
}
