/// <summary>
/// Play the animation ignoring the time scale
/// </summary>
/// <param>The name of animation</param>
/// <param>Whether to use timeScale or not</param>
using UnityEngine;
using System.Collections;

public static class AnimIgnoreTimeScale
{
		/// <summary>
		/// When useTimeScale is false, this coroutine drives the clip itself: each frame it samples
		/// the clip using real-time deltas, so the clip still advances when Time.timeScale is zero.
		/// When useTimeScale is true, it simply calls Play and ends.
		/// </summary>
		public static IEnumerator Play (this Animation animation, string clipName, bool useTimeScale)
		{
				if (!useTimeScale) {
						AnimationState _currState = animation [clipName];
						bool isPlaying = true;
						float _startTime = 0.0F;
						float _progressTime = 0.0F;
						float _timeAtLastFrame = 0.0F;
						float _timeAtCurrentFrame = 0.0F;
						
						float deltaTime = 0.0F;
					
						animation.Play (clipName);
						_timeAtLastFrame = Time.realtimeSinceStartup;
			
						while (isPlaying) {
								_timeAtCurrentFrame = Time.realtimeSinceStartup;
								// This is the real time since the previous pass.
								// realtimeSinceStartup ignores timeScale, which is what lets the
								// clip advance while the game is paused.
								deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
								_timeAtLastFrame = _timeAtCurrentFrame;
				                
								_progressTime += deltaTime;
				
								//progress the animation manually
								_currState.normalizedTime = _progressTime / _currState.length;
								// Sample applies the pose for the normalizedTime just set, instead
								// of waiting for the normal animation update.
								animation.Sample ();
				
								// A non-looping clip ends the loop once progress reaches the clip
								// length. A looping clip resets progress to zero, so for a looping
								// clip this coroutine never finishes.
								if (_progressTime >= _currState.length) {
										if (_currState.wrapMode != WrapMode.Loop) {
												isPlaying = false;
										} else {
												_progressTime = 0.0f;
										}
								}
								yield return new WaitForEndOfFrame ();
						}

						yield return null;
				} else {
						animation.Play (clipName);
				}				

		}
}
