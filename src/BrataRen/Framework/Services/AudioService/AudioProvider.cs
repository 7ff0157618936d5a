// Stand-in for the engine's sound output: picks the clips from AudioData and keeps what plays, but a clip goes nowhere. The mute
// states are kept in the DB.
using System.Collections.Generic;
using BrataRen.Framework.Services.Database;
using UnityEngine;

namespace BrataRen.Framework.Services.AudioService
{
	/// <summary>
	/// Tracks audio state only: the chosen music clip, whether music counts as playing, the looping
	/// clips and a pause flag for them.
	/// </summary>
	public class AudioProvider : IMusicAudio
	{
		private const string SOUND_MUTED_KEY = "sound_muted";
		private const string MUSIC_MUTED_KEY = "music_muted";

		private readonly AudioData _data = Resources.Load<AudioData>("AudioData");
		private readonly List<AudioClip> _loopingSounds = new List<AudioClip>();
		private AudioClip _music;
		private bool _musicPlaying;
		private bool _loopingSoundsPaused;

		/// <summary>
		/// Resolved through ServiceLocator on every access, so a persistency service must be
		/// registered before any mute check or toggle.
		/// </summary>
		private IPersistencyService db
		{
			get { return ServiceLocator.Instance.GetService<IPersistencyService>(); }
		}

		public void SetMusic(Music music)
		{
			_music = _data.GetMusic(music);
		}

		public void PlayMusic(float volume = 1f, float pitch = 1f)
		{
			// Volume and pitch are ignored; music counts as playing exactly when music is not
			// muted.
			_musicPlaying = !IsMusicMuted();
		}

		public void PauseMusic()
		{
			_musicPlaying = false;
		}

		public void UnpauseMusic()
		{
			_musicPlaying = !IsMusicMuted();
		}

		public void PlayEffect(string effectName, float volume = 1f, float pitch = 1f, bool loop = false)
		{
			// While sound is muted, nothing is looked up or recorded, even for a looping effect.
			if (IsMuted())
			{
				return;
			}
			AudioClip clip = _data.GetEffectClip(effectName);
			if (loop)
			{
				// Only looping clips are kept, and the same effect played twice with loop adds two
				// entries.
				_loopingSounds.Add(clip);
			}
		}

		public bool IsMuted()
		{
			return db.GetBool(SOUND_MUTED_KEY, false);
		}

		public bool IsMusicMuted()
		{
			return db.GetBool(MUSIC_MUTED_KEY, false);
		}

		// Muting stops the looping sounds.
		public void ToggleAudio()
		{
			db.SetBool(SOUND_MUTED_KEY, !IsMuted());
			if (IsMuted())
			{
				_loopingSounds.Clear();
			}
		}

		public void ToggleMusic()
		{
			db.SetBool(MUSIC_MUTED_KEY, !IsMusicMuted());
			// Music counts as playing only if SetMusic chose a clip and music is now unmuted.
			_musicPlaying = _music != null && !IsMusicMuted();
		}

		public void PauseLoopingSounds()
		{
			_loopingSoundsPaused = true;
		}

		public void UnpauseLoopingSounds()
		{
			_loopingSoundsPaused = false;
		}
	}
}
