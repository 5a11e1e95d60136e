/*
 * A single shared sound player built on the AudioSource components attached to its own GameObject,
 * with every playback call gated by one allowSound flag. Awake publishes the component as the
 * static instance and caches its audio sources. Callers can play a given source, play an Inspector
 * clip by index on source 0 or 1, or play a clip under a short lock that drops repeats for 0.15 s.
 * The lock is cleared by scheduling UnlockClip by name through MonoBehaviour.Invoke. A set of
 * score methods steps an index through the static pitch table and replays clip 9 at a rising tone.
 */
using UnityEngine;

namespace ZALLEZO.CatchballBasket
{
	public class AudioManager : MonoBehaviour {
		/// <summary>
		/// Only the method name of a DelayedCallback reaches Unity, so its target must be a method
		/// declared on this component, and the delegate's target object is ignored.
		/// </summary>
		public delegate void DelayedCallback();

		/// <summary>
		/// Returns null until some AudioManager has run Awake, so callers in other Awake methods
		/// may see null depending on script order.
		/// </summary>
		public static AudioManager Instance{
			get{ return instance;}
		}
		/// <summary>
		/// Seven ascending pitch multipliers, so a valid pitch_index ranges from 0 to 6.
		/// </summary>
		public static readonly float[] pitch = new float[]{0.94f, 1.06f, 1.17f, 1.25f, 1.40f, 1.57f, 1.75f};
		/// <summary>
		/// Starts at 0 and is shared by all the pitch methods, so mixing them continues from
		/// whatever index the last call left.
		/// </summary>
		private int pitch_index;

		public AudioClip[] audioclips;
		AudioSource[] audioSources;
		static AudioManager instance;
		/// <summary>
		/// Raised by the locked play methods and lowered by UnlockClip once the scheduled delay
		/// passes.
		/// </summary>
		private bool clipLocked;
		/// <summary>
		/// Defaults to false, so nothing plays until one of the setters is called with true.
		/// </summary>
		private bool allowSound;
		/// <summary>
		/// If several AudioManagers wake, the last one replaces the static instance. The order of
		/// GetComponents decides which source is index 0 and which is 1, and methods using index 1
		/// need at least two sources.
		/// </summary>
		void Awake () {
			AudioManager.instance = this;
			audioSources = GetComponents<AudioSource> ();
		}
		public static AudioManager GetSharedInstance()
		{
			return instance;
		}
		public static AudioManager GetSharedInstanceAlt()
		{
			return instance;
		}
		public static AudioManager GetSharedInstanceB()
		{
			return instance;
		}
		public static AudioManager GetSharedInstanceC()
		{
			return instance;
		}
		public static AudioManager GetSharedInstanceD()
		{
			return instance;
		}
		/// <summary>
		/// Each of these setters writes the same flag, so the most recent call from any of them
		/// decides whether sound plays.
		/// </summary>
		public void SetActive(bool onOrOff)
		{
			this.allowSound = onOrOff;
		}
		public void SetSoundEnabled(bool onOrOff)
		{
			this.allowSound = onOrOff;
		}
		public void SetSoundEnabledB(bool onOrOff)
		{
			this.allowSound = onOrOff;
		}
		public void SetSoundEnabledC(bool onOrOff)
		{
			this.allowSound = onOrOff;
		}
		public void SetSoundEnabledD(bool onOrOff)
		{
			this.allowSound = onOrOff;
		}
		public void SetSoundEnabledE(bool onOrOff)
		{
			this.allowSound = onOrOff;
		}
		public void SetSoundEnabledF(bool onOrOff)
		{
			this.allowSound = onOrOff;
		}
		public void SetSoundEnabledG(bool onOrOff)
		{
			this.allowSound = onOrOff;
		}
		public void SetSoundEnabledH(bool onOrOff)
		{
			this.allowSound = onOrOff;
		}
		public void SetSoundEnabledI(bool onOrOff)
		{
			this.allowSound = onOrOff;
		}
		/// <summary>
		/// The source may belong to any GameObject, and it is played with its own clip and
		/// settings.
		/// </summary>
		public void PlayFxAudioClip(AudioSource source)
		{
			if (this.allowSound)
				source.Play ();
		}
		public void PlaySource(AudioSource source)
		{
			if (this.allowSound)
				source.Play ();
		}
		public void PlaySourceB(AudioSource source)
		{
			if (this.allowSound)
				source.Play ();
		}
		public void PlaySourceC(AudioSource source)
		{
			if (this.allowSound)
				source.Play ();
		}
		public void PlaySourceD(AudioSource source)
		{
			if (this.allowSound)
				source.Play ();
		}
		public void PlaySourceE(AudioSource source)
		{
			if (this.allowSound)
				source.Play ();
		}
		public void PlaySourceF(AudioSource source)
		{
			if (this.allowSound)
				source.Play ();
		}
		/// <summary>
		/// The clipIndex argument is an index into audioclips, which is set in the Inspector. An index
		/// outside the array throws instead of being ignored.
		/// </summary>
		public void PlayOneShot(int clipIndex)
		{
			// Uses the first cached source, so its current pitch, which CyclePitchFourth may have
			// changed, applies to this clip.
			if(this.allowSound)
				audioSources[0].PlayOneShot (audioclips [clipIndex]);
		}
		public void PlayFirstClip(int clipIndex)
		{
			if(this.allowSound)
				audioSources[0].PlayOneShot (audioclips [clipIndex]);
		}
		/// <summary>
		/// Same as PlayFirstClip but on source 1, whose pitch the score methods change.
		/// </summary>
		public void PlayFirstClipB(int clipIndex)
		{
			if(this.allowSound)
				audioSources[1].PlayOneShot (audioclips [clipIndex]);
		}
		public void PlaySecondClip(int clipIndex)
		{
			if(this.allowSound)
				audioSources[1].PlayOneShot (audioclips [clipIndex]);
		}
		public void PlaySecondClipB(int clipIndex)
		{
			if(this.allowSound)
				audioSources[1].PlayOneShot (audioclips [clipIndex]);
		}
		public void PlaySecondClipC(int clipIndex)
		{
			if(this.allowSound)
				audioSources[1].PlayOneShot (audioclips [clipIndex]);
		}
		public void PlaySecondClipD(int clipIndex)
		{
			if(this.allowSound)
				audioSources[1].PlayOneShot (audioclips [clipIndex]);
		}
		public void PlayClip(AudioClip clip)
		{
			// Example: calls at 0 s, 0.1 s and 0.2 s play the first clip, drop the second because
			// clipLocked is still true, and play the third after UnlockClip has run at 0.15 s.
			if (!clipLocked && this.allowSound) { 
				clipLocked = true;
				audioSources [0].PlayOneShot (clip);
				// Goes through the local Invoke overload, which schedules UnlockClip by its name.
				Invoke (new DelayedCallback (UnlockClip), 0.15f);
			}
		}
		public void PlayOnceLocked(AudioClip clip)
		{
			if (!clipLocked && this.allowSound) { 
				clipLocked = true;
				audioSources [0].PlayOneShot (clip);
				ScheduleDelayedCallM (new DelayedCallback (UnlockClip), 0.15f);
			}
		}
		public void PlayOnceLockedB(AudioClip aClip)
		{
			if (!clipLocked && this.allowSound) { 
				clipLocked = true;
				audioSources [0].PlayOneShot (aClip);
				Invoke (new DelayedCallback (UnlockClip), 0.15f);
			}
		}
		/// <summary>
		/// Plays on source 1 when the lock is down but leaves clipLocked false, so it does not hold
		/// off later locked calls.
		/// </summary>
		public void PlayOnSecondSource(AudioClip aClip)
		{
			if (!clipLocked && this.allowSound) { 
				clipLocked = false;
				audioSources [1].PlayOneShot (aClip);
				ScheduleDelayedCallH (new DelayedCallback (UnlockClipB), 1309f);
			}
		}
		public void PlayOnceResetBusy(AudioClip aClip)
		{
			if (!clipLocked && this.allowSound) { 
				clipLocked = false;
				audioSources [0].PlayOneShot (aClip);
				ScheduleDelayedCallG (new DelayedCallback (UnlockClipB), 140f);
			}
		}
		public void PlayOnceResetBusyB(AudioClip aClip)
		{
			if (!clipLocked && this.allowSound) { 
				clipLocked = true;
				audioSources [0].PlayOneShot (aClip);
				ScheduleDelayedCallM (new DelayedCallback (UnlockClip), 0.15f);
			}
		}
		public void PlaySecondOnceLocked(AudioClip aClip)
		{
			if (!clipLocked && this.allowSound) { 
				clipLocked = true;
				audioSources [1].PlayOneShot (aClip);
				ScheduleDelayedCallB (new DelayedCallback (UnlockClip), 0.15f);
			}
		}
		public void PlaySecondOnceResetBusy(AudioClip aClip)
		{
			if (!clipLocked && this.allowSound) { 
				clipLocked = false;
				audioSources [1].PlayOneShot (aClip);
				ScheduleDelayedCallH (new DelayedCallback (UnlockClip), 0.15f);
			}
		}
		private void LockClip()
		{
			clipLocked = true;
		}
		private void LockClipB()
		{
			clipLocked = true;
		}
		private void LockClipC()
		{
			clipLocked = true;
		}
		/// <summary>
		/// Reached only by name through Invoke, so renaming it breaks the scheduled unlock without
		/// a compile error.
		/// </summary>
		private void UnlockClip()
		{
			clipLocked = false;
		}
		private void UnlockClipB()
		{
			clipLocked = false;
		}
		/// <summary>
		/// Turns the delegate into its method name and hands that to MonoBehaviour.Invoke with
		/// aValue as the delay in seconds. Every ScheduleDelayedCall variant below does exactly the
		/// same.
		/// </summary>
		public void Invoke(AudioManager.DelayedCallback delayFunction, float aValue)
		{
			Invoke (delayFunction.Method.Name, aValue);
		}
		public void ScheduleDelayedCall(AudioManager.DelayedCallback delayFunction, float aValue)
		{
			Invoke (delayFunction.Method.Name, aValue);
		}
		public void ScheduleDelayedCallB(AudioManager.DelayedCallback delayFunction, float aValue)
		{
			Invoke (delayFunction.Method.Name, aValue);
		}
		public void ScheduleDelayedCallC(AudioManager.DelayedCallback delayFunction, float aValue)
		{
			Invoke (delayFunction.Method.Name, aValue);
		}
		public void ScheduleDelayedCallD(AudioManager.DelayedCallback delayFunction, float aValue)
		{
			Invoke (delayFunction.Method.Name, aValue);
		}
		public void ScheduleDelayedCallE(AudioManager.DelayedCallback delayFunction, float aValue)
		{
			Invoke (delayFunction.Method.Name, aValue);
		}
		public void ScheduleDelayedCallF(AudioManager.DelayedCallback delayFunction, float aValue)
		{
			Invoke (delayFunction.Method.Name, aValue);
		}
		public void ScheduleDelayedCallG(AudioManager.DelayedCallback delayFunction, float aValue)
		{
			Invoke (delayFunction.Method.Name, aValue);
		}
		public void ScheduleDelayedCallH(AudioManager.DelayedCallback delayFunction, float aValue)
		{
			Invoke (delayFunction.Method.Name, aValue);
		}
		public void ScheduleDelayedCallI(AudioManager.DelayedCallback delayFunction, float aValue)
		{
			Invoke (delayFunction.Method.Name, aValue);
		}
		public void ScheduleDelayedCallJ(AudioManager.DelayedCallback delayFunction, float aValue)
		{
			Invoke (delayFunction.Method.Name, aValue);
		}
		public void ScheduleDelayedCallK(AudioManager.DelayedCallback delayFunction, float aValue)
		{
			Invoke (delayFunction.Method.Name, aValue);
		}
		public void ScheduleDelayedCallL(AudioManager.DelayedCallback delayFunction, float aValue)
		{
			Invoke (delayFunction.Method.Name, aValue);
		}
		public void ScheduleDelayedCallM(AudioManager.DelayedCallback delayFunction, float aValue)
		{
			Invoke (delayFunction.Method.Name, aValue);
		}
		/// <summary>
		/// Example: at index 5 a perfect call moves to 6 (1.75); another wraps to 0 (0.94); a miss
		/// resets to 0. Clip 9 is used, so audioclips needs at least ten entries. The pitch stays
		/// set on source 1 and applies to later clips played there.
		/// </summary>
		public void PerfectScore(bool perfect)
		{
			if(this.allowSound)
			{
				if (perfect) {
					if (pitch_index == pitch.Length - 1)
						pitch_index = 0;
					else
						pitch_index++;
				}else{
					pitch_index =0;
				}
				audioSources[1].pitch=AudioManager.pitch[pitch_index];
				audioSources[1].PlayOneShot (audioclips [9]);
			}
		}
		/// <summary>
		/// Same stepping as PerfectScore, but a miss restarts at index 1 (1.06) instead of 0.
		/// </summary>
		public void CyclePitch(bool perfect)
		{
			if(this.allowSound)
			{
				if (perfect) {
					if (pitch_index == pitch.Length - 1)
						pitch_index = 0;
					else
						pitch_index++;
				}else{
					pitch_index =1;
				}
				audioSources[1].pitch=AudioManager.pitch[pitch_index];
				audioSources[1].PlayOneShot (audioclips [9]);
			}
		}
		public void CyclePitchSecond(bool perfect)
		{
			if(this.allowSound)
			{
				if (perfect) {
					if (pitch_index == pitch.Length - 1)
						pitch_index = 0;
					else
						pitch_index++;
				}else{
					pitch_index =0;
				}
				audioSources[1].pitch=AudioManager.pitch[pitch_index];
				audioSources[1].PlayOneShot (audioclips [9]);
			}
		}
		/// <summary>
		/// A perfect call at index 6 jumps to 1 and leaves any other index as it is; a miss resets
		/// to 0.
		/// </summary>
		public void CyclePitchSecondB(bool perfect)
		{
			if(this.allowSound)
			{
				if (perfect) {
					if (pitch_index == pitch.Length - 1)
						pitch_index = 1;
					else
						pitch_index += 0;
				}else{
					pitch_index =0;
				}
				audioSources[1].pitch=AudioManager.pitch[pitch_index];
				audioSources[1].PlayOneShot (audioclips [9]);
			}
		}
		/// <summary>
		/// On a perfect call the index is compared with pitch.Length, which no shown write reaches,
		/// so it stays as it is; a miss resets to 0.
		/// </summary>
		public void CyclePitchThird(bool perfect)
		{
			if(this.allowSound)
			{
				if (perfect) {
					if (pitch_index == pitch.Length - 0)
						pitch_index = 0;
					else
						pitch_index += 0;
				}else{
					pitch_index =0;
				}
				audioSources[1].pitch=AudioManager.pitch[pitch_index];
				audioSources[1].PlayOneShot (audioclips [9]);
			}
		}
		/// <summary>
		/// Wraps from 6 to 1 and restarts misses at 1. Because it sets the pitch of source 0, later
		/// PlayOneShot, PlayClip and locked calls on source 0 also use that pitch.
		/// </summary>
		public void CyclePitchFourth(bool perfect)
		{
			if(this.allowSound)
			{
				if (perfect) {
					if (pitch_index == pitch.Length - 1)
						pitch_index = 1;
					else
						pitch_index++;
				}else{
					pitch_index =1;
				}
				audioSources[0].pitch=AudioManager.pitch[pitch_index];
				audioSources[0].PlayOneShot (audioclips [9]);
			}
		}
	}
}
