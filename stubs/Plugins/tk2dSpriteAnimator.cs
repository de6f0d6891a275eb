// Stand-in for 2D Toolkit's tk2dSpriteAnimator: it keeps which clip plays. The clips are blank, so
// a clip plays once for ClipLength seconds of game time, as the engine stand-in's Animation does.
using System;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	const float ClipLength = 1f;

	[NonSerialized] string clipName;
	[NonSerialized] float startTime;
	[NonSerialized] bool playing;

	bool Running
	{
		get { return playing && Time.time - startTime < ClipLength; }
	}

	/// <summary>Plays the clip of that name from its start; the clip already playing goes on.</summary>
	public void Play(string name)
	{
		if (Running && clipName == name) return;
		clipName = name;
		startTime = Time.time;
		playing = true;
	}

	public void Stop()
	{
		playing = false;
	}

	public bool IsPlaying(string name)
	{
		return Running && clipName == name;
	}
}
