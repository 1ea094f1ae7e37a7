using UnityEngine;

public class TimeHelperScript {
 
	private float InitialTime;

	private int RestSeconds=0;

	private bool PauseTimer =false;

	private float PausedTime;

	private int AddedMinuteSeconds=0;

	public bool TimerEnded=false;
	
	public int Seconds=0;
	
	public int Minutes=0;
	
	public int CountSeconds=0;
	
	public int CountMinutes=0;

	public int CountDownSeconds = 0;
	
	public string TimeText=string.Empty;

	public TimeHelperScript(){}

	public TimeHelperScript(int countSeconds)
	{
		CountDownSeconds = countSeconds;
		CountSeconds = countSeconds;
	}
	public void InitializeTimer()
	{
		RestSeconds = 0;
		Seconds = 0;
		Minutes = 0;
		PauseTimer = false;
		TimerEnded = false;

		InitialTime = Time.time;
		// The minutes added by an earlier call are taken off first, so a restart keeps the length.
		CountSeconds = CountSeconds - AddedMinuteSeconds + (CountMinutes*60);
		AddedMinuteSeconds = CountMinutes*60;
	}

	public void InitializeTimer(int countSeconds)
	{
		CountDownSeconds = countSeconds;
		CountSeconds = countSeconds;
		RestSeconds = 0;
		Seconds = 0;
		Minutes = 0;
		PauseTimer = false;
		TimerEnded = false;
		
		InitialTime = Time.time;
		CountSeconds = CountSeconds + (CountMinutes*60);
		AddedMinuteSeconds = CountMinutes*60;
	}
	
	public bool UpdateTimer()
	{
		if (PauseTimer == false)
		{
			// StartTimer moves InitialTime on by the time spent paused, so a pause does not count.
			float elapsedSeconds = Time.time - InitialTime;
			// Truncates, e.g. CountSeconds 90 and 30.7 s elapsed give 60, shown as "01:00".
			RestSeconds = CountSeconds-(int)elapsedSeconds;
			Seconds = RestSeconds%60;
			Minutes = RestSeconds/60;
			// A timer of zero seconds has nothing to count down.
			CountDownSeconds = CountSeconds == 0 ? 0 : RestSeconds%CountSeconds;
			TimeText = string.Format ("{0:00}:{1:00}",Minutes,Seconds);
			// Ends once RestSeconds reaches zero or below.
			if(Seconds <=0 && Minutes <=0)
			{
				TimerEnded = true;
				return false;
			}
			return true;
		}
		else
		{
			if(TimerEnded)
			return false;
			else return true;
		}		
		
	}

	public void StartTimer()
	{
		// A fast-forwarded timer has ended and is not moved.
		if(PauseTimer && !TimerEnded)
			InitialTime += Time.time - PausedTime;
		PauseTimer = false;
	}

	public void StopTimer()
	{
		if(!PauseTimer)
			PausedTime = Time.time;
		PauseTimer = true;
	}

	public void FastForwardTimer()
	{
		PauseTimer=true;
		TimerEnded = true;
		TimeText = "Done!";
	}
	
}
