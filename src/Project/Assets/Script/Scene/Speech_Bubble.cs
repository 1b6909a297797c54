using UnityEngine;

public class Speech_Bubble : MonoBehaviour 
{
	public UILabel titleText;
	public UILabel bodyText;
	private float m_fUpdateTime;
	
	void Start()
	{
		titleText.text = Manager.Get_String_Index(41040);
		bodyText.text = GetExtraTime();
	}
	
	void Update()
	{
		float fTime = Time.time;
		
		// Refreshes the text at most once a second.
		if( m_fUpdateTime < fTime )
		{
			m_fUpdateTime = fTime + 1;
			bodyText.text = GetExtraTime();
		}
	}
	
	public string GetExtraTime()
	{
		// 1시간(3600), 남은 시간 = 총시간 - (지금 시간 - 저장된 시간.)
		int finishTime = Manager.Get_Data_Manager().m_iShopFreeCoolTime.Get();
		// The stored value is the cooldown start in Unix seconds. With 600 seconds elapsed, 3000
		// remain, shown as "50:00".
		int time = 3600 - (ConvertToTimestamp(System.DateTime.UtcNow) - finishTime);

		if( time < 0 )
		{
			// 00:00
			return "00:00";
		}
		else
		{
			// 남은 분.
			int min = time / 60;
			// 남은 초.
			int sec = (time % 60);
			
			// 60:00 포멧팅.
			return string.Format ("{0:00}:{1:00}", min, sec);
		}
	}
	
	private int ConvertToTimestamp( System.DateTime value )
	{
	    System.TimeSpan span = (value - new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc));
		// Return the total seconds (which is a UNIX timestamp)
		return (int)span.TotalSeconds;
	}
}
