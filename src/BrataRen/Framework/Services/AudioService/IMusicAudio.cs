/*
 * Audio service contract: pick and control music, play effects (optionally looping), and read or
 * toggle the separate sound and music mute states.
 */
namespace BrataRen.Framework.Services.AudioService
{
	public interface IMusicAudio : IService
	{
		void SetMusic(Music music);
		void PlayMusic(float volume = 1f, float pitch = 1f);
		void PauseMusic();
		void UnpauseMusic();
		void PlayEffect(string effectName, float volume = 1f, float pitch = 1f, bool loop = false);
		bool IsMuted();
		bool IsMusicMuted();
		void ToggleAudio();
		void ToggleMusic();
		void PauseLoopingSounds();
		void UnpauseLoopingSounds();
	}
}
