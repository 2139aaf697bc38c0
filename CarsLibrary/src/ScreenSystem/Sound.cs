/*
 * Static front end that passes each sound request on to one ISound implementation chosen at
 * runtime with SetSound. Init does nothing, so setup relies on SetSound alone. The field starts as
 * null, so calling any Play or Stop method before SetSound throws a NullReferenceException.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace CarsLibrary.ScreenSystem
{
	public sealed class Sound
    {
		/// <summary>
		/// One implementation is shared by all callers, and each SetSound call replaces it.
		/// </summary>
		static ISound sound = null;

		public Sound ()
		{
		}

		public static void Init(ContentManager cm)
		{
		}

		public static void SetSound(ISound s)
		{
			Sound.sound = s;
		}
		
		public static void PlayTimer()
		{
			Sound.sound.PlayTimer();
		}
		
		public static void PlayStart()
		{
			Sound.sound.PlayStart();
		}
		
		public static void PlayTire()
		{
			Sound.sound.PlayTire();
		}
		
		public static void StopPlayTire()
		{
			// Stops the tire sound that PlayTire started, depending on how the implementation
			// handles it.
			Sound.sound.StopPlayTire();
		}
		
		public static void PlayTire2()
		{
			Sound.sound.PlayTire2();
		}
		
		public static void PlaySuccess()
		{
            sound.PlaySuccess();
		}
		
		public static void PlayLeader()
		{
			sound.PlayLeader();
		}
		
		public static void PlayDrop()
		{
			sound.PlayDrop();
		}
		
		public static void PlayFinish()
		{
			
			sound.PlayFinish();
		}

        public static void PlayButton()
        {
            sound.PlayButton ();
        }

        public static void PlayEvac()
        {
            sound.PlayEvac ();
        }
		
		public static void PlayPowerup1()
		{
			sound.PlayPowerup1();
		}

		public static void PlayPowerup2()
		{
			sound.PlayPowerup2();
		}
		
		public static void PlayPowerup3()
		{
			sound.PlayPowerup3();
		}
		
		public static void PlayPowerup4()
		{
			sound.PlayPowerup4();
		}

		public static void PlayTurbo()
		{
			sound.PlayTurbo();
		}

		public static void PlayCrash()
        {
            sound.PlayCrash ();
		}

		public static void PlayImpact()
		{
			sound.PlayImpact();
		}
		public static void PlayImpact1(){
			sound.PlayImpact1();
		}

		public static void PlayImpact2(){
			sound.PlayImpact2();
		}

		public static void PlayImpact3(){
			sound.PlayImpact3();
		}

		public static void PlayImpact4(){
			sound.PlayImpact4();
		}

        /// <summary>
        /// The timeout and horn type are passed through unchanged, and their meaning is left to the
        /// implementation.
        /// </summary>
        public static void PlayHorn(int timeout, HornType ht){
            sound.PlayHorn(timeout, ht);
        }

        /// <summary>
        /// Like PlayHorn, but passes only the timeout and no horn type.
        /// </summary>
        public static void PlayHorn2(int timeout){
            sound.PlayHorn2(timeout);
        }
    }
}
