/*
 * Wraps kernel32 DLL-search functions so a native library can be loaded from a chosen folder.
 * DllLoader.Load saves the current DLL search directory, points it at the folder, loads the
 * library, and then restores the saved directory.
 */
using System;
using System.Text;
using System.Windows.Forms.DataVisualization.Charting;
using clsImgAggrPrj;

namespace SAngler
{
    public class UnsafeNativeMethods
    {
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Winapi, EntryPoint = "SetDllDirectory")]
        public static extern bool SetDllDirectory(string lpPathName);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Winapi, EntryPoint = "GetDllDirectory")]
        public static extern int GetDllDirectory(int bufsize, System.Text.StringBuilder buf);

        [System.Runtime.InteropServices.DllImport("kernel32",   SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "LoadLibrary")]
        public static extern IntPtr LoadLibrary(string librayName);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetCurrentDirectory", SetLastError = true)]
        public static extern int GetCurrentDirectory(int bufsize, System.Text.StringBuilder buf);
    }
    public class DllLoader
    {
        public static void Load(string dllfolder, string libname)
        {
            // A 255-character buffer receives the current search directory so it can be put back
            // afterwards.
            System.Text.StringBuilder path = new System.Text.StringBuilder(255);
            UnsafeNativeMethods.GetDllDirectory(path.Capacity, path);
            UnsafeNativeMethods.SetDllDirectory(dllfolder);
            UnsafeNativeMethods.LoadLibrary(libname);
            // Restoring the saved directory keeps dllfolder from affecting later library loads
            // elsewhere in the process.
            UnsafeNativeMethods.SetDllDirectory(path.ToString());
        }
    }
}
