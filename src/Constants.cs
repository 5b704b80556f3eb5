/*
 * Keeps the game's shared progress in static fields (coins, score, twisters, level indices,
 * volumes, achievement slots) and moves it to and from PlayerPrefs and SecurePlayerPrefs. Start
 * runs the load sequence: Paint copies each car's saved stats into the Car under sc.cars, then the
 * wallet is read, first-run values are seeded, power-up counts and volumes are loaded, and three
 * achievement slots are filled. The static coin and twister helpers persist each change as it
 * happens, while SaveAll flushes on quit. Update keeps the on-screen coin and twister labels
 * matched to the static counts every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class Constants : MonoBehaviour
{
	//game url link and score properties
	public static string gameURL;
	/// <summary>
	/// Stored in SecurePlayerPrefs under "score"; it is loaded in Start and written back only by
	/// SaveAll.
	/// </summary>
	public static int score;
	public static int coinValue=1;
	/// <summary>
	/// Wallet balance, loaded in Start and rewritten to SecurePlayerPrefs by every helper in this
	/// class that changes it.
	/// </summary>
	public static int coins;
	public static int currentScoreValue=0;
	/// <summary>
	/// Start replaces this with 3 on the first run or with the saved "twisters" value otherwise, so
	/// the initializer only holds before Start runs.
	/// </summary>
	public static int numberOfTwisters=5;
	public static int currentPlayingLevel=0;
	public static int currentLevel=0;

	public static bool startMeasuringTime=false;

	public Transform carContainer;
	Car[] cars;

	public TextMesh txtNumberOfcoins;
	public TextMesh txtNumberOfcoinsChild;
	public TextMesh txtNumberOfTwisters;
	public TextMesh txtNumberOfTwistersChild;
	public Transform levelObjectContainer;

	public SelectCar sc;

	public static int idOfLastUnlockedCar=0;
	public static int setSkin=0;

	//leaderboard ids, indexes and number of awards
	public static int facebookLeaderboardID=3;
	public static int allTimeLeaderboardID=1;
	public static int thisWeekLeaderboardID=2;
	public static int selectedFirstIndex=0;
	public static int selectedSecondIndex=4;
	public static int facebookLikeAward=250;
	public static int tweeterFollowAward=250;
	public static int shareOnFacebook=30;
	public static int[] levelRankAward={20,18,16,14,12,10,8}; 

	private int isFirstTime;

	public static bool dontPlay=true;

	//facebook achievements objects held in progress (1st, 2nd, 3rd) and when they are done (1st, 2nd, 3rd in order)
	public static AchievementStaticObject[] achievementsToSolve=new AchievementStaticObject[3];
	public static AchievementStaticObject[] solvedAchievements=new AchievementStaticObject[3];
	
	//groups of facebook achievements 
	public GameObject groupOfAchievements0;
	public GameObject groupOfAchievements1;
	public GameObject groupOfAchievements2;
	public GameObject groupOfAchievements3;


	public static bool showRotateButtons=false;



	//all sounds in game
	public List<AudioSource> music;
	public static float musicVolume;
	public static float soundsVolume;

	//all names that player can have
	string[] arrayOfPlayersNames={"Player 1","Player 2","Player 3","Player 4"};



	//hide rotate buttons
	void OnEnable()
	{
		// Runs on every enable, not only at load, so the flag is cleared again whenever the object
		// is re-enabled.
		showRotateButtons=false;
	}

	// Use this for initialization
	void Start()
	{
		//load saved properties of all cars
		Paint ();

		// Paint has already run before these reads, so its labels show the counts held before
		// loading; Update rewrites them on the next frame because the text then differs.
		coins = SecurePlayerPrefs.GetInt ("coins");
		score = SecurePlayerPrefs.GetInt ("score");

		// A missing key reads as 0, which marks the first run; the flag is set to 1 right after
		// seeding, so the starting coins and twisters are given once.
		int startNotw=PlayerPrefs.GetInt("startnotw");

		//give 3 rotates and starting coins when player is playing for the first time
		if(startNotw==0)
		{
			numberOfTwisters=3;
			coins=120;
			// Persists the seeded 120 coins and 3 twisters so the next start finds them under the
			// secure keys.
			SaveCoinsValue();
			PlayerPrefs.SetInt("startnotw",1);
		}
		else numberOfTwisters=SecurePlayerPrefs.GetInt("twisters");

		//setup preferences
		if(PlayerPrefs.GetInt("passPU")==0)
		{
			// passPU works like startnotw: it reads 0 until this block writes it, so the power-up
			// counts and volume defaults are seeded only once.
			PlayerPrefs.SetInt("passPU",1);
			PlayerPrefs.SetInt("bombNumb",3);
			PlayerPrefs.SetInt("missleNumb",3);
			PlayerPrefs.SetInt("oilNumb",3);
			PlayerPrefs.SetInt("nitroNumb",3);
			PlayerPrefs.SetInt("magnetoNumb",1);
			
			PlayerPrefs.SetFloat("musicVolume",0.5f);
			PlayerPrefs.SetFloat("soundVolume",1.0f);
		}

		//load prefferences
		Bomb.count= PlayerPrefs.GetInt("bombNumb");
		Missle.count= PlayerPrefs.GetInt("missleNumb");
		Oil.count= PlayerPrefs.GetInt("oilNumb");
		Nitro.count= PlayerPrefs.GetInt("nitroNumb");
		Magneto.count= PlayerPrefs.GetInt("magnetoNumb");

		// The second argument is used only when a key is absent; after the seeding above, both
		// keys normally exist.
		musicVolume= PlayerPrefs.GetFloat("musicVolume", 0.5f);
		soundsVolume= PlayerPrefs.GetFloat("soundVolume", 1.0f);

		// Going through the setters applies the volumes to the AudioSources, clamps them to 0..1 and
		// writes them back to PlayerPrefs.
		SetMusicVolume(musicVolume);
		SetSoundsVolume(soundsVolume);

		// On the first start the flags are copied from each car prefab in scene order.
		if(!PlayerPrefs.HasKey("isBilable0"))
		{
			// The presence of isBilable0 stands for the whole set; the index i matches the key
			// suffix Paint reads for the same car.
			for(int i=0;i<sc.cars.Length;i++)
			{
				int val=0;
				if(sc.cars[i].GetChild(0).GetComponent<Car>().isBilable)val=1;
				SecurePlayerPrefs.SetInt("isBilable"+i.ToString(),val);
			}
		}


		//setup player name randomly if no exists
		string name= PlayerPrefs.GetString("players_name");
		// PlayerPrefs returns an empty string for a missing key, so the length test covers a
		// player who has no name yet.
		if (name == null || name.Length == 0)
		{
			System.Random rnd=new System.Random();
			// Next excludes its upper bound, so the index runs from 0 to 3 over the four names.
			PlayerPrefs.SetString("players_name",arrayOfPlayersNames[rnd.Next(0,arrayOfPlayersNames.Length)]);
		}
		
		//fill tables with uncompleted achievements
		FillTableOfToDoAchievements();
	}

	//show coins and twisters and load saved car properties
	public void Paint()
	{
		// The label and its child TextMesh always get the same value; Update maintains the same
		// pair.
		txtNumberOfcoins.text=coins.ToString();
		txtNumberOfcoinsChild.text=coins.ToString();
		
		txtNumberOfTwisters.text=numberOfTwisters.ToString();
		txtNumberOfTwistersChild.text=numberOfTwisters.ToString();
		
		for(int i=0;i<sc.cars.Length;i++)
		{
			// Each entry in sc.cars is a holder whose first child carries the Car; the loop index
			// is the key suffix SaveCar uses for that car.
			Car carToBeSaved=sc.cars[i].GetChild(0).GetComponent<Car>();
			
			// A stored default velocity of 0, which is also what a missing key returns, counts as
			// never saved: the prefab's current stats become its defaults, and its lock and skin
			// flags stay as set on the prefab. On a fresh install every car takes this branch.
			if(PlayerPrefs.GetFloat("carVelocityDefault"+i.ToString())==0)
			{
				carToBeSaved.velocityDefault=carToBeSaved.maxVelocity;
				carToBeSaved.jumpPowerDefault=carToBeSaved.jump_power;
				carToBeSaved.accelerationDefault=carToBeSaved.acceleration;
				carToBeSaved.rotateSpeedDefault=carToBeSaved.rotate_speed;
			}
			else
			{
				carToBeSaved.velocityDefault=PlayerPrefs.GetFloat("carVelocityDefault"+i.ToString());
				carToBeSaved.jumpPowerDefault=PlayerPrefs.GetFloat("carJumpPowerDefault"+i.ToString());
				carToBeSaved.accelerationDefault=PlayerPrefs.GetFloat("carAccelerationDefault"+i.ToString());
				carToBeSaved.rotateSpeedDefault=PlayerPrefs.GetFloat("carRotateSpeedDefault"+i.ToString());
				
				// Current stats are read from keys separate from the defaults, so after SaveCar a
				// car's current values and its defaults can differ.
				carToBeSaved.maxVelocity=PlayerPrefs.GetFloat("carVelocity"+i.ToString());
				carToBeSaved.jump_power=PlayerPrefs.GetFloat("carJumpPower"+i.ToString());
				carToBeSaved.acceleration=PlayerPrefs.GetFloat("carAcceleration"+i.ToString());
				carToBeSaved.rotate_speed=PlayerPrefs.GetFloat("carRotateSpeed"+i.ToString());
				
				if(SecurePlayerPrefs.GetInt("isCarLocked"+i.ToString())==0) carToBeSaved.isCarLocked=false;
				else carToBeSaved.isCarLocked=true;

				if(SecurePlayerPrefs.GetInt("isBilable"+i.ToString())==0) carToBeSaved.isBilable=false;
				else carToBeSaved.isBilable=true;
				
				// Skin 1 is forced unlocked, matching SaveCar, which always writes 1 for it.
				carToBeSaved.isSkin1Unlocked=true;
				if(PlayerPrefs.GetInt("isSkin2Unlocked"+i.ToString())==0) carToBeSaved.isSkin2Unlocked=false;
				else carToBeSaved.isSkin2Unlocked=true;
				
				if(PlayerPrefs.GetInt("isSkin3Unlocked"+i.ToString())==0) carToBeSaved.isSkin3Unlocked=false;
				else carToBeSaved.isSkin3Unlocked=true;
				
				if(PlayerPrefs.GetInt("isSkin1Set"+i.ToString())==0) carToBeSaved.setSkin1=false;
				else carToBeSaved.setSkin1=true;
				
				if(PlayerPrefs.GetInt("isSkin2Set"+i.ToString())==0) carToBeSaved.setSkin2=false;
				else carToBeSaved.setSkin2=true;
				
				
				if(PlayerPrefs.GetInt("isSkin3Set"+i.ToString())==0) carToBeSaved.setSkin3=false;
				else carToBeSaved.setSkin3=true;
			}
		}
	}


	public void FillTableOfToDoAchievements()
	{

		//clear
		achievementsToSolve=new AchievementStaticObject[3];

		//FILL TABLE
		achievementsToSolve[0]=returnFromGroup0();
		achievementsToSolve[1]=returnFromGroup1();
		achievementsToSolve[2]=returnFromGroup2();


		//ALWAYS HAVE SOMETHING TO DO
		if(achievementsToSolve[0]==null)achievementsToSolve[0]=returnFromGroup3();
		if(achievementsToSolve[1]==null)achievementsToSolve[1]=returnFromGroup3();
		if(achievementsToSolve[2]==null)achievementsToSolve[2]=returnFromGroup3();
	}

	/// <summary>
	/// Returns the first child achievement, in GetComponentsInChildren order, that is neither
	/// unlocked nor already taken, and marks it taken as a side effect. It returns null when none
	/// qualifies. The methods for groups 1 to 3 repeat this over their own containers.
	/// </summary>
	public AchievementStaticObject returnFromGroup0()
	{
		AchievementStaticObject[] stats=groupOfAchievements0.GetComponentsInChildren<AchievementStaticObject>();
			for(int i=0;i<stats.Length;i++)
					{
						if(!(stats[i].isUnlocked) && !(stats[i].isInsertedInGroup))
						{
							stats[i].isInsertedInGroup=true;
							return stats[i];
						}
					}
		return null;
	}

	public AchievementStaticObject returnFromGroup1()
	{

		AchievementStaticObject[] stats=groupOfAchievements1.GetComponentsInChildren<AchievementStaticObject>();
		for(int i=0;i<stats.Length;i++)
		{
			if(!(stats[i].isUnlocked) && !(stats[i].isInsertedInGroup))
			{
				stats[i].isInsertedInGroup=true;
				return stats[i];
			}
		}
		return null;
		
	}

	public AchievementStaticObject returnFromGroup2()
	{
		AchievementStaticObject[] stats=groupOfAchievements2.GetComponentsInChildren<AchievementStaticObject>();
			for(int i=0;i<stats.Length;i++)
					{
						if(!(stats[i].isUnlocked) && !(stats[i].isInsertedInGroup))
						{
							stats[i].isInsertedInGroup=true;
							return stats[i];
						}
					}
		return null;
	}

	public AchievementStaticObject returnFromGroup3()
	{
		AchievementStaticObject[] stats=groupOfAchievements3.GetComponentsInChildren<AchievementStaticObject>();
		for(int i=0;i<stats.Length;i++)
		{
			if(!(stats[i].isUnlocked) && !(stats[i].isInsertedInGroup))
			{
				stats[i].isInsertedInGroup=true;
				return stats[i];
			}
		}
		return null;
		
	}

	/// <summary>
	/// Looks up the achievement by id only in group 3 and stores it in the first empty solved slot.
	/// Nothing changes when all three slots are full or no id matches, and break stops at the first
	/// match even if ids repeat.
	/// </summary>
	public void InsertIntoSolved(int index)
	{
		AchievementStaticObject[] stats=groupOfAchievements3.GetComponentsInChildren<AchievementStaticObject>();
		
		for(int i=0;i<stats.Length;i++)
		{
			if(stats[i].id==index)
			{
				if(solvedAchievements[0]==null)
				{
					solvedAchievements[0]=stats[i];
				}
				else if(solvedAchievements[1]==null)
				{
					solvedAchievements[1]=stats[i];
				}
				else if(solvedAchievements[2]==null)
				{
					solvedAchievements[2]=stats[i];
				}
				break;
			}
		}
	}

	//save car
	public void SaveCar(Car selected,int i)
	{
		// These keys mirror the ones Paint reads with the same index, so i must be the car's
		// position in sc.cars. A saved velocityDefault of 0 makes Paint treat the car as never
		// saved.
		PlayerPrefs.SetFloat("carVelocityDefault"+i.ToString(),selected.velocityDefault);
		PlayerPrefs.SetFloat("carJumpPowerDefault"+i.ToString(),selected.jumpPowerDefault);
		PlayerPrefs.SetFloat("carAccelerationDefault"+i.ToString(),selected.accelerationDefault);
		PlayerPrefs.SetFloat("carRotateSpeedDefault"+i.ToString(),selected.rotateSpeedDefault);
		
		PlayerPrefs.SetFloat("carVelocity"+i.ToString(),selected.maxVelocity);
		PlayerPrefs.SetFloat("carJumpPower"+i.ToString(),selected.jump_power);
		PlayerPrefs.SetFloat("carAcceleration"+i.ToString(),selected.acceleration);
		PlayerPrefs.SetFloat("carRotateSpeed"+i.ToString(),selected.rotate_speed);

		int locked=0;
		if(selected.isCarLocked)locked=1;
		
		// The lock flag goes to SecurePlayerPrefs while the skin and stat values use plain
		// PlayerPrefs; Paint reads each from the matching store.
		SecurePlayerPrefs.SetInt("isCarLocked"+i.ToString(),locked);
		
		PlayerPrefs.SetInt("isSkin1Unlocked"+i.ToString(),1);
		int skin2=0;
		if(selected.isSkin2Unlocked)skin2=1;
		PlayerPrefs.SetInt("isSkin2Unlocked"+i.ToString(),skin2);
		
		int skin3=0;
		if(selected.isSkin3Unlocked)skin3=1;
		PlayerPrefs.SetInt("isSkin3Unlocked"+i.ToString(),skin3);
		
		int setSkin1=0;
		if(selected.setSkin1)setSkin1=1;
		PlayerPrefs.SetInt("isSkin1Set"+i.ToString(),setSkin1);
		
		int setSkin2=0;
		if(selected.setSkin2)setSkin2=1;
		PlayerPrefs.SetInt("isSkin2Set"+i.ToString(),setSkin2);
		
		int setSkin3=0;
		if(selected.setSkin3)setSkin3=1;
		PlayerPrefs.SetInt("isSkin3Set"+i.ToString(),setSkin3);

	}
	
	
	public void SaveAll()
	{

		//save coins, score and twisters
		SecurePlayerPrefs.SetInt("coins",coins);
		SecurePlayerPrefs.SetInt("score",score);
		SecurePlayerPrefs.SetInt("twisters",numberOfTwisters);


		//save all preferences
		PlayerPrefs.Save();
	}

	void OnApplicationQuit()
	{
		// Quitting is the only point in this class where score is written.
		SaveAll();
	}

	// Update is called once per frame
	void Update()
	{

	// Checking the label text every frame lets the labels follow changes made by the static
	// helpers, which hold no label references.
	if(txtNumberOfcoins.text!=coins.ToString())
	{
		txtNumberOfcoins.text=coins.ToString();
		txtNumberOfcoinsChild.text=coins.ToString();
	}
	
	if(txtNumberOfTwisters.text!=numberOfTwisters.ToString())
	{
		txtNumberOfTwisters.text=numberOfTwisters.ToString();
		txtNumberOfTwistersChild.text=numberOfTwisters.ToString();
	}

	}


	/// <summary>
	/// The coins parameter is the level's pickup count and hides the static field, so the wallet
	/// save names Constants.coins explicitly. Each record treats 0 as no record: time and rank keep
	/// the lowest value, picked coins and stars keep the highest.
	/// </summary>
	public static void SaveLevelProperties(int ntime, int rank, int coins, int currentLevel, bool isMission1Done, bool isMission2Done,int numStars)
	{
		//save coins
		SecurePlayerPrefs.SetInt("coins", Constants.coins);


		//store best time (static value), level properties like: time,rank,numStars and coins
		if(PlayerPrefs.GetInt("bestTime"+currentLevel)==0 || PlayerPrefs.GetInt("bestTime"+currentLevel)>ntime )
		{
			// Example: a stored 0 with ntime 75 stores 75; a stored 60 with ntime 75 keeps 60.
			PlayerPrefs.SetInt("bestTime"+currentLevel,ntime);
		}

		if(PlayerPrefs.GetInt("bestRank"+currentLevel)==0 || PlayerPrefs.GetInt("bestRank"+currentLevel)>rank )
		{
			PlayerPrefs.SetInt("bestRank"+currentLevel,rank);

			// Achievement progress 0 to 4 is set only when the rank record improves to 1, so
			// finishing first again on a level already won at rank 1 skips it.
			if(rank==1)
			{
				AchievementUnlock.achievementUnlock.SetProgress(0);
				AchievementUnlock.achievementUnlock.SetProgress(1);
				AchievementUnlock.achievementUnlock.SetProgress(2);
				AchievementUnlock.achievementUnlock.SetProgress(3);
				AchievementUnlock.achievementUnlock.SetProgress(4);
			}
			
		}

		if(PlayerPrefs.GetInt("coinsPicked"+currentLevel)==0 || PlayerPrefs.GetInt("coinsPicked"+currentLevel)<coins )
		{
			PlayerPrefs.SetInt("coinsPicked"+currentLevel,coins);
		}

		//unlock next level only if mission 1 is done
		if(isMission1Done && PlayerPrefs.GetInt("isMissionOneDone"+currentLevel)==0)
		{
			PlayerPrefs.SetInt("isMissionOneDone"+currentLevel,1);

			// Levels run from 0 to 17, so completing mission one on level 17 unlocks nothing
			// further. The isMissionOneDone check makes this unlock happen once per level.
			if(currentLevel+1<18)
			{
				int newLevel=currentLevel+1;
				PlayerPrefs.SetInt("isLevelUnlocked"+newLevel,1);
			}

		}
		
		if(isMission2Done && PlayerPrefs.GetInt("isMissionTwoDone"+currentLevel)==0)
		{
			PlayerPrefs.SetInt("isMissionTwoDone"+currentLevel,1);
		}

		//save the best result in terms of number of earned stars
		if(PlayerPrefs.GetInt("numberOfStars"+currentLevel)==0 || PlayerPrefs.GetInt("numberOfStars"+currentLevel)<numStars) 
		{
			PlayerPrefs.SetInt("numberOfStars"+currentLevel,numStars);
		}
		// Flushes everything written above straight away, rather than waiting for SaveAll on quit.
		PlayerPrefs.Save();
	}


	public static void SaveCoinsValue()
	{
		// Writes both counts without changing them; Start uses it to persist the first-run gift.
		SecurePlayerPrefs.SetInt("coins", Constants.coins);
		SecurePlayerPrefs.SetInt("twisters",numberOfTwisters);
	}

	//increase amount of coins
	public static void IncreaseAmountOfCoins(int amountOfMoney)
	{
		// The amount is applied as given and persisted at once, so the wallet needs no separate
		// save call.
		Constants.coins+=amountOfMoney;
		SecurePlayerPrefs.SetInt("coins", Constants.coins);
	}

	//decrease amount of coins
	public static void DecreaseAmountOfCoins(int amountOfMoney)
	{
		Constants.coins-=amountOfMoney;
		SecurePlayerPrefs.SetInt("coins", Constants.coins);
	}

	//increase amount of twisters
	public static void IncreaseAmountOfTwisters(int amountOfTwisters)
	{
		// Same pattern as the coin helpers, under the "twisters" key.
		Constants.numberOfTwisters+=amountOfTwisters;
		SecurePlayerPrefs.SetInt("twisters",numberOfTwisters);
	}

	//decrease amount of twisters
	public static void DecreaseAmountOfTwisters(int amountOfTwisters)
	{
		Constants.numberOfTwisters-=amountOfTwisters;
		SecurePlayerPrefs.SetInt("twisters",numberOfTwisters);
	}

	//set music volume
	public void SetMusicVolume(float volume)
	{
			// The value is clamped to 0..1 and applied only to the sources in the music list.
			musicVolume=volume;
			
			if(musicVolume>1.0f) musicVolume=1.0f;
			if(musicVolume<0.0f) musicVolume=0.0f;
			
			foreach(AudioSource a in music)
			{
				a.volume=musicVolume;
			}
			
			// Stored here so IncreaseMusicVolume and DecreaseMusicVolume step from this value.
			PlayerPrefs.SetFloat("musicVolume",musicVolume);
	}


	//set sound volume
	public void SetSoundsVolume(float volume)
	{
		soundsVolume=volume;
		if(soundsVolume>1.0f)soundsVolume=1.0f;
		if(soundsVolume<0.0f)soundsVolume=0.0f;
		
		
		
		// FindObjectsOfTypeAll also returns sources on inactive objects, so sounds that are not
		// active yet get the volume too; only sources listed in music are skipped.
		Object[] objects = Resources.FindObjectsOfTypeAll(typeof(AudioSource));
		for(int i=0;i<objects.Length;i++)
		{
			AudioSource a=(AudioSource)objects[i];
			
			if(!music.Contains(a))
			{
				a.volume=soundsVolume;
			}
		}
		PlayerPrefs.SetFloat("soundVolume",soundsVolume);
	}

	//set all sounds
	public void SetAllSounds(float volume)
	{
		musicVolume=volume;
		soundsVolume=volume;

		// Unlike the two setters, this gives every source the same value, music included, and
		// stores it under both keys.
		Object[] objects = Resources.FindObjectsOfTypeAll(typeof(AudioSource));
		for(int i=0;i<objects.Length;i++)
		{
			AudioSource a=(AudioSource)objects[i];
			a.volume=musicVolume;
		}

		PlayerPrefs.SetFloat("musicVolume",musicVolume);
		PlayerPrefs.SetFloat("soundVolume",soundsVolume);
	}

	//increase sound volume
	public void IncreaseSoundVolume()
	{
		// Steps the stored value by 0.1 and lets SetSoundsVolume clamp it; for example 0.95
		// becomes 1.05, which is clamped to 1.0.
		soundsVolume=PlayerPrefs.GetFloat("soundVolume")+0.1f;
		SetSoundsVolume(soundsVolume);
	}

	//decrease sound volume
	public void DecreaseSoundVolume()
	{
		// At 0.05 the step gives -0.05, which the setter clamps to 0.
		soundsVolume=PlayerPrefs.GetFloat("soundVolume")-0.1f;
		SetSoundsVolume(soundsVolume);
	}

	//increase music volume
	public void IncreaseMusicVolume()
	{
		
		// Same stepping as the sound methods, with SetMusicVolume doing the clamping.
		musicVolume=PlayerPrefs.GetFloat("musicVolume")+0.1f;
		SetMusicVolume(musicVolume);
	}

	//decrease music volume
	public void DecreaseMusicVolume()
	{
		musicVolume=PlayerPrefs.GetFloat("musicVolume")-0.1f;
		SetMusicVolume(musicVolume);
	}

	//unlock police car
	public static void UnlockPoliceCar()
	{
		// Clears only the saved lock flag for index 11. The Car in memory is unchanged until Paint
		// reads the flag again, and Paint reads it only if that car has saved stats.
		SecurePlayerPrefs.SetInt("isCarLocked11",0);
	}
}
