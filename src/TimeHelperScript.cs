using UnityEngine;

public class TimeHelperScript {
 
	private float InitialTime;

	private int RestSeconds=0;

	private bool PauseTimer =false;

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
		// Each call adds the minutes to CountSeconds again.
		CountSeconds = CountSeconds + (CountMinutes*60);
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
	}
	
	public bool UpdateTimer()
	{
		if (PauseTimer == false)
		{
			// Pausing never moves InitialTime, so time spent paused still counts down once
			// resumed.
			float elapsedSeconds = Time.time - InitialTime;
			// Truncates, e.g. CountSeconds 90 and 30.7 s elapsed give 60, shown as "01:00".
			RestSeconds = CountSeconds-(int)elapsedSeconds;
			Seconds = RestSeconds%60;
			Minutes = RestSeconds/60;
			// Throws DivideByZeroException when CountSeconds is zero.
			CountDownSeconds = RestSeconds%CountSeconds;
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
		PauseTimer = false;
	}

	public void StopTimer()
	{
		PauseTimer = true;
	}

	public void FastForwardTimer()
	{
		PauseTimer=true;
		TimerEnded = true;
		TimeText = "Done!";
	}
	
}
