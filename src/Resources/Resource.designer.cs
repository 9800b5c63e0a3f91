#pragma warning disable 1591

namespace ElectroTarget
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7F070000
			public const int Round1 = 2131165184;
			
			// aapt resource value: 0x7F070001
			public const int Round2 = 2131165185;
			
			// aapt resource value: 0x7F070002
			public const int Round3 = 2131165186;
			
			// aapt resource value: 0x7F070003
			public const int Round4 = 2131165187;
			
			// aapt resource value: 0x7F070004
			public const int Round5 = 2131165188;
			
			// aapt resource value: 0x7F070005
			public const int a10 = 2131165189;
			
			// aapt resource value: 0x7F070006
			public const int a20 = 2131165190;
			
			// aapt resource value: 0x7F070007
			public const int a30 = 2131165191;
			
			// aapt resource value: 0x7F070008
			public const int a40 = 2131165192;
			
			// aapt resource value: 0x7F070009
			public const int bakphot0 = 2131165193;
			
			// aapt resource value: 0x7F07000A
			public const int bakphot1 = 2131165194;
			
			// aapt resource value: 0x7F07000B
			public const int bakphot2 = 2131165195;
			
			// aapt resource value: 0x7F07000C
			public const int bakphot3 = 2131165196;
			
			// aapt resource value: 0x7F07000D
			public const int bakphot4 = 2131165197;
			
			// aapt resource value: 0x7F07000E
			public const int border_style = 2131165198;
			
			// aapt resource value: 0x7F07000F
			public const int plotview1 = 2131165199;
			
			// aapt resource value: 0x7F070010
			public const int plotview3 = 2131165200;
			
			// aapt resource value: 0x7F070011
			public const int plotview5 = 2131165201;
			
			// aapt resource value: 0x7F070012
			public const int plotview7 = 2131165202;
			
			// aapt resource value: 0x7F070013
			public const int plotview9 = 2131165203;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7F080000
			public const int Redvalue = 2131230720;
			
			// aapt resource value: 0x7F080001
			public const int TR1 = 2131230721;
			
			// aapt resource value: 0x7F080002
			public const int TR2 = 2131230722;
			
			// aapt resource value: 0x7F080003
			public const int TR6 = 2131230723;
			
			// aapt resource value: 0x7F080004
			public const int TXT_Duobeh = 2131230724;
			
			// aapt resource value: 0x7F080005
			public const int TXT_Total = 2131230725;
			
			// aapt resource value: 0x7F080006
			public const int btnPistol = 2131230726;
			
			// aapt resource value: 0x7F080007
			public const int btnPistolV = 2131230727;
			
			// aapt resource value: 0x7F080008
			public const int btnRifle = 2131230728;
			
			// aapt resource value: 0x7F080009
			public const int btnRifleV = 2131230729;
			
			// aapt resource value: 0x7F08000A
			public const int data_list_view = 2131230730;
			
			// aapt resource value: 0x7F08000B
			public const int fab = 2131230731;
			
			// aapt resource value: 0x7F08000C
			public const int fab00 = 2131230732;
			
			// aapt resource value: 0x7F08000D
			public const int fab1 = 2131230733;
			
			// aapt resource value: 0x7F08000E
			public const int fab11 = 2131230734;
			
			// aapt resource value: 0x7F08000F
			public const int fab2 = 2131230735;
			
			// aapt resource value: 0x7F080010
			public const int listView1_Send1_V = 2131230736;
			
			// aapt resource value: 0x7F080011
			public const int listViewData = 2131230737;
			
			// aapt resource value: 0x7F080012
			public const int percent = 2131230738;
			
			// aapt resource value: 0x7F080013
			public const int plotView = 2131230739;
			
			// aapt resource value: 0x7F080014
			public const int plotView1 = 2131230740;
			
			// aapt resource value: 0x7F080015
			public const int plotViewswitch2 = 2131230741;
			
			// aapt resource value: 0x7F080016
			public const int rowId = 2131230742;
			
			// aapt resource value: 0x7F080017
			public const int rowScore = 2131230743;
			
			// aapt resource value: 0x7F080018
			public const int rowTime = 2131230744;
			
			// aapt resource value: 0x7F080019
			public const int score = 2131230745;
			
			// aapt resource value: 0x7F08001A
			public const int score1 = 2131230746;
			
			// aapt resource value: 0x7F08001B
			public const int seekBar1 = 2131230747;
			
			// aapt resource value: 0x7F08001C
			public const int seekBarZoom = 2131230748;
			
			// aapt resource value: 0x7F08001D
			public const int seekb3 = 2131230749;
			
			// aapt resource value: 0x7F08001E
			public const int seekzoom = 2131230750;
			
			// aapt resource value: 0x7F08001F
			public const int setB = 2131230751;
			
			// aapt resource value: 0x7F080020
			public const int setLen = 2131230752;
			
			// aapt resource value: 0x7F080021
			public const int setShots = 2131230753;
			
			// aapt resource value: 0x7F080022
			public const int setidtBattery = 2131230754;
			
			// aapt resource value: 0x7F080023
			public const int setidtT0 = 2131230755;
			
			// aapt resource value: 0x7F080024
			public const int setidtT1 = 2131230756;
			
			// aapt resource value: 0x7F080025
			public const int setidtX = 2131230757;
			
			// aapt resource value: 0x7F080026
			public const int setidtY = 2131230758;
			
			// aapt resource value: 0x7F080027
			public const int setshot = 2131230759;
			
			// aapt resource value: 0x7F080028
			public const int settime = 2131230760;
			
			// aapt resource value: 0x7F080029
			public const int shotLimit = 2131230761;
			
			// aapt resource value: 0x7F08002A
			public const int timeLimitMinutes = 2131230762;
			
			// aapt resource value: 0x7F08002B
			public const int txBBB = 2131230763;
			
			// aapt resource value: 0x7F08002C
			public const int txH = 2131230764;
			
			// aapt resource value: 0x7F08002D
			public const int txV = 2131230765;
			
			// aapt resource value: 0x7F08002E
			public const int voltage = 2131230766;
			
			// aapt resource value: 0x7F08002F
			public const int warmupTimeMinutes = 2131230767;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7F0B0000
			public const int Send1_V = 2131427328;
			
			// aapt resource value: 0x7F0B0001
			public const int activity_main = 2131427329;
			
			// aapt resource value: 0x7F0B0002
			public const int activity_send_main = 2131427330;
			
			// aapt resource value: 0x7F0B0003
			public const int sendactivity = 2131427331;
			
			// aapt resource value: 0x7F0B0004
			public const int shot_row = 2131427332;
			
			// aapt resource value: 0x7F0B0005
			public const int test_file = 2131427333;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Raw
		{
			
			// aapt resource value: 0x7F0F0000
			public const int Rifleshot = 2131689472;
			
			// aapt resource value: 0x7F0F0001
			public const int _554unit = 2131689473;
			
			// aapt resource value: 0x7F0F0002
			public const int shot1 = 2131689474;
			
			// aapt resource value: 0x7F0F0003
			public const int shot2 = 2131689475;
			
			// aapt resource value: 0x7F0F0004
			public const int shot3 = 2131689476;
			
			// aapt resource value: 0x7F0F0005
			public const int shot4 = 2131689477;
			
			// aapt resource value: 0x7F0F0006
			public const int shot_sound = 2131689478;
			
			// aapt resource value: 0x7F0F0007
			public const int shot_sound2 = 2131689479;
			
			// aapt resource value: 0x7F0F0008
			public const int shot_sound3 = 2131689480;
			
			// aapt resource value: 0x7F0F0009
			public const int shot_sound4 = 2131689481;
			
			// aapt resource value: 0x7F0F000A
			public const int shotsingleaudio = 2131689482;
			
			// aapt resource value: 0x7F0F000B
			public const int sound1 = 2131689483;
			
			// aapt resource value: 0x7F0F000C
			public const int sound2 = 2131689484;
			
			// aapt resource value: 0x7F0F000D
			public const int sound3 = 2131689485;
			
			// aapt resource value: 0x7F0F000E
			public const int sound4 = 2131689486;
			
			// aapt resource value: 0x7F0F000F
			public const int wallgun = 2131689487;
			
			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw()
			{
			}
		}
	}
}
#pragma warning restore 1591
