/*
 * Static logging helpers that send each message either to the engine log or to the debug panel
 * held by mgr_debug.singleton. Most methods add a prefix and fall back to the matching Debug log
 * call when the singleton is missing or its _b_show flag is off. Otherwise they pass the text to
 * the panel at level 0, typed as error, warning or log. The three ReportLog_ level methods check
 * only that the singleton exists. They pass the caller's level to the panel's step_into,
 * current_depth or step_out adder.
 */
using UnityEngine;

public class log_reporter
{
    public static void ReportError(string msg)
    {
        // Frame 1 is the method that called ReportError, so the file and line reported are the
        // caller's. Passing true asks for file info, which may be empty when no debug symbols are
        // available.
        var stackFrame = new System.Diagnostics.StackFrame(1, true);
        string temp_str = "[ReportError] Msg : " + msg + ", File : " + stackFrame.GetFileName() + ", Line : " + stackFrame.GetFileLineNumber();

        if (null == mgr_debug.singleton || false == mgr_debug.singleton._b_show)
        {
            Debug.LogError(temp_str);
            return;
        }

        mgr_debug.singleton.add_debug_text__current_depth(debug_text_item.e_type.error, 0, temp_str);
    }

    public static void ReportWarning(string msg)
    {
        string temp_str = "[ReportWarning] : " + msg;

        if (null == mgr_debug.singleton || false == mgr_debug.singleton._b_show)
        {
            Debug.LogWarning(temp_str);
            return;
        }

        mgr_debug.singleton.add_debug_text__current_depth(debug_text_item.e_type.warning, 0, temp_str);
    }

    public static void ReportLog(string msg)
    {
        string temp_str = "[ReportLog] : " + msg;

        if (null == mgr_debug.singleton || false == mgr_debug.singleton._b_show)
        {
            Debug.Log(temp_str);
            return;
        }

        mgr_debug.singleton.add_debug_text__current_depth(debug_text_item.e_type.log, 0, temp_str);
    }

    public static void ReportWarning_server_res(string msg)
    {
        string temp_str = "[ReportWarning] : " + msg;

        if (null == mgr_debug.singleton || false == mgr_debug.singleton._b_show)
        {
            // With no console shown, only the bare message goes to the engine log, without the prefix.
            Debug.LogWarning(msg);
            return;
        }

        mgr_debug.singleton.add_debug_text__current_depth(debug_text_item.e_type.warning, 0, temp_str);
    }


    public static void ReportNotImplemented(string msg)
    {
        // Here the prefix is built with string.Format; for example, msg "save" yields "[Not
        // Implemented] save".
        string temp_str = string.Format("[Not Implemented] {0}", msg);

        if (null == mgr_debug.singleton || false == mgr_debug.singleton._b_show)
        {
            Debug.LogWarning(temp_str);
            return;
        }

        mgr_debug.singleton.add_debug_text__current_depth(debug_text_item.e_type.warning, 0, temp_str);
    }




    /// <summary>
    /// Differs from ReportError only in its prefix and in leaving out the caller's file and line.
    /// </summary>
    public static void ReportError_CheckForDebug(string msg)
    {
        string temp_str = "[ReportError_ForDebug] : " + msg;

        if (null == mgr_debug.singleton || false == mgr_debug.singleton._b_show)
        {
            Debug.LogError(temp_str);
            return;
        }

        mgr_debug.singleton.add_debug_text__current_depth(debug_text_item.e_type.error, 0, temp_str);
    }

    public static void ReportWarning_CheckForDebug(string msg)
    {
        string temp_str = "[ReportWarning_ForDebug] : " + msg;

        if (null == mgr_debug.singleton || false == mgr_debug.singleton._b_show)
        {
            Debug.LogWarning(temp_str);
            return;
        }

        mgr_debug.singleton.add_debug_text__current_depth(debug_text_item.e_type.warning, 0, temp_str);
    }

    /// <summary>
    /// Logs whether or not _b_show is set. Without the singleton, the raw text goes to Debug.Log
    /// with no prefix, and p_level is dropped.
    /// </summary>
    public static void ReportLog_StepInto(int p_level, string p_text)
    {
        if (null == mgr_debug.singleton)
        {
            Debug.Log(p_text);
            return;
        }


        mgr_debug.singleton.add_debug_text__step_into(debug_text_item.e_type.log, p_level, p_text);
    }


    /// <summary>
    /// Same fallback as ReportLog_StepInto, but the panel keeps its current depth.
    /// </summary>
    public static void ReportLog_CurrentDepth(int p_level, string p_text)
    {
        if (null == mgr_debug.singleton)
        {
            Debug.Log(p_text);
            return;
        }


        mgr_debug.singleton.add_debug_text__current_depth(debug_text_item.e_type.log, p_level, p_text);

    }


    /// <summary>
    /// Same fallback as ReportLog_StepInto, but the panel is told to step out.
    /// </summary>
    public static void ReportLog_StepOut(int p_level, string p_text)
    {
        if (null == mgr_debug.singleton)
        {
            Debug.Log(p_text);
            return;
        }


        mgr_debug.singleton.add_debug_text__step_out(debug_text_item.e_type.log, p_level, p_text);

    }
}
