using System;
using System.Diagnostics;

namespace TorneBex
{
    /// <summary>
    /// Class used for print messages locally
    /// </summary>
    public class DebugPrint
    {
        // debug messages enable/disable
        private bool m_isEnabled = false;


        // enable debug messages
        public void enable()
        {
            m_isEnabled = true;
        }

        //showDebugMessagesMenuItem
        public void print(string strMessage)
        {
            // Does nothing until enable() is called. Frame 1 is the caller, and its file and line
            // come from symbol files. Without them the file name is null and the message is
            // dropped in the catch.
            try
            {
                if ((m_isEnabled == true) && (String.IsNullOrEmpty(strMessage) == false))
                {

                    // Get call stack
                    StackTrace stackTrace = new StackTrace(0, true);

                    // Get calling method name
                    //for getting caller we need to get frame 1 
                    StackFrame stackFrame = stackTrace.GetFrame(1);
                    String strFileName = stackFrame.GetFileName();
                    strFileName = strFileName.Substring(strFileName.LastIndexOf("\\") + 1);
                    strMessage = "SelleTor MP3 Updater: " + strFileName + "(" + (stackFrame.GetFileLineNumber()) + ") - " + strMessage;

                    // TRACE is defined in both configurations, so this output is kept in release
                    // builds.
                    System.Diagnostics.Trace.WriteLine(strMessage);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
