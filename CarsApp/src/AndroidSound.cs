/*
 * Plays the game's sound effects through one Android SoundPool as the library's ISound. The
 * constructor loads every effect, keeps the returned ids in static fields and registers the
 * instance with Sound.SetSound, so a later instance replaces the pool and ids of an earlier one.
 * Each Play method goes through PlaySound. Some pick a random variant, and crash, impact and horn
 * sounds are throttled by static timestamps of their last play. The activity calls Release on
 * pause and builds a new instance on resume.
 */
using System;
using Android.App;
using Android.Media;
using System.Collections.Generic;
using CarsLibrary.ScreenSystem;
namespace CarsApp
{
	public class AndroidSound:ISound
	{
		static Random random = new Random();
		static Dictionary<Int32,Int32> streams = new Dictionary<Int32, Int32>();
		static int hornSound;
		/// <summary>
		/// Last Horn1 play time; like the other static timestamps it starts at DateTime.MinValue,
		/// so the first call of each throttled sound always plays.
		/// </summary>
		static DateTime hornSoundTime;
		static int hornSound2;
		static DateTime hornSoundTime2;

		static DateTime crashSoundTime;
		static int crashSound,crashSound2,crashSound3;
		static int impactSound1,impactSound2,impactSound3,impactSound4;
		static DateTime impactSoundTime;
		static int turboSound;
		static int powerupSound1,powerupSound2,powerupSound3,powerupSound4;
		static int tireSound1,tireSound2;
		static int tireSoundInstance1,tireSoundInstance2;
		static int boingSound,buttonSound,evacSound;
		static int finishSound,leaderSound,successSound,timerSound,startSound;

		public AndroidSound (Android.Content.Context ctx)
		{
			// At most 10 streams play at once; the last argument is the sample-rate converter
			// quality.
			pool = new SoundPool(10, Stream.Music,0);
			// Load returns the sound id that is later passed to Play; every effect uses priority
			// 1.
			boingSound = pool.Load(ctx, Resource.Raw.bounce_boing_60,1);
			hornSound = pool.Load(ctx, Resource.Raw.car_horn02,1);
			buttonSound = pool.Load(ctx, Resource.Raw.gadget_interface_07,1);
			hornSound2 = pool.Load(ctx, Resource.Raw.bwv_semi_truck_horn_01,1);
			crashSound = pool.Load(ctx, Resource.Raw.fdn_crash_vehicle_small_21, 1);
			crashSound2 = pool.Load(ctx, Resource.Raw.small_crash_09, 1);
			crashSound3 = pool.Load(ctx, Resource.Raw.bwv_impact_crash_04, 1);

			impactSound1 = pool.Load(ctx, Resource.Raw.goowing03, 1);
			impactSound2 = pool.Load(ctx, Resource.Raw.goowing04, 1);
			impactSound3 = pool.Load(ctx, Resource.Raw.phwoop01, 1);
			impactSound4 = pool.Load(ctx, Resource.Raw.phwoop07, 1);


			turboSound = pool.Load(ctx, Resource.Raw.dragster_rev_05, 1);

			powerupSound1 = pool.Load(ctx, Resource.Raw.powerup_bubble_05, 1);
			powerupSound2 = pool.Load(ctx, Resource.Raw.powerup_bubble_13, 1);
			powerupSound3 = pool.Load(ctx, Resource.Raw.powerup_recharge_02, 1);
			powerupSound4 = pool.Load(ctx, Resource.Raw.powerup_summon_strike_02, 1);

			tireSound1 = pool.Load(ctx, Resource.Raw.tire_skid_pavement01, 1);
			tireSound2 = pool.Load(ctx, Resource.Raw.tire_skid_pavement03, 1);

			evacSound = pool.Load(ctx, Resource.Raw.gadget_interface_16, 1);
			finishSound = pool.Load(ctx, Resource.Raw.powerup_summon_strike_03, 1);
			leaderSound = pool.Load(ctx, Resource.Raw.carnival_game_win_ding_03, 1);
			successSound = pool.Load(ctx, Resource.Raw.success, 1);
			timerSound = pool.Load(ctx, Resource.Raw.beep_simple_10, 1);
			startSound = pool.Load(ctx, Resource.Raw.laser_gun_short_blast_05b, 1);
			// Library code plays sounds through this registered instance.
			CarsLibrary.ScreenSystem.Sound.SetSound(this);
		}
		

		public static void Init(Microsoft.Xna.Framework.Content.ContentManager cm)
		{
		}

		public void PlayTimer()
		{
			PlaySound(timerSound);
		}
		public void PlayStart()
		{
			PlaySound(startSound);
		}

		public void PlayTire()
		{
			// Next(2) yields 0 or 1, so each skid variant has even odds.
			if(random.Next(2)==1)PlaySound(tireSound1);else PlaySound(tireSound2);
		}

		public void StopPlayTire()
		{
		}
		public void PlayTire2()
		{
			
			PlaySound(tireSound2);
		}

		public void PlaySuccess()
		{
			PlaySound(successSound);
		}
		public void PlayLeader()
		{
			PlaySound(leaderSound);
		}

		public void PlayDrop()
		{
			PlaySound(boingSound);
		}
		public void PlayFinish()
		{
			PlaySound(finishSound);
		}

		public void PlayButton()
		{
			PlaySound(buttonSound);
		}

		public void PlayEvac()
		{
			PlaySound(evacSound);
		}

		public void PlayPowerup1()
		{
			PlaySound(powerupSound1);
		}
		public void PlayPowerup2()
		{
			PlaySound(powerupSound2);
		}
		public void PlayPowerup3()
		{
			PlaySound(powerupSound3);
		}
		public void PlayPowerup4()
		{
			PlaySound(powerupSound4);
		}

		 void PlaySound(int s)
		{
			// Both channels play at half volume, with priority 1, no looping (0) and normal
			// playback rate.
			pool.Play(s, 0.5f, 0.5f, 1, 0, 1.0f);
		}

		public void PlayTurbo()
		{
			PlaySound(turboSound);
		}

		public void PlayCrash()
		{
			// At most one crash sound plays per 8 seconds; calls in between are dropped, not
			// queued.
			if(DateTime.Now.Subtract(crashSoundTime).TotalSeconds>8)
			{
				// The upper bound is exclusive, so s is 1, 2 or 3, one value per crash effect.
				int s = random.Next(1,4);
				crashSoundTime = DateTime.Now;
				switch(s)
				{ 
					case 1:
						PlaySound(crashSound);
						break;
					case 2:
						PlaySound(crashSound2);
						break;
					case 3:
						PlaySound(crashSound3);
						break;
				}
			}
		}

		public void PlayImpact()
		{
			// Throttled to one per second; Next(1,5) picks one of the four impact effects.
			if(DateTime.Now.Subtract(impactSoundTime).TotalSeconds>1)
			{
				impactSoundTime = DateTime.Now;
				switch(random.Next(1,5))
				{
					case 1:
						PlayImpact1();
						break;
					case 2:
						PlayImpact2();
						break;
					case 3:
						PlayImpact3();
						break;
					case 4:
						PlayImpact4();
						break;
				}
			}
		}

		public void PlayImpact1()
		{
			PlaySound(impactSound1);
		}
		public void PlayImpact2()
		{
			PlaySound(impactSound2);
		}
		public void PlayImpact3()
		{
			PlaySound(impactSound3);
		}
		public void PlayImpact4()
		{
			PlaySound(impactSound4);
		}

		/// <summary>
		/// timeout is in seconds, and each horn type keeps its own timestamp. For example, with
		/// timeout 3 and the last Horn1 at 10.0 s, a call at 12.0 s is skipped (2 is not over 3)
		/// and a call at 13.5 s plays. Other HornType values play nothing.
		/// </summary>
		public void PlayHorn(int timeout,HornType ht)
		{
			if(ht==HornType.Horn1)
			{
				if(DateTime.Now.Subtract(hornSoundTime).TotalSeconds>timeout)
				{
					hornSoundTime = DateTime.Now;
					PlaySound(hornSound);
				}
			}
			else
				if(ht==HornType.Horn2)
			{
				PlayHorn2(timeout);
			}
		}

		public void PlayHorn2(int timeout)
		{
			if(DateTime.Now.Subtract(hornSoundTime2).TotalSeconds>timeout)
			{
				hornSoundTime2 = DateTime.Now;
				PlaySound(hornSound2);
			}
		}

		public void Release()
		{
			// The static pool reference is kept after release; the next constructor replaces it
			// with a new pool.
			if(pool!=null)
				pool.Release();
		}

		static SoundPool pool;


		static int streamId;
	}
}
