/*
 * Static helpers that keep no state beyond one number format: they turn enum names into Resources
 * paths, format scores, measure timers, pick a language from the device, test for the Easter
 * window by the local date, and apply quality and frame-rate settings.
 */
using UnityEngine;
using GalnoDexCore;

public static class Util
{
	// ---------------------------------------------------------------- resource names
	public static string getRoadResourceName(eRoadType rt)
	{
		return "Roads/" + rt.ToString();
	}

	public static string getRoadPatternResourceName(eRoadPatternDiff diff, eRoadPatternType rp)
	{
		return "RoadPatterns/" + diff.ToString() + "/" + getEnumName(rp);
	}

	// the first declared name of the value (markers share values with patterns, where ToString() may pick either)
	private static string getEnumName(System.Enum e)
	{
		System.Reflection.FieldInfo first = null;
		// MetadataToken rises with declaration order within one type, so among fields with the
		// same value the lowest token is the first declared; the order GetFields returns is not
		// relied on.
		foreach (System.Reflection.FieldInfo f in e.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
			if (f.GetValue(null).Equals(e) && (first == null || f.MetadataToken < first.MetadataToken))
				first = f;
		return first != null ? first.Name : e.ToString();
	}

	// road object and obstacle enum names start with '_' (_1x1_wall, _breakable_wall): the file name is without it
	public static string getRoadObjectName(string n)
	{
		return n.StartsWith("_") ? n.Substring(1) : n;
	}

	public static string getObstacleResourceName(eObstacleType type, eRoadTheme theme)
	{
		// The theme's name goes into the folder and the obstacle name loses its leading
		// underscore: _breakable_wall in theme T gives "ThemeT/Obstacles/breakable_wall".
		return "Theme" + theme.ToString() + "/Obstacles/" + getRoadObjectName(type.ToString());
	}

	public static string getROGameObjectResName(eRoadObjectType t)
	{
		return "GameObjects/" + t.ToString();
	}

	public static string getRoadObjectResourceName(eRoadObjectType t)
	{
		return getROGameObjectResName(t);
	}

	// ---------------------------------------------------------------- texts
	private static readonly System.Globalization.NumberFormatInfo pointGroups = new System.Globalization.NumberFormatInfo() {
		NumberGroupSeparator = ".", NumberGroupSizes = new int[] { 3 } };

	// 1234567 -> "1.234.567"
	public static string scoreFormatByPoint(long score)
	{
		// The 0 placeholder makes a score of 0 print "0", and a negative score keeps its sign:
		// -1500 gives "-1.500".
		return score.ToString("#,0", pointGroups);
	}

	// time left of a timer started at the ticks "timer" (DateTime.UtcNow) that lasts amount minutes
	public static sTimeInfo getRemainigTime(long timer, eTimeOffSet off, int amount)
	{
		// One minute is 600,000,000 ticks, so a 5 minute timer started 2 minutes ago leaves 3
		// minutes of ticks; once the timer has run out the result is negative.
		return new sTimeInfo(timer + System.TimeSpan.FromMinutes(amount).Ticks - System.DateTime.UtcNow.Ticks);
	}

	public static Constants.eSupportedLangs getLangIDBySystemLang()
	{
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Spanish:	return Constants.eSupportedLangs.ESP;
			case SystemLanguage.Portuguese:	return Constants.eSupportedLangs.BPORT;
			case SystemLanguage.Italian:	return Constants.eSupportedLangs.ITA;
			case SystemLanguage.Polish:		return Constants.eSupportedLangs.POL;
			case SystemLanguage.Hungarian:	return Constants.eSupportedLangs.HUN;
			case SystemLanguage.French:		return Constants.eSupportedLangs.FRA;
			case SystemLanguage.German:		return Constants.eSupportedLangs.GER;
			default:						return Constants.eSupportedLangs.ENG;
		}
	}

	// ---------------------------------------------------------------- device
	public static bool isActivateNetworkConnection()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	// Easter Sunday -3 .. +3 days (or forced, or Game.debugEasterMode)
	public static bool isEasterPeriod(bool force)
	{
		if (force || Game.debugEasterMode)
			return true;

		System.DateTime today = System.DateTime.Now.Date;
		int y = today.Year;
		// Integer steps that give the Gregorian Easter Sunday of the local year; the final
		// expression yields the month (3 or 4) by division by 31 and the day from the remainder
		// plus one.
		int a = y % 19, b = y / 100, c = y % 100, d = b / 4, e = b % 4, f = (b + 8) / 25, g = (b - f + 1) / 3;
		int h = (19 * a + b - d - g + 15) % 30, i = c / 4, k = c % 4;
		int l = (32 + 2 * e + 2 * i - h - k) % 7, m = (a + 11 * h + 22 * l) / 451;
		System.DateTime easter = new System.DateTime(y, (h + l - 7 * m + 114) / 31, (h + l - 7 * m + 114) % 31 + 1);
		// Both dates are midnights, so the difference is whole days and the window spans seven
		// days, Easter included; only this year's Easter is compared.
		return System.Math.Abs((today - easter).TotalDays) <= 3;
	}

	// 0 when the screen's dpi is unknown
	public static float getDeviceDiagonalSizeInInches()
	{
		if (Screen.dpi <= 0f)
			return 0f;
		float w = Screen.width / Screen.dpi;
		float h = Screen.height / Screen.dpi;
		// For example, 1080 by 1920 pixels at 440 dpi is 2.45 by 4.36 inches, a diagonal of about
		// 5.0 inches.
		return Mathf.Sqrt(w * w + h * h);
	}

	public static void setGraphicsQuality(Constants.eGraphicsQuality q)
	{
		if (q == Constants.eGraphicsQuality.Invalid)
			q = GameBalance.defaultGraphQuality;
		QualitySettings.SetQualityLevel((int)q, true);
		// The shadow distance is set after the level because changing the level applies that
		// level's own shadow distance; High and above take the second entry, lower levels the
		// first.
		QualitySettings.shadowDistance = Constants.ShadowDistances[q >= Constants.eGraphicsQuality.High ? 1 : 0];
	}

	public static void setBatterySaveMode(bool on)
	{
		// targetFrameRate is ignored while vSyncCount is above zero on most platforms, so vSync is
		// switched off first.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = on ? 30 : 60;
	}
}
