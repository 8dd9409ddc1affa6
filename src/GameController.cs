/*
 * Runs one play session. Awake loads the loading scene when GameManager is absent; otherwise it
 * registers the singleton, picks player and background indices and music. Start spawns player,
 * laser and background, then after one second loads the map's waves and monster data. Waves spawn
 * from a coroutine whose enumerator is kept in a field, so StopCreateM can halt it and
 * CreateMonsterAgain can rewind it to an earlier wave. Update polls CheckWin: once the final wave
 * has spawned and no monster lives, it either calls the boss or grades the map's quests, saves
 * progress and shows the win screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {
	public static GameController instance;
	public List<GameObject> ListPlayer;
	public List<GameObject> ListLaser;
	public List<GameObject> ListBG;
	public List<GameObject> ListMonster;
	public GameObject BuletShotingMonster;
	public List<int> ListIDMonsterFly;
	public List<int> ListIDMonsterRun;
	/// <summary>
	/// Filled by StartCreateMonster with one DataMonster per distinct monster ID across all waves,
	/// in the order the IDs first appear.
	/// </summary>
	[HideInInspector] public List<DataMonster> ListDataMonsterInmap;
	public GameObject MonsterParen;
	public Transform InstantiatePlayerGO;
	public float TimeDelayStartCreateMonster = 1;
	public float TineDelayAttackLaser = 0.1f;
	[HideInInspector] public GameObject currentPlayerGO;
	[HideInInspector] public GameObject currentLaserGO;
	/// <summary>
	/// Spawn areas indexed 0 to 6; the wave loop casts the same index to DirectionMonter, so entry
	/// i must be the area for that enum value.
	/// </summary>
	[HideInInspector] public List<BoxCollider2D> ListTransformInsMonter;
	/// <summary>
	/// Target areas monsters walk or fly to: 0 and 1 take top spawns (left and right), 2 and 3 take
	/// side and bottom spawns (left and right).
	/// </summary>
	[HideInInspector] public List<GameObject> ListPositionLastMonster;
	/// <summary>
	/// Set when a wave marked IsFinish has fully spawned; CheckWin needs it together with an empty
	/// living-monster list, and clears it after the win.
	/// </summary>
	[HideInInspector] public bool IsTurnLate;
	/// <summary>
	/// Starts true so maps without a boss can win directly; CheckHaveBoss sets it false on boss
	/// maps.
	/// </summary>
	[HideInInspector] public bool IsBossDie = true;
	[HideInInspector] public bool IsHaveBoss;
	[HideInInspector] public bool IsShield;
	//Info Quest Level
	[HideInInspector] public  float MaxCountCreep;
	/// <summary>
	/// MaxCountCreep is the sum of CountMonster over all waves; CurrentCountCreep drops by a whole
	/// wave as that wave begins, so it counts monsters not yet spawned.
	/// </summary>
	[HideInInspector] public  float CurrentCountCreep;
	/// <summary>
	/// Midpoint of a wave's TimeMinWave and TimeMaxWave, or its TimeNextWave when that midpoint is
	/// 0.
	/// </summary>
	[HideInInspector] public float TimeMonster;
	BasicMap currentMap;
	/// <summary>
	/// Index of the wave the spawn coroutine handles next; it is also what CreateMonsterAgain
	/// rewinds.
	/// </summary>
	int WaveIndex;

	// Index
	int idPlayer;
	int idBG;
	//Info Item Bonus
	[HideInInspector] public bool Loop = true;
	[Header("Info Item Bonus")]
	[Range(0f, 1f)] public float PercentRecoveryHP = 0.2f;
	[Range(0f, 1f)] public float PercentRecoveryMP = 0.5f;
	public float TimeNotSubjectDame = 10f;
	List<int> ListIDtgMonster;
	bool isShowBoss = false;
	[HideInInspector] public bool isRevice = false;
	/// <summary>
	/// Coins summed while grading quests in CheckWin and handed to ShowWin.
	/// </summary>
	float MonneyTg = 0;

	/// <summary>
	/// Holding the enumerator itself lets StopCoroutine stop exactly the run that StartCoroutine
	/// was given.
	/// </summary>
	private System.Collections.IEnumerator CreateMonterWareNewIEn;
	private void Awake()
	{

		// Nothing else in Awake runs in this case, so no singleton or music is set up.
		if (GameManager.instance==null)
		{
			SceneManager.LoadScene("[1]Loading");
			return;
		}
		// Only the first instance registers; a later one leaves the static field unchanged.
		if (instance == null) instance = this;
		CreateMonterWareNewIEn = CreateMonterWareNew();

		// The chapter selection is 1-based and becomes a 0-based index into ListPlayer and
		// ListLaser: chapter 1 gives index 0.
		idPlayer = GameManager.gameInfo.IDChapSelect - 1;
		// Integer division groups map IDs by tens: IDs 0 to 9 give background 0, 10 to 19 give 1,
		// and ID 23 gives 2. Only 0, 1 and 2 start music below.
		idBG = StStorageLocal.GetValueIDMap() / 10; 

		// Called before any frame runs, so IsBossDie is already correct when CheckWin first reads
		// it.
		CheckHaveBoss();

		switch (idBG)
		{
			case 0:
				SoundController.instance.PlayMusicBg(SoundController.instance.ListBGMap1);
				break;
			case 1:
				SoundController.instance.PlayMusicBg(SoundController.instance.ListBGMap2);
				break;
			case 2:
				SoundController.instance.PlayMusicBg(SoundController.instance.ListBgMap3);
				break;
		}

	}

	void Start()
	{
		InstantiatePlayer();
		StStorageLocal.SetPlayed(true);
		// Invoked by name, so StartCreateMonster must keep that name. It only loads wave data;
		// spawning begins when CreateMonsterWareNew is called.
		Invoke("StartCreateMonster", 1);
	}

	private void Update()
	{
		CheckWin();
	}

	void InstantiatePlayer()
	{
		// Player and laser prefabs share the chapter index and spawn point, both under
		// InstantiatePlayerGO.
		currentPlayerGO = Instantiate(ListPlayer[idPlayer], new Vector3((-0.5f), -0.8f, 0), Quaternion.identity, InstantiatePlayerGO);
		currentLaserGO = Instantiate(ListLaser[idPlayer], new Vector3((-0.5f), -0.8f, 0), Quaternion.identity, InstantiatePlayerGO);
		
		StStorageLocal.SetEnableWatchVideoToReborn(true);

		Instantiate(ListBG[idBG], Vector3.zero, Quaternion.identity);

		CameraFollow.Player = currentPlayerGO;
		// Children 0 and 1 of InstantiatePlayerGO are read as camera targets. Instantiate with a
		// parent appends the new objects after existing children, so those two slots must already
		// hold the targets.
		CameraFollow.Target = InstantiatePlayerGO.GetChild(0).gameObject;
		CameraFollow.TargetBoss = InstantiatePlayerGO.GetChild(1).gameObject;

	}

	void CheckWin()
	{
		// Checked every frame. Nothing happens until the final wave has spawned and
		// PlayerController's living list is empty.
		if (IsTurnLate && PlayerController.instance.LstMonsterLiving.Count <= 0)
		{
			if (IsBossDie)
			{
				//For all mission
				for (int x = 0; x < GameManager.gameInfo.ListMap.ListAllMap.Count; x++)
				{
					// Only the map entry whose ID matches the stored map ID is graded; the break
					// after it leaves later entries untouched.
					if (GameManager.gameInfo.ListMap.ListAllMap[x].ID== StStorageLocal.GetValueIDMap())
					{
						// First clear: the map is marked passed and the next map playable. Each of
						// quest slots 0 to 2 adds a star when met and pays LevelComplete 100,
						// HealthQuest 250 and PointQuest 150 coins.
						if (!GameManager.gameInfo.ListMap.ListAllMap[x].IsPast)
						{
							GameManager.gameInfo.ListMap.ListAllMap[x].IsPast = true;
							GameManager.gameInfo.ListMap.ListAllMap[x].IsDuringPlay = false;

							// Unlocks the next map by x + 1, when there is one.
							if (x + 1 < GameManager.gameInfo.ListMap.ListAllMap.Count)
								GameManager.gameInfo.ListMap.ListAllMap[x + 1].IsDuringPlay = true;

							//  progress quest
							StarLevel tgCheckStar = new StarLevel();
							// lstDataQuestLevel is read at the same index x as ListAllMap, so both
							// lists must line up. Each map needs at least three quest entries.
							switch (GameManager.lstDataQuestLevel[x].ListQuestLevel[0].Type)
							{
								case TypeQuestLevel.LevelComplete:
									
									tgCheckStar.LevelComplete = true;
									GameManager.gameInfo.ListMap.ListAllMap[x].Star += 1;

									MonneyTg += 100;
									
									
									break;
								case TypeQuestLevel.HealthQuest:

									// Taget is a percentage: a target of 60 needs a ratio of at
									// least 0.6, so 70 of 100 HP passes and 50 does not.
									if (PlayerController.instance.currentCharacter.HealthPoint / PlayerController.instance.currentCharacter.MaxHealthPoint >= (GameManager.lstDataQuestLevel[x].ListQuestLevel[0].Taget / 100f))
									{
										tgCheckStar.HealthPlayer = true;
										GameManager.gameInfo.ListMap.ListAllMap[x].Star += 1;

										MonneyTg += (100+150);
									}

									break;
								case TypeQuestLevel.PointQuest:
									if (UIPlayController.instance.ValuePoint >= GameManager.lstDataQuestLevel[x].ListQuestLevel[0].Taget)
									{
										tgCheckStar.PointBattal = true;
										GameManager.gameInfo.ListMap.ListAllMap[x].Star += 1;

										MonneyTg += (100 + 50);
									}
									break;

								default:
									break;
							}
							switch (GameManager.lstDataQuestLevel[x].ListQuestLevel[1].Type)
							{
								case TypeQuestLevel.LevelComplete:
									tgCheckStar.LevelComplete = true;
									GameManager.gameInfo.ListMap.ListAllMap[x].Star += 1;

									MonneyTg += 100;
									break;
								case TypeQuestLevel.HealthQuest:

									if (PlayerController.instance.currentCharacter.HealthPoint / PlayerController.instance.currentCharacter.MaxHealthPoint >= (GameManager.lstDataQuestLevel[x].ListQuestLevel[1].Taget / 100f))
									{
										tgCheckStar.HealthPlayer = true;
										GameManager.gameInfo.ListMap.ListAllMap[x].Star += 1;

										MonneyTg += (100 + 150);
									}

									break;
								case TypeQuestLevel.PointQuest:
									if (UIPlayController.instance.ValuePoint >= GameManager.lstDataQuestLevel[x].ListQuestLevel[1].Taget)
									{
										tgCheckStar.PointBattal = true;
										GameManager.gameInfo.ListMap.ListAllMap[x].Star += 1;

										MonneyTg += (100 + 50);
									}
									break;

								default:
									break;
							}
							switch (GameManager.lstDataQuestLevel[x].ListQuestLevel[2].Type)
							{
								case TypeQuestLevel.LevelComplete:
									tgCheckStar.LevelComplete = true;
									GameManager.gameInfo.ListMap.ListAllMap[x].Star += 1;

									MonneyTg += 100;
									break;
								case TypeQuestLevel.HealthQuest:

									if (PlayerController.instance.currentCharacter.HealthPoint / PlayerController.instance.currentCharacter.MaxHealthPoint >= (GameManager.lstDataQuestLevel[x].ListQuestLevel[2].Taget / 100f))
									{
										tgCheckStar.HealthPlayer = true;
										GameManager.gameInfo.ListMap.ListAllMap[x].Star += 1;

										MonneyTg += (100 + 150);
									}

									break;
								case TypeQuestLevel.PointQuest:
									if (UIPlayController.instance.ValuePoint >= GameManager.lstDataQuestLevel[x].ListQuestLevel[2].Taget)
									{
										tgCheckStar.PointBattal = true;
										GameManager.gameInfo.ListMap.ListAllMap[x].Star += 1;

										MonneyTg += (100 + 50);
									}
									break;

								default:
									break;
							}
							// The met-quest flags are stored as JSON under "StarMap" plus the map
							// ID. Later clears of the same map read them back.
							string tgJs = JsonUtility.ToJson(tgCheckStar);
							StStorageLocal.SetString("StarMap" + StStorageLocal.GetValueIDMap(), tgJs);

						}
						else
						{
							StarLevel tgCheckStar = new StarLevel();
							// Replay: the saved flags replace the fresh object. Only quests not
							// yet met can now add a star and coins, and LevelComplete pays nothing
							// because its star came on the first clear.
							tgCheckStar = JsonUtility.FromJson<StarLevel>(StStorageLocal.GetString("StarMap" + StStorageLocal.GetValueIDMap()));
							switch (GameManager.lstDataQuestLevel[x].ListQuestLevel[0].Type)
							{
								case TypeQuestLevel.LevelComplete:
									break;
								case TypeQuestLevel.HealthQuest:

									if (tgCheckStar.HealthPlayer == false && PlayerController.instance.currentCharacter.HealthPoint / PlayerController.instance.currentCharacter.MaxHealthPoint >= (GameManager.lstDataQuestLevel[x].ListQuestLevel[0].Taget / 100f))
									{
										tgCheckStar.HealthPlayer = true;
										GameManager.gameInfo.ListMap.ListAllMap[x].Star += 1;

										MonneyTg += (250);
									}

									break;
								case TypeQuestLevel.PointQuest:
									if (!tgCheckStar.PointBattal && UIPlayController.instance.ValuePoint >= GameManager.lstDataQuestLevel[x].ListQuestLevel[0].Taget)
									{
										tgCheckStar.PointBattal = true;
										GameManager.gameInfo.ListMap.ListAllMap[x].Star += 1;

										MonneyTg += (150);
									}
									break;

								default:
									break;
							}
							switch (GameManager.lstDataQuestLevel[x].ListQuestLevel[1].Type)
							{
								case TypeQuestLevel.LevelComplete:
									break;
								case TypeQuestLevel.HealthQuest:

									if (!tgCheckStar.HealthPlayer && PlayerController.instance.currentCharacter.HealthPoint / PlayerController.instance.currentCharacter.MaxHealthPoint >= (GameManager.lstDataQuestLevel[x].ListQuestLevel[1].Taget / 100f))
									{
										tgCheckStar.HealthPlayer = true;
										GameManager.gameInfo.ListMap.ListAllMap[x].Star += 1;

										MonneyTg += (250);
									}

									break;
								case TypeQuestLevel.PointQuest:
									if (!tgCheckStar.PointBattal && UIPlayController.instance.ValuePoint >= GameManager.lstDataQuestLevel[x].ListQuestLevel[1].Taget)
									{
										tgCheckStar.PointBattal = true;
										GameManager.gameInfo.ListMap.ListAllMap[x].Star += 1;

										MonneyTg += (150);
									}
									break;

								default:
									break;
							}
							switch (GameManager.lstDataQuestLevel[x].ListQuestLevel[2].Type)
							{
								case TypeQuestLevel.LevelComplete:
									break;
								case TypeQuestLevel.HealthQuest:

									if (!tgCheckStar.HealthPlayer && PlayerController.instance.currentCharacter.HealthPoint / PlayerController.instance.currentCharacter.MaxHealthPoint >= (GameManager.lstDataQuestLevel[x].ListQuestLevel[2].Taget / 100f))
									{
										tgCheckStar.HealthPlayer = true;
										GameManager.gameInfo.ListMap.ListAllMap[x].Star += 1;

										MonneyTg += (250);
									}

									break;
								case TypeQuestLevel.PointQuest:
									if (!tgCheckStar.PointBattal && UIPlayController.instance.ValuePoint >= GameManager.lstDataQuestLevel[x].ListQuestLevel[2].Taget)
									{
										tgCheckStar.PointBattal = true;
										GameManager.gameInfo.ListMap.ListAllMap[x].Star += 1;

										MonneyTg += (150);
									}
									break;

								default:
									break;
							}
							string tgJs = JsonUtility.ToJson(tgCheckStar);

							StStorageLocal.SetString("StarMap" + StStorageLocal.GetValueIDMap(), tgJs);
						}

						// Map IDs divisible by 3 (0, 3, 6 and so on) set the "Rate" preference to
						// 1 on each win.
						if (StStorageLocal.GetValueIDMap() % 3 == 0)
							StStorageLocal.SetIntPlayerPrefs("Rate", 1);

						// Saved once per win, after the star flags and map progress have changed.
						GameManager.SaveData();
						break;
					}
				}
				
				// The win is taken once: the quests are judged at this frame and their coins paid
				// here, so CheckWin stops (health growing back later earns no star without coins).
				UIPlayController.instance.ShowWin(MonneyTg);
				IsTurnLate = false;
			}
			else
			{
				// CheckWin keeps passing its outer test every frame while the boss is pending;
				// this flag schedules the boss only once.
				if (!isShowBoss)
				{
					isShowBoss = true;
					StartCoroutine(DelayShowBoss());
				}	
			
			}
			
		}
	}

	IEnumerator DelayShowBoss()
	{
		yield return new WaitForSeconds(3);
		// Boss index = (map ID + 1) / BossAppearinLevel - 1. With BossAppearinLevel 5, map ID 4
		// gives 0 and map ID 9 gives 1.
		BossManager.instance.CallBoss((StStorageLocal.GetValueIDMap() + 1) / GameManager.instance.BossAppearinLevel - 1);
	}
	public void CheckHaveBoss()
	{
		// Boss maps are those whose 1-based number is a multiple of BossAppearinLevel. With 5,
		// these are IDs 4, 9 and 14.
		if ((StStorageLocal.GetValueIDMap() + 1) % GameManager.instance.BossAppearinLevel == 0)
		{
			IsHaveBoss = true;
			IsBossDie = false;
		}
	}

	public void StartCreateMonster()
	{
		// Map data uses the 1-based number: stored map ID 0 loads "Map1".
		currentMap = SaveGetJsonDataFromLocalStorege.ConvertoBasicMap(SaveGetJsonDataFromLocalStorege.LoadMapJson("Map" + (StStorageLocal.GetValueIDMap() + 1)));
		WaveIndex = 0;

		// Info QuestLimitGoldOutAll
		int count = 0;
		for (int a = 0; a < currentMap.ListWave.Count; a++)
		{
			count += currentMap.ListWave[a].CountMonster;
		}

		// Distinct IDs only, so each monster type's data is loaded once from "Monster" plus its
		// ID, however many waves use it.
		ListIDtgMonster = new List<int>();
		for (int a = 0; a < currentMap.ListWave.Count; a++)
		{
			for (int x = 0; x < currentMap.ListWave[a].ListIDMonster.Count; x++)
			{
				if (!ListIDtgMonster.Contains(currentMap.ListWave[a].ListIDMonster[x]))
				{
					ListIDtgMonster.Add(currentMap.ListWave[a].ListIDMonster[x]);
				}

			}
		}
		ListDataMonsterInmap = new List<DataMonster>();
		for (int a = 0; a < ListIDtgMonster.Count; a++)
		{
			ListDataMonsterInmap.Add(SaveGetJsonDataFromLocalStorege.ConverToDataMonster(SaveGetJsonDataFromLocalStorege.LoadMonsterJson("Monster" + ListIDtgMonster[a])));
		}
		// QuestLimitGoldOutAll
		MaxCountCreep = count;
		// Needs at least one wave. For example, min 4 and max 8 give 6.
		TimeMonster = (currentMap.ListWave[0].TimeMinWave + currentMap.ListWave[0].TimeMaxWave) / 2;
		if(TimeMonster == 0)
        {
			TimeMonster = currentMap.ListWave[0].TimeNextWave;
		}
		// Nothing has spawned yet, so the remaining count starts at the total.
		CurrentCountCreep = MaxCountCreep;

        //UI
        UIPlayController.instance.ShowValueCreepCount(MaxCountCreep, MaxCountCreep);
        UIPlayController.instance.ShowValueCountCreepChange();

    }




    /// <summary>
    /// Starts the stored enumerator. Awake creates the first one and delayCreateMonsterAgain
    /// replaces it.
    /// </summary>
    public void CreateMonsterWareNew()
	{
		StartCoroutine(CreateMonterWareNewIEn);
	}
    IEnumerator CreateMonterWareNew()
	{
		// One pass per wave. Loop goes false once the wave marked IsFinish has spawned, ending the
		// coroutine.
		while (Loop)
        {
            BasicWave currentWave = currentMap.ListWave[WaveIndex];

            // QuestLimitGoldOutAll
            CurrentCountCreep = CurrentCountCreep - currentWave.CountMonster;
			// Recomputed per wave so TimeMonster always describes the wave now spawning.
			TimeMonster = (currentWave.TimeMinWave + currentWave.TimeMaxWave)/2;
			if (TimeMonster == 0)
			{
				// The fallback is the current wave's TimeNextWave.
				TimeMonster = currentWave.TimeNextWave;
			}
			UIPlayController.instance.ShowValueCountCreepChange();

			// Spawn-area indices the placement allows: 0 to 2 are the top areas for flying waves,
			// 3 to 6 the side and bottom areas for ground waves.
			int[] marks = new int[0];
			List<int> directions = new List<int>();
			//Find position Monster
			switch (currentWave.PlaceMonster)
			{
				case BasicPlaceMonster.Fly:
					marks = new int[] { 0, 1, 2 };
					break;
				case BasicPlaceMonster.OnGround:
					marks = new int[] { 3, 4, 5, 6 };
					break;
				case BasicPlaceMonster.AllPlace:
					marks = new int[] { 0, 1, 2, 3, 4, 5, 6 };
					break;
			}

			// CountDirection draws areas with repeats. For example, OnGround with CountDirection 2
			// may draw {4, 4}, and then every monster of the wave starts in area 4.
			for (int x = 0; x < currentWave.CountDirection; x++)
			{
				directions.Add(marks[Random.Range(0, marks.Length)]);
			}

			for (int x = 0; x < currentWave.CountMonster; x++)
			{
				// Each monster picks one of the wave's drawn areas at random.
				int directM = directions[Random.Range(0, directions.Count)];

				// The start point is random inside the area's collider size, taken around the
				// area's transform position.
				float minX = -ListTransformInsMonter[directM].bounds.size.x / 2;
				float maxX = ListTransformInsMonter[directM].bounds.size.x / 2;

				float minY = -ListTransformInsMonter[directM].bounds.size.y / 2;
				float maxY = ListTransformInsMonter[directM].bounds.size.y / 2;

				Vector3 tempStart = transform.position;
				tempStart.x = Random.Range(minX, maxX) + ListTransformInsMonter[directM].gameObject.transform.position.x;
				tempStart.y = Random.Range(minY, maxY) + ListTransformInsMonter[directM].gameObject.transform.position.y;

				int posLast = 0;
				int idMonster = 0;
				// Top areas get a flying ID and target 0 or 1; side and bottom areas get a running
				// ID and target 2 on the left or 3 on the right. TopCenter targets 1 when the
				// start is right of the player, else 0.
				switch ((DirectionMonter)directM)
				{
					case DirectionMonter.TopLeft:
						posLast = 0;
						// Restricts the wave's IDs to those in the flying list, so a top area
						// never spawns a running monster.
						idMonster = RandomIDInBoth(currentWave.ListIDMonster, ListIDMonsterFly);
						break;
					case DirectionMonter.TopCenter:
						if (tempStart.x > currentPlayerGO.transform.position.x)
						{
							posLast = 1;
						}
						else
						{
							posLast = 0;
						}
						idMonster = RandomIDInBoth(currentWave.ListIDMonster, ListIDMonsterFly);
						break;
					case DirectionMonter.TopRight:
						posLast = 1;
						idMonster = RandomIDInBoth(currentWave.ListIDMonster, ListIDMonsterFly);
						break;
					case DirectionMonter.Left:
						posLast = 2;
						idMonster = RandomIDInBoth(currentWave.ListIDMonster, ListIDMonsterRun);
						break;
					case DirectionMonter.Right:
						posLast = 3;
						idMonster = RandomIDInBoth(currentWave.ListIDMonster, ListIDMonsterRun);
						break;
					case DirectionMonter.BotLeft:
						posLast = 2;
						idMonster = RandomIDInBoth(currentWave.ListIDMonster, ListIDMonsterRun);
						break;
					case DirectionMonter.BotRight:
						posLast = 3;
						idMonster = RandomIDInBoth(currentWave.ListIDMonster, ListIDMonsterRun);
						break;
				}

				BoxCollider2D boxLast = ListPositionLastMonster[posLast].GetComponent<BoxCollider2D>();
				minX = -boxLast.bounds.size.x / 2;
				maxX = boxLast.bounds.size.x / 2;

				minY = -boxLast.bounds.size.y / 2;
				maxY = boxLast.bounds.size.y / 2;

				Vector3 tempTaget = transform.position;
				tempTaget.x = Random.Range(minX, maxX) + ListPositionLastMonster[posLast].gameObject.transform.position.x;
				tempTaget.y = Random.Range(minY, maxY) + ListPositionLastMonster[posLast].gameObject.transform.position.y;

				// Monster IDs are 1-based: ID 1 uses ListMonster[0].
				InstanceMonster(ListMonster[idMonster - 1].gameObject, currentWave.LevelMonster, idMonster, tempStart, tempTaget);

				// One random wave time is split over the wave's count, drawn again per monster.
				// For example, a draw of 10 seconds with 5 monsters waits 2 seconds after this
				// one.
				yield return new WaitForSeconds(Random.Range(currentWave.TimeMinWave, currentWave.TimeMaxWave) / currentWave.CountMonster);
			}
			// Other waves pause TimeNextWave and move on. The final wave sets IsTurnLate so
			// CheckWin can finish once all monsters die. A wave marked IsFinish must come before
			// WaveIndex passes the last wave.
			if (!currentWave.IsFinish)
			{
				yield return new WaitForSeconds(currentWave.TimeNextWave);
				WaveIndex = WaveIndex + 1;
			}
			else
			{

                IsTurnLate = true;
				Loop = false;
				WaveIndex = WaveIndex + 1;
			}
			yield return null;


		}

	}

	/// <summary>
	/// Stops the stored run; monsters already spawned stay alive.
	/// </summary>
	public void StopCreateM()
    {
		StopCoroutine(CreateMonterWareNewIEn);
	}


	/// <summary>
	/// Rewinds spawning to an earlier wave and restarts it after a delay. count and kill start as
	/// the monsters of every wave already begun (those before WaveIndex).
	/// </summary>
	public void CreateMonsterAgain()
	{
		int count = 0;
		int kill = 0;
		for (int x = 0; x < WaveIndex; x++)
		{
			count += currentMap.ListWave[x].CountMonster;
		}
		kill = count;
		// With no wave begun yet, spawning simply restarts from wave 0.
		if (WaveIndex < 1)
		{
			// QuestLimitGoldOutAll
			CurrentCountCreep = MaxCountCreep;

			WaveIndex = 0;
			StartCoroutine(delayCreateMonsterAgain());

		}
		else
		{
			// Steps back one wave at a time until the waves stepped over hold at least 8 monsters.
			// Counts 10, 10, 10 with WaveIndex 3: wave 2 drops kill from 30 to 20, which is not
			// above 22, so spawning resumes at wave 1.
			for (int y = WaveIndex - 1; y >= 0; y--)
			{
				if (kill > count - 8)
				{
					kill -= currentMap.ListWave[y].CountMonster;
					// When the stepped-back waves use up every begun monster, the whole map
					// restarts from wave 0. For example, counts 3 and 3 with WaveIndex 2.
					if (kill <= 0)
					{
						// QuestLimitGoldOutAll
						CurrentCountCreep = MaxCountCreep;

						WaveIndex = 0;
						UIPlayController.instance.ShowValueCountCreepChange();
						StartCoroutine(delayCreateMonsterAgain());
						break;
					}

				}
				else
				{
					if (y < 0)
					{
						// QuestLimitGoldOutAll
						CurrentCountCreep = MaxCountCreep;

						WaveIndex = 0;
						UIPlayController.instance.ShowValueCountCreepChange();
					}
					else
					{
						int tgCount = 0;
						WaveIndex = y;
						// QuestLimitGoldOutAll
						for (int x = 0; x < WaveIndex; x++)
						{
							tgCount += currentMap.ListWave[x].CountMonster;
						}
						// Subtracts only the waves before the new index, matching what the wave
						// loop deducts as each wave begins. With counts 10, 10, 10 and resume at
						// 1, the counter shows 20.
						CurrentCountCreep = MaxCountCreep-tgCount;

						UIPlayController.instance.ShowValueCountCreepChange();





					}
					StartCoroutine(delayCreateMonsterAgain());
					break;
				}
			}
		}

	}

	IEnumerator delayCreateMonsterAgain()
	{
		// A two-second pause before spawning resumes from the rewound WaveIndex.
		yield return new WaitForSeconds(2);
		// Starts a new enumerator and stores it, so StopCreateM halts this wave loop too.
		CreateMonterWareNewIEn = CreateMonterWareNew();
		StartCoroutine(CreateMonterWareNewIEn);
	}

	/// <summary>
	/// Spawns one level-1 monster from spawn area idtransIns to target area idLast, using the same
	/// random-point rule as the wave loop; idmonster is 1-based.
	/// </summary>
	public void instaneMonsterForLv1(int idtransIns, int idLast, int idmonster)
	{
		
		Vector3 tempStart; Vector3 tempTaget;
		float minX, maxX, minY, maxY;

		 minX = -ListTransformInsMonter[idtransIns].bounds.size.x / 2;
		 maxX = ListTransformInsMonter[idtransIns].bounds.size.x / 2;
		 minY = -ListTransformInsMonter[idtransIns].bounds.size.y / 2;
		 maxY = ListTransformInsMonter[idtransIns].bounds.size.y / 2;
		tempStart = transform.position;
		if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.AppearApter ||
			GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.AppearApterThen)
		{
			//Tutorial creep appear near
			tempStart.x = Random.Range(minX, maxX) + ListTransformInsMonter[idtransIns].gameObject.transform.position.x+2.5f;
		}
		else
		{
			tempStart.x = Random.Range(minX, maxX) + ListTransformInsMonter[idtransIns].gameObject.transform.position.x;
		}
		tempStart.y = Random.Range(minY, maxY) + ListTransformInsMonter[idtransIns].gameObject.transform.position.y;

		BoxCollider2D box = ListPositionLastMonster[idLast].GetComponent<BoxCollider2D>();
		minX = -box.bounds.size.x / 2;
		maxX = box.bounds.size.x / 2;

		minY = -box.bounds.size.y / 2;
		maxY = box.bounds.size.y / 2;

        tempTaget = transform.position;
		tempTaget.x = Random.Range(minX, maxX) + ListPositionLastMonster[idLast].gameObject.transform.position.x;
		tempTaget.y = Random.Range(minY, maxY) + ListPositionLastMonster[idLast].gameObject.transform.position.y;

		InstanceMonster(ListMonster[idmonster-1].gameObject, 1, idmonster, tempStart, tempTaget);



	}

	/// <summary>
	/// Spawns five level-1 monsters of one type, each with its own random start and target point in
	/// the given areas.
	/// </summary>
	public void instaneMonsterForLv2(int idtransIns, int idLast, int idmonster)
	{
        
        Vector3 tempStart; Vector3 tempTaget;
		float minX, maxX, minY, maxY;
		for (int i = 0; i < 5; i++)
		{

			minX = -ListTransformInsMonter[idtransIns].bounds.size.x / 2;
			maxX = ListTransformInsMonter[idtransIns].bounds.size.x / 2;
			minY = -ListTransformInsMonter[idtransIns].bounds.size.y / 2;
			maxY = ListTransformInsMonter[idtransIns].bounds.size.y / 2;
			tempStart = transform.position;
			tempStart.x = Random.Range(minX, maxX) + ListTransformInsMonter[idtransIns].gameObject.transform.position.x;
			tempStart.y = Random.Range(minY, maxY) + ListTransformInsMonter[idtransIns].gameObject.transform.position.y;

			BoxCollider2D box = ListPositionLastMonster[idLast].GetComponent<BoxCollider2D>();
			minX = -box.bounds.size.x / 2;
			maxX = box.bounds.size.x / 2;

			minY = -box.bounds.size.y / 2;
			maxY = box.bounds.size.y / 2;

			tempTaget = transform.position;
			tempTaget.x = Random.Range(minX, maxX) + ListPositionLastMonster[idLast].gameObject.transform.position.x;
			tempTaget.y = Random.Range(minY, maxY) + ListPositionLastMonster[idLast].gameObject.transform.position.y;

			InstanceMonster(ListMonster[idmonster-1].gameObject, 1, idmonster, tempStart, tempTaget);


		}


	}

	/// <summary>
	/// Keeps Parent's order and duplicates, so repeats weigh the draw: Parent {1, 2, 2, 5} with
	/// Child {2, 5} gives {2, 2, 5}, picking 2 two times in three. Parent must share at least one
	/// ID with Child, or tg[0] throws.
	/// </summary>
	int RandomIDInBoth(List<int> Parent,List<int> Child)
    {
		List<int> tg = new List<int>();
		tg = Parent.Where(x => Child.Contains(x)).ToList();
		
		return tg[Random.Range(0, tg.Count)];
	}
	/// <summary>
	/// Creates a monster under MonsterParen and gives it its walk target, player, level and ID.
	/// </summary>
	void InstanceMonster(GameObject go, int level, int id, Vector3 startTran, Vector3 tagetTran)
	{
		GameObject find = Instantiate(go, startTran, transform.rotation);
		find.transform.parent = MonsterParen.transform;

		MonterController monterController = find.GetComponent<MonterController>();
		monterController.PotisionLast = tagetTran;
		monterController.currentPlayer = currentPlayerGO.GetComponent<PlayerController>();
		monterController.LevelMonster = level;
		monterController.IdMonster = id;

		// Negating the x scale mirrors a monster that starts left of the player.
		if (find.transform.position.x < currentPlayerGO.transform.position.x)
		{
			find.transform.localScale = new Vector3(find.transform.localScale.x * -1, find.transform.localScale.y, find.transform.localScale.z);
		}
		// Registering here is what CheckWin waits on: the map cannot be won while this list holds
		// monsters.
		PlayerController.instance.LstMonsterLiving.Add(find);
	}

	/// <summary>
	/// Creates five inactive copies at (-5, -5) under this object and adds them to
	/// PlayerController's not-in-use list.
	/// </summary>
	void InstanceNotUse(GameObject go, int level)
	{
		for (int i = 0; i < 5; i++)
		{
			GameObject find = Instantiate(go, new Vector3(-5, -5, 0), transform.rotation);
			find.transform.parent = this.gameObject.transform;
			find.SetActive(false);

			MonterController monterController = find.GetComponent<MonterController>();
			monterController.LevelMonster = level;
			PlayerController.instance.LstMonsterNotUse.Add(find);
		}
	}

	public void CallUseRecoverHeal()
	{
		PlayerController.instance.ShowEFRecoverHeal();
		// Restores a share of maximum HP: 0.2 of 500 is 100 HP.
		PlayerController.instance.RecoverHp(PlayerController.instance.currentCharacter.MaxHealthPoint * PercentRecoveryHP);
	} 
	public void CallUseRecoverMana()
	{
		PlayerController.instance.ShowEFRecoverMana();
		// Adds a share of maximum MP: 0.5 of 80 is 40.
		PlayerController.instance.AddEnergyforPlayer(PlayerController.instance.currentCharacter.MaxMagicPoint * PercentRecoveryMP);
	}
	public void CallUseNotSubjectDame()
	{
		// Only triggers the player's shield effect.
		PlayerController.instance.ShowEFShield();
	}

}
