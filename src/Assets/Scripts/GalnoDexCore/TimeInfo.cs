namespace GalnoDexCore
{
	// unit of a timer's length (Util.getRemainigTime)
	public enum eTimeOffSet
	{
		Minute,
	}

	// time left until a timer ends
	public struct sTimeInfo
	{
		public long	ticksLeft;	// 0 or less: elapsed
		public int	hours;		// whole hours left
		public int	minutes;	// 0..59
		public int	seconds;	// 0..59

		public sTimeInfo(long ticks)
		{
			ticksLeft = ticks;
			long s	= ticks > 0 ? ticks / System.TimeSpan.TicksPerSecond : 0;
			hours	= (int)(s / 3600);
			minutes	= (int)(s / 60 % 60);
			seconds	= (int)(s % 60);
		}

		public bool timeIsElapsed()
		{
			return ticksLeft <= 0;
		}

		// "mm:ss" (the minutes count the hours too)
		public string TimeInStrInMsc()
		{
			return (hours * 60 + minutes).ToString("00") + ":" + seconds.ToString("00");
		}
	}
}
