/*
 * Sound playback contract with one void method per effect, plus horn playback taking a timeout;
 * PlayHorn also takes a HornType choosing Horn1 or Horn2, and Vintage selects Horn2 through
 * GetHornType.
 */
namespace CarsLibrary.ScreenSystem
{
	public enum HornType
	{
		Horn1,
		Horn2
	}

	public interface ISound
	{
		void PlayTimer();
		void PlayStart();
		void PlayTire();
		void StopPlayTire();
		void PlayTire2();
		void PlaySuccess();
		void PlayLeader();
		void PlayDrop();
		void PlayFinish();
		void PlayButton();
		void PlayEvac();
		void PlayPowerup1();
		void PlayPowerup2();
		void PlayPowerup3();
		void PlayPowerup4();
		void PlayTurbo();
		void PlayCrash();
		void PlayImpact();
		void PlayImpact1();
		void PlayImpact2();
		void PlayImpact3();
		void PlayImpact4();
		void PlayHorn(int timeout, HornType ht);
		void PlayHorn2(int timeout);
	}
}
