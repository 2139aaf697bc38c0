#pragma warning disable 1591

namespace CarsApp
{
	/// <summary>
	///  Simplified version. Actual version is Code Generated
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{

		static Resource()
		{
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public Resource()
		{
		}

		public class Raw
		{

			public const int beep_simple_10 = 2130968576;
			public const int bounce_boing_60 = 2130968577;
			public const int bwv_impact_crash_04 = 2130968578;
			public const int bwv_semi_truck_horn_01 = 2130968579;
			public const int car_horn02 = 2130968580;
			public const int carnival_game_win_ding_03 = 2130968581;
			public const int dragster_rev_05 = 2130968582;
			public const int fdn_crash_vehicle_small_21 = 2130968583;
			public const int gadget_interface_07 = 2130968584;
			public const int gadget_interface_16 = 2130968585;
			public const int goowing03 = 2130968586;
			public const int goowing04 = 2130968587;
			public const int laser_gun_short_blast_05b = 2130968588;
			public const int phwoop01 = 2130968589;
			public const int phwoop07 = 2130968590;
			public const int powerup_bubble_05 = 2130968591;
			public const int powerup_bubble_13 = 2130968592;
			public const int powerup_recharge_02 = 2130968593;
			public const int powerup_summon_strike_02 = 2130968594;
			public const int powerup_summon_strike_03 = 2130968595;
			public const int small_crash_09 = 2130968596;
			public const int success = 2130968597;
			public const int tire_skid_pavement01 = 2130968598;
			public const int tire_skid_pavement03 = 2130968599;

			static Raw()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Raw()
			{
			}
		}
	}
}
#pragma warning restore 1591
