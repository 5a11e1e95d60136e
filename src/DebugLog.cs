/*
 * Thin static wrappers over UnityEngine.Debug for logging, debug lines and an assertion, all
 * Conditional on ENABLE_LOG. The Debug alias is required because System.Diagnostics also declares
 * a Debug class.
 */
using System;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using UnityEngine;

public static class DebugLog
{
	#region 公开变量

	/// <summary>
	/// Not conditional, so it works in every build and follows Unity's development-build flag, not
	/// ENABLE_LOG.
	/// </summary>
	public static bool IsDebugBuild { get { return Debug.isDebugBuild; } }

	#endregion

	#region Log

	/// <summary>
	/// Without ENABLE_LOG the compiler also skips evaluating the arguments at each call site, so
	/// message building costs nothing there.
	/// </summary>
	[Conditional("ENABLE_LOG")]
	public static void LogMessage(object message)
	{
		Debug.Log(message);
	}

	[Conditional("ENABLE_LOG")]
	public static void LogMessageWithContext(object message, UnityEngine.Object context)
	{
		Debug.Log(message, context);
	}

	[Conditional("ENABLE_LOG")]
	public static void LogError(object message)
	{
		Debug.LogError(message);
	}

	[Conditional("ENABLE_LOG")]
	public static void LogErrorWithContext(object message, UnityEngine.Object context)
	{
		Debug.LogError(message, context);
	}

	[Conditional("ENABLE_LOG")]
	public static void LogFormat(string format, params object[] args)
	{
		Debug.LogFormat(format, args);
	}

	[Conditional("ENABLE_LOG")]
	public static void LogFormatWithContext(UnityEngine.Object context, string format, params object[] args)
	{
		Debug.LogFormat(context, format, args);
	}

	[Conditional("ENABLE_LOG")]
	public static void LogErrorFormat(string format, params object[] args)
	{
		Debug.LogErrorFormat(format, args);
	}

	[Conditional("ENABLE_LOG")]
	public static void LogErrorFormatWithContext(UnityEngine.Object context, string format, params object[] args)
	{
		Debug.LogErrorFormat(context, format, args);
	}

	[Conditional("ENABLE_LOG")]
	public static void LogWarning(object message)
	{
		// ToString runs here, so a null message throws NullReferenceException.
		Debug.LogWarning(message.ToString());
	}

	[Conditional("ENABLE_LOG")]
	public static void LogWarningWithContext(object message, UnityEngine.Object context)
	{
		Debug.LogWarning(message.ToString(), context);
	}

	#endregion
	//! [Conditional("ENABLE_LOG")] : 表示代码中有Log，只有定义了"ENABLE_LOG"才执行，删除后将完全不影响运行和内存

	#region DrawLine

	[Conditional("ENABLE_LOG")]
	public static void DrawDebugLine(Vector3 start, Vector3 end, Color? color = null, float duration = 0.0f, bool depthTest = true)
	{
		// Color has no compile-time default, hence the nullable parameter; null becomes white, and
		// a duration of 0 shows the line for one frame.
		Debug.DrawLine(start, end, color ?? Color.white, duration, depthTest);
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawDebugRay(Vector3 start, Vector3 dir, Color? color = null, float duration = 0.0f, bool depthTest = true)
	{
		Debug.DrawRay(start, dir, color ?? Color.white, duration, depthTest);
	}
	#endregion

	#region Assert
	[Conditional("ENABLE_LOG")]
	public static void Assert(bool inCondition, String inString)
	{
		// A false condition throws a plain Exception; without ENABLE_LOG the condition is never
		// evaluated, so it must not hold needed work.
		if (!inCondition)
		{
			throw new Exception();
		}
	}
	#endregion
	//! [Conditional("ENABLE_LOG")] : 表示代码中有Assert，只有定义了"ENABLE_LOG"才执行，正式生成版本删除后不执行，也将完全不影响运行和内存
}
