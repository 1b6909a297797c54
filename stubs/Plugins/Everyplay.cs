// Stand-in for Everyplay (game-play recording and sharing): keeps the recording state and metadata;
// nothing is filmed, playing the last recording logs.
using System.Collections.Generic;
using UnityEngine;

public class Everyplay
{
	public static readonly Everyplay SharedInstance = new Everyplay();

	bool m_bRecording;
	bool m_bHasRecording;
	public readonly Dictionary<string, object> Metadata = new Dictionary<string, object>();

	public bool IsRecording() { return m_bRecording; }
	public void StartRecording() { m_bRecording = true; }

	public void StopRecording()
	{
		m_bHasRecording |= m_bRecording;
		m_bRecording = false;
	}

	public void SetMetadata(string key, object value) { Metadata[key] = value; }

	public void PlayLastRecording()
	{
		Debug.Log(m_bHasRecording ? "Everyplay plays the last recording" : "Everyplay has no recording to play");
	}
}
