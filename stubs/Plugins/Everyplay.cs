// Stand-in for Everyplay (game-play recording and sharing): keeps the recording state;
// nothing is filmed, playing the last recording logs.
using UnityEngine;

public class Everyplay
{
	public static readonly Everyplay SharedInstance = new Everyplay();

	bool m_bRecording;
	bool m_bHasRecording;

	public void StartRecording() { m_bRecording = true; }

	public void StopRecording()
	{
		m_bHasRecording |= m_bRecording;
		m_bRecording = false;
	}

	public void SetMetadata(string key, object value) { }

	public void PlayLastRecording()
	{
		Debug.Log(m_bHasRecording ? "Everyplay plays the last recording" : "Everyplay has no recording to play");
	}
}
