/*
 * Captures DateTime.Now once at type initialization and returns that same value afterward.
 */
using System;

internal static class StartTimeProvider
{
	private static readonly DateTime startTime = DateTime.Now;

	public static DateTime StartTime
	{
		get { return startTime; }
	}
}
