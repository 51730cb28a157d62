/*
 * Reports which screen edge the taskbar sits on as "Left", "Right", "Top" or "Bottom".
 * GetTaskBarPos finds the taskbar window and asks the shell for its rectangle through
 * SHAppBarMessage. GetEdge then classifies that rectangle by comparing its coordinates.
 */
using System.Runtime.InteropServices;
using System;

namespace JustNewPlayer
{
    /// <summary>
    /// Содержит функцию определения расположения панели задач относительно монитора
    /// </summary>
    public static class SideFounder
    {
       [DllImport("user32.dll", SetLastError=true)] 
       static extern IntPtr FindWindow( string lpClassName, string lpWindowName);

       [DllImport("SHELL32", CallingConvention=CallingConvention.StdCall)]
       public  static extern int SHAppBarMessage(int dwMessage, ref APPBARDATA pData);

        /// <summary>
        /// Возвращает положение панели задач относительно монитора
        /// </summary>
        /// <returns>String</returns>
        public static string GetTaskBarPos()
       {
          IntPtr taskbarHandle = FindWindow("Shell_TrayWnd", null);
          APPBARDATA abd = new APPBARDATA();

          // The shell reads cbSize to learn the structure's size, so it must be set before the
          // call.
          abd.cbSize = Marshal.SizeOf(abd);
          abd.hWnd = taskbarHandle;
          // Only the rectangle written to abd.rc is used afterwards; abd.uEdge is not read.
          SHAppBarMessage((int)ABMsg.ABM_GETTASKBARPOS, ref abd);
          switch(GetEdge(abd.rc))
          {
              case (int)ABEdge.ABE_LEFT:
              return "Left";
              case (int)ABEdge.ABE_RIGHT:
              return "Right";
              case (int)ABEdge.ABE_TOP:
              return "Top";
              case (int)ABEdge.ABE_BOTTOM:
              return "Bottom";
          }
          return "abd.uEdge not found";
       }//fn GetTaskBarPos

       /// <summary>
       /// Works from the rectangle's shape. Equal top and left and taller than wide means left;
       /// equal top and left and wider means top; a top below the left means bottom; otherwise
       /// right. E.g. (0,1040,1920,1080) gives Bottom, (1880,0,1920,1080) gives Right.
       /// </summary>
       private static int GetEdge(RECT rc)
       {
          int result=-1;
          if(rc.top == rc.left && rc.bottom > rc.right) 
             result = (int)ABEdge.ABE_LEFT;
          else if(rc.top == rc.left && rc.bottom < rc.right)
             result = (int)ABEdge.ABE_TOP;
          else if(rc.top > rc.left)
             result = (int)ABEdge.ABE_BOTTOM;
          else 
             result = (int)ABEdge.ABE_RIGHT;

          return result;
       }//fn GetEdge
    }

    // Данные панели задач для SHAppBarMessage
    [StructLayout(LayoutKind.Sequential)]
    public struct APPBARDATA
    {
        /// <summary>
        /// Field order follows the native APPBARDATA that is passed by reference to the shell.
        /// </summary>
        public int cbSize;
        public IntPtr hWnd;
        public uint uCallbackMessage;
        public uint uEdge;
        public RECT rc;
        public IntPtr lParam;
    }

    // Прямоугольник в пикселях экрана
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    // Сообщения SHAppBarMessage
    enum ABMsg
    {
        ABM_GETTASKBARPOS = 5
    }

    // Края экрана
    enum ABEdge
    {
        ABE_LEFT = 0,
        ABE_TOP = 1,
        ABE_RIGHT = 2,
        ABE_BOTTOM = 3
    }
}
