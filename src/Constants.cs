/// <summary>
/// Holds shared game values as static arrays and compile-time constants: consumable pack sizes and
/// prices, store product identifiers with the amounts and prices for each, achievement and
/// leaderboard identifiers with their rewards, ad and service keys, store and social links, scene
/// names, mission failure messages and the intro briefing. Nothing here computes; other classes
/// read the members by name. Members of a group are linked only by matching array index or by the
/// number or stem in their names, so adding or changing an item means editing every member of its
/// group.
/// </summary>
public class Constants{
	/// <summary>
	/// Pack sizes pair by index with grenadePacksPrice: 3 grenades for 1500, 5 for 2750, 10 for
	/// 4000; these arrays are static fields rather than constants, so any code can overwrite their
	/// entries at runtime.
	/// </summary>
	public static int[] grenadePacks=new int[]{3,5,10};
	public static int[] grenadePacksPrice=new int[]{1500,2750,4000};
	/// <summary>
	/// Pairs by index with medicalKitPacksPrice: 1 kit for 1500, 3 for 3600 (1200 each), 5 for 5000
	/// (1000 each).
	/// </summary>
	public static int[] medicalKitPacks=new int[]{1,3,5};
	public static int[] medicalKitPacksPrice=new int[]{1500,3600,5000};
	/// <summary>
	/// Equals medicalKitPacksPrice[0], the one-kit pack price.
	/// </summary>
	public static int medicalKitSinglePrice=1500;

	/// <summary>
	/// Pairs by index with timeFreezerPacksPrice: 2 for 10, 5 for 15, 10 for 25.
	/// </summary>
	public static int[] timeFreezerPacks=new int[]{2,5,10};
	public static int[] timeFreezerPacksPrice=new int[]{10,15,25};
	
	/// <summary>
	/// Four ascending shield prices, from 1000 to 4000.
	/// </summary>
	public static int[] sheildPrices=new int[]{1000,1800,3000,4000};


	public static int rewardedCashAmount=500;


	public static string iOS7AppStoreURLFormat = "itms-apps://itunes.apple.com/app/idYOUR_APP_STORE_ID";
	public static string iOSAppStoreURLFormat = "https://itunes.apple.com/us/app/mountain-sniper-3d-frozen/idYOUR_APP_STORE_ID?ls=1&mt=8";
	
	public const string INAPP_KEY = "YOUR_INAPP_BILLING_RSA_KEY";// Your In-App billing RSA Key
	public const string INAPP_CURRENCY = "USD";//Currency of In-App Purchases
	
	/// <summary>
	/// Store product identifiers; PACKAGE_n is tied to its PACKAGE_n_AMOUNT or item fields and to
	/// PACKAGE_n_PRICE only by the shared number n, so renumbering one means renumbering all three.
	/// </summary>
	public const string PACKAGE_1 = "com.brilaro.hero.swat.cashpackage1";
	public const string PACKAGE_2 = "com.brilaro.hero.swat.cashpackage2";
	public const string PACKAGE_3 = "com.brilaro.hero.swat.cashpackage3";
	public const string PACKAGE_4 = "com.brilaro.hero.swat.cashpackage4";
	public const string PACKAGE_5 = "com.brilaro.hero.swat.cashpackage5";
	public const string PACKAGE_6 = "com.brilaro.cop.simulator.vgppackage";
	 
	 public const string PACKAGE_7 = "com.brilaro.mos.gold36";
	 public const string PACKAGE_8 = "com.brilaro.mos.gold64";
	 public const string PACKAGE_9 = "com.brilaro.mos.gold140";
	 public const string PACKAGE_10 = "com.brilaro.mos.gold300";
		
	
	
	 public const string PACKAGE_11 = "com.mos.vgp6.100kcash";
     public const string PACKAGE_12 = "com.mos.vgp7.200gold";
	 public const string PACKAGE_13 = "com.mos.vgp8.cashgoldbundle";
	
	
	 public const string PACKAGE_14="com.mos.vgp1.weaponbundle1";
	 public const string PACKAGE_15="com.mos.vgp2.weaponbundle2";	
     public const string PACKAGE_16="com.mos.vgp3.weaponbundle3";
	 public const string PACKAGE_17="com.mos.vgp4.weaponbundle4"	;
     public const string PACKAGE_18="com.mos.vgp5.weaponbundle5";
	
	//Expandable Amounts
	   public const int TIME_TO_SHOW_AD=15;
	 /// <summary>
	 /// Cash granted by packages 1 to 5, rising from 1400 to 42000 while the price rises from 99 to
	 /// 999.
	 /// </summary>
	 public const int PACKAGE_1_AMOUNT=1400;
	 public const int PACKAGE_2_AMOUNT=5200;
	 public const int PACKAGE_3_AMOUNT=12500;
	 public const int PACKAGE_4_AMOUNT=25000;
	 public const int PACKAGE_5_AMOUNT=42000;
	 public const int PACKAGE_6_AMOUNT=10;
	
	 /// <summary>
	 /// Packages 7 to 10 grant 36, 64, 140 and 300, the same numbers that end their product
	 /// identifiers.
	 /// </summary>
	 public const int PACKAGE_7_AMOUNT = 36;
	 public const int PACKAGE_8_AMOUNT = 64;
	 public const int PACKAGE_9_AMOUNT = 140;
	 public const int PACKAGE_10_AMOUNT = 300;
	
	 public const int PACKAGE_11_AMOUNT = 100000;
	 public const int PACKAGE_12_AMOUNT = 200;
	 /// <summary>
	 /// Package 13 grants both package 11's 100000 and package 12's 200 for 999, against 1298 for
	 /// buying 11 and 12 apart.
	 /// </summary>
	 public const int PACKAGE_13_AMOUNT_1 = 100000;
	 public const int PACKAGE_13_AMOUNT_2 = 200;
	
	 /// <summary>
	 /// Packages 14 to 18 carry several values apiece, split by item (weapon, medkit, armor,
	 /// freezer, grenade), instead of one AMOUNT field.
	 /// </summary>
	 public const int PACKAGE_14_WEAPON_1=3;
	 public const int PACKAGE_14_WEAPON_2=6;
	 public const int PACKAGE_14_MEDKIT=2;
	 public const int PACKAGE_14_ARMOR=3;
	 public const int PACKAGE_14_FREEZER=5;
	 public const int PACKAGE_15_WEAPON_1=4;
	 public const int PACKAGE_15_WEAPON_2=8;
	 public const int PACKAGE_15_MEDKIT=5;
	 public const int PACKAGE_15_ARMOR=4;
	 public const int PACKAGE_15_FREEZER=10;
	 public const int PACKAGE_16_WEAPON=4;
	 public const int PACKAGE_16_GRENADE=10;
	 public const int PACKAGE_17_WEAPON=8;
	 public const int PACKAGE_17_GRENADE=10;
	 public const int PACKAGE_18_WEAPON=7;
	 public const int PACKAGE_18_GRENADE=10;
	 /// <summary>
	 /// Prices for packages 1 to 18, matched to them only by the number in the name.
	 /// </summary>
	 public const int PACKAGE_1_PRICE=99;
	 public const int PACKAGE_2_PRICE=299;
	 public const int PACKAGE_3_PRICE=499;
	 public const int PACKAGE_4_PRICE=699;
	 public const int PACKAGE_5_PRICE=999;
	 public const int PACKAGE_6_PRICE=99;
	
	 public const int PACKAGE_7_PRICE = 299;
	 public const int PACKAGE_8_PRICE = 499;
	 public const int PACKAGE_9_PRICE = 999;
	 public const int PACKAGE_10_PRICE = 1999;
	
	 public const int PACKAGE_11_PRICE = 799;
	 public const int PACKAGE_12_PRICE = 499;
	
	 public const int PACKAGE_13_PRICE = 999;
	
	 public const int PACKAGE_14_PRICE=499;
	
	 public const int PACKAGE_15_PRICE=699;
	 public const int PACKAGE_16_PRICE=199;
	 public const int PACKAGE_17_PRICE=199;
	 public const int PACKAGE_18_PRICE=99;
	
	 public const int PACKAGE_REMOVEADD_PRICE=99;
	
	
	/// <summary>
	/// Achievement identifiers; each has a reward constant below with the same stem, four of them
	/// with COMPLETED inserted before REWARD.
	/// </summary>
	public const string ACIDFBFAN="YOUR_ACHIEVEMENT_ID_FBFAN";
	public const string ACIDSUPPORTER="YOUR_ACHIEVEMENT_ID_SUPPORTER";
	public const string ACIDTWITTERANNOUNCER="YOUR_ACHIEVEMENT_ID_TWITTERANNOUNCER";
	public const string ACIDAPPRENTICE="YOUR_ACHIEVEMENT_ID_APPRENTICE";
	public const string ACIDKILLER="YOUR_ACHIEVEMENT_ID_KILLER";
	public const string ACIDHUNTER="YOUR_ACHIEVEMENT_ID_HUNTER";
	public const string ACIDDESTROYER="YOUR_ACHIEVEMENT_ID_DESTROYER";
	public const string ACIDIMMORTAL="YOUR_ACHIEVEMENT_ID_IMMORTAL";
	public const string ACIDEXPLORER="YOUR_ACHIEVEMENT_ID_EXPLORER";
	public const string ACIDBUYER="YOUR_ACHIEVEMENT_ID_BUYER";
	public const string ACIDCOLLECTOR="YOUR_ACHIEVEMENT_ID_COLLECTOR";
	public const string ACIDSNIPER="YOUR_ACHIEVEMENT_ID_SNIPER";
	public const string ACIDGUNNER="YOUR_ACHIEVEMENT_ID_GUNNER";
	public const string ACIDPOWERFUL="YOUR_ACHIEVEMENT_ID_POWERFUL";
	public const string ACIDHEADHUNTER="YOUR_ACHIEVEMENT_ID_HEADHUNTER";
	public const string ACIDBLOWER="YOUR_ACHIEVEMENT_ID_BLOWER";
	public const string ACIDSARVIOUR="YOUR_ACHIEVEMENT_ID_SARVIOUR";
	public const string ACIDPUNISHER="YOUR_ACHIEVEMENT_ID_PUNISHER";
	public const string ACIDMANOFMEANS="YOUR_ACHIEVEMENT_ID_MANOFMEANS";
	public const string LIDMASTERSLAYER="YOUR_LEADERBOARD_ID_MASTERSLAYER";
	
	//Ads
	public const string Android_UnityAds_ZoneID = "rewardedVideoZone";
     public const string INTERSTITIAL_ID_ANDROID="YOUR_INTERSTITIAL_ID_ANDROID";
     public const string VIDEO_ADD_ID_ANDROID="YOUR_VIDEO_AD_ID_ANDROID";
     public const string BANNER_ID_ANDROID="YOUR_BANNER_ID_ANDROID";
     public const string INTERSTITIAL_ID_IOS="YOUR_INTERSTITIAL_ID_IOS";
     public const string BANNER_ID_IOS="YOUR_BANNER_ID_IOS";
     public const string PUBLISHER_ID="YOUR_PUBLISHER_ID";

	//playhaven
	public const string BUNDLE_ID = "com.brilaro.hero.swat";
	public const string GAME_NAME = "com.brilaro.hero.swat";
	public const string AndroidAppTokenPlayHaven = "YOUR_PLAYHAVEN_ANDROID_TOKEN";
	public const string AndroidAppSecretPlayHaven = "YOUR_PLAYHAVEN_ANDROID_SECRET";
	
	public const string iOSAppTokenPlayHaven = "YOUR_PLAYHAVEN_IOS_TOKEN";
	public const string iOSAppSecretPlayHaven = "YOUR_PLAYHAVEN_IOS_SECRET";
	
	public const string AMAZON_MOREGAMES_LINK = "amzn://apps/android?s=com.brilaro";
	public const string FACEBOOK_LINK = "http://www.facebook.com/examplegamestudio";
	public const string TWITTER_LINK = "http://www.twitter.com/Brilaro";
	public const string AMAZON_RATEUS_LINK = "amzn://apps/android?p=com.brilaro.hero.swat";
	public const string ANDROID_RATEUS_LINK = "https://play.google.com/store/apps/details?id=com.brilaro.hero.swat";
	
	public const int COINSTOSKIPLEVEL=50;
	public const int LEVELCOMPLETEREWARD=30;
	/// <summary>
	/// Episodes 1 and 2 load the same scene, as do episodes 3 and 4; the fields are declared in 4,
	/// 1, 3, 2 order.
	/// </summary>
	public const string SCENE_EPISODE4="cop_simulator_01";
	public const string SCENE_EPISODE1="SubWay";
	public const string SCENE_EPISODE3="cop_simulator_01";
	public const string SCENE_EPISODE2="SubWay";
	public const string SCENE_MENU="MenusScene";
	
	
	/// <summary>
	/// Failure reasons as shown to the player; each is a const, so the text is compiled into every
	/// place that reads it.
	/// </summary>
	public const string MISSION_FAIL_TIMEUP="Time's up";
	public const string MISSION_FAIL_BOMB_EXPLODED="Bomb Exploded";
	public const string MISSION_FAIL_CIVILAN_DEAD="Failed to save civilian";
	public const string MISSION_FAIL_ATTACKEDBYENEMY="Attacked by enemy";
	public const string MISSION_FAIL_PLAYERDEAD="You could not survive";
	public const string MISSION_FAIL_ENEMYESCAPED="Enemies managed to escape";
	/// <summary>
	/// The briefing is split into three strings named START, MID and END.
	/// </summary>
	public const string INTRO_START="Welcome to the Frozen Frontier soldier! I'm Major Rick Stone and I will give you a briefing about your mission.";
	public const string INTRO_MID="Konard glacier is a disputed territory between us and the neighbouring country. We have confirmed intelligence reports that enemy has fortified its position in a far off but strategically sensitive area of the glacier.";
	public const string INTRO_END="Your mission is to penetrate the area. Destroy enemy supply line, communication channels  and military installations. Remember once you cross the enemy lines you are on your own. Best of luck.";
											 									
	public const int totalLevels=15;
	/// <summary>
	/// One reward per achievement identifier above, 19 of each, from 5 for APPRENTICE and KILLER up
	/// to 50 for IMMORTAL and HEADHUNTER.
	/// </summary>
	public const int ACIDFBFANCOMPLETEDREWARD=10;
	public const int ACIDSUPPORTERCOMPLETEDREWARD=10;
	public const int ACIDTWITTERANNOUNCERCOMPLETEDREWARD=10;
	public const int ACIDAPPRENTICEREWARD=5;
	public const int ACIDKILLERREWARD=5;
	public const int ACIDHUNTERREWARD=10;
	public const int ACIDDESTROYERREWARD=20;
	public const int ACIDIMMORTALREWARD=50;
	public const int ACIDEXPLORERREWARD=10;
	public const int ACIDBUYERREWARD=25;
	public const int ACIDCOLLECTORREWARD=25;
	public const int ACIDSNIPERREWARD=15;
	public const int ACIDGUNNERREWARD=15;
	public const int ACIDPOWERFULREWARD=15;
	public const int ACIDHEADHUNTERREWARD=50;
	public const int ACIDBLOWERREWARD=10;
	public const int ACIDSARVIOURREWARD=10;
	public const int ACIDPUNISHERREWARD=10;
	public const int ACIDMANOFMEANSCOMPLETEDREWARD=15;
}
