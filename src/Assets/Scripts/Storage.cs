/*
 * Scene singleton that loads and caches prefabs from Resources: snake segments, tutorial arrows,
 * fixed game objects, and theme-dependent road objects and obstacles. Awaken does the loading once
 * per instance, after Awake has set Instance, and loadRoadObjects can be called again to switch
 * theme. The getters return null for any type not loaded, and also when Resources.Load found no
 * asset, since those nulls are stored as well.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//
// Storage Class
public class Storage : MonoBehaviour
{
	private static Storage _inst = null;
	public static Storage Instance { get { return _inst; } }

	void Awake()
	{
		// The most recent Awake wins; Instance stays null until some Storage has awoken.
		_inst = this;
	}

	private bool awaken = false;

	/// <summary>
	/// Later calls return at once, so any caller may use Awaken to make sure the caches exist. Road
	/// objects follow the theme of the snake selected at that moment.
	/// </summary>
	public void Awaken()
	{
		if(awaken)
			return;

		awaken = true;
		initSnakeObjects();
		init();

		// Kept in this order: red arrow, arrow group, front arrow.
		tutorialArrows = new UnityEngine.Object[]
		{
			Resources.Load("GameObjects/marker_arrow_red"), 
			Resources.Load("GameObjects/marker_arrows"), 
			Resources.Load("GameObjects/marker_arrow_front"),  
		};

		loadRoadObjects(User.Instance.getRoadTheme());
	}

	// road objects
	// dictionaries
	private Dictionary<eRoadObjectType, UnityEngine.Object> 	staticRoadObjects 	= new Dictionary<eRoadObjectType, UnityEngine.Object>();
	/// <summary>
	/// Obstacle prefabs per type for the current theme; rebuilt together with staticRoadObjects by
	/// loadRoadObjects.
	/// </summary>
	private Dictionary<eObstacleType, UnityEngine.Object>   	dynamicRoadObjects 	= new Dictionary<eObstacleType, UnityEngine.Object>();
	/// <summary>
	/// Theme-independent objects, filled by loadFixGameObjects.
	/// </summary>
	private Dictionary<eRoadObjectType, UnityEngine.Object> 	gameObjects			= new Dictionary<eRoadObjectType, UnityEngine.Object>();

	// snakes
	[HideInInspector]
	public UnityEngine.Object[][] 	snakeElems;


	[HideInInspector]
	public UnityEngine.Object[] tutorialArrows;

	public void init()
	{	
		loadFixGameObjects();
	}
	
	public void loadRoadObjects(int theme)
	{
		// Both theme caches are emptied first, so a theme change does not leave old prefabs or hit
		// duplicate keys on Add; UnloadUnusedAssets then frees assets no longer referenced.
		dynamicRoadObjects.Clear();
		staticRoadObjects.Clear();

		Resources.UnloadUnusedAssets();

		eRoadTheme rTheme = (eRoadTheme)theme;
		
		//obstacles
		for(int i=0; i< GameBalance.OBSTACLES.Length; i++)
		{
			// Dictionary.Add throws on a repeated key, so each obstacle type may appear only once
			// across all OBSTACLES rows.
			for(int j=0; j< GameBalance.OBSTACLES[i].Length; j++)
			{
				UnityEngine.Object go	= Resources.Load(Util.getObstacleResourceName((eObstacleType)GameBalance.OBSTACLES[i][j], rTheme));
				
				dynamicRoadObjects.Add((eObstacleType)GameBalance.OBSTACLES[i][j], go);
			}
		}
		

		// Walks the enum from _1x1_fence up to the max marker, skipping the BreakAble max marker
		// inside that range; the path is Theme plus the theme name, a slash and the object name.
		for(eRoadObjectType i=eRoadObjectType._1x1_fence; i<eRoadObjectType.RoadObject_Max_NOT_FOR_USE; i++)
		{
			if(i == eRoadObjectType.BreakAble_Max_NOT_FOR_USE)
				continue;

			UnityEngine.Object go		= Resources.Load("Theme" + rTheme.ToString() + "/" + Util.getRoadObjectName(i.ToString()));
			staticRoadObjects.Add(i, go);
		}
		
		
		UnityEngine.Object frogGo			= Resources.Load("Theme" + rTheme.ToString() + "/Frog" + rTheme.ToString());
		// The frog key depends on the theme and must lie outside the ranges loaded here, or Add
		// throws.
		staticRoadObjects.Add(RoadObject.getFrogType(rTheme), frogGo);
		

		// The upper bound is excluded, so _1x1_death_walk itself is not loaded here.
		for(eRoadObjectType i=eRoadObjectType._1x1_death_floor; i<eRoadObjectType._1x1_death_walk; i++)
		{
			UnityEngine.Object go		= Resources.Load("Theme" + rTheme.ToString() + "/" + Util.getRoadObjectName(i.ToString()));
			staticRoadObjects.Add(i, go);
		}
		
	}

	public UnityEngine.Object getStaticRoadObject(eRoadObjectType rot)
	{
		if(staticRoadObjects.ContainsKey(rot))
			return staticRoadObjects[rot];

		return null;
	}

	public UnityEngine.Object getDynamicRoadObject(eObstacleType ot)
	{
		if(dynamicRoadObjects.ContainsKey(ot))
			return dynamicRoadObjects[ot];
		
		return null;
	}

	public void loadFixGameObjects()
	{

		eRoadObjectType[] goTypes = 
		{
			eRoadObjectType.Gate,
			eRoadObjectType.GateSwitch,
			eRoadObjectType.Fruit_Pear,
			eRoadObjectType.Fruit_Orange,
			eRoadObjectType.Fruit_Apple,
			eRoadObjectType.EggInvincible,
			eRoadObjectType.EggTimer,
			eRoadObjectType.EggLife,
			eRoadObjectType.SpikeTrap,
			eRoadObjectType.Coin,
			eRoadObjectType.ButterFly,
			eRoadObjectType.SoccerBall,
			eRoadObjectType.SoccerGoal,
		};

		// Clearing first lets a repeated call rebuild the map instead of throwing on duplicate
		// keys.
		gameObjects.Clear();
		for(int i=0; i<goTypes.Length; i++)
		{
			UnityEngine.Object go = null;
			switch(goTypes[i])
			{
				case eRoadObjectType.GateSwitch:

					go = Resources.Load("GameObjects/Switcher");
				break;
				case eRoadObjectType.Fruit_Pear:
				case eRoadObjectType.Fruit_Orange:
				case eRoadObjectType.Fruit_Apple:

					// In the Easter period the three fruits load egg prefabs named Egg_ plus the
					// enum name.
					if(Util.isEasterPeriod(false))
						go = Resources.Load("GameObjects/Egg_" + goTypes[i].ToString());
					else
						go = Resources.Load(Util.getROGameObjectResName(goTypes[i]));

				break;
	
				default:
					go = Resources.Load(Util.getROGameObjectResName(goTypes[i]));
				break;
			}

			gameObjects.Add(goTypes[i], go);
		}
	}

	public UnityEngine.Object getFixGameObject(eRoadObjectType rot)
	{
		if(gameObjects.ContainsKey(rot))
			return gameObjects[rot];
		
		return null;
	}

	private void initSnakeObjects()
	{
		// One row per snake, holding head, body and tail prefabs in that order. The Conga_Line and
		// Bunny rows have only head and body, so index 2 does not exist there.
		snakeElems = new UnityEngine.Object[][]
		{
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Snake_Green_Head"), Resources.Load("SnakePrefabs/Snake_Green_Body"), Resources.Load("SnakePrefabs/Snake_Green_Tail")},
			new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Blue_Racer_Head"), Resources.Load("SnakePrefabs/Blue_Racer_Body"), Resources.Load("SnakePrefabs/Blue_Racer_Tail")},
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Milk_Snake_Head"), Resources.Load("SnakePrefabs/Milk_Snake_Body"), Resources.Load("SnakePrefabs/Milk_Snake_Tail")},
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Ratsnake_Head"), Resources.Load("SnakePrefabs/Ratsnake_Body"), Resources.Load("SnakePrefabs/Ratsnake_Tail")},
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Python_Head"), Resources.Load("SnakePrefabs/Python_Body"), Resources.Load("SnakePrefabs/Python_Tail")},
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Corn_Snake_Head"), Resources.Load("SnakePrefabs/Corn_Snake_Body"), Resources.Load("SnakePrefabs/Corn_Snake_Tail")},
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Cobra_Head"), Resources.Load("SnakePrefabs/Cobra_Body"), Resources.Load("SnakePrefabs/Cobra_Tail")},
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Train_Head"), Resources.Load("SnakePrefabs/Train_Body"), Resources.Load("SnakePrefabs/Train_Tail")},
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Conga_Line_Head"), Resources.Load("SnakePrefabs/Conga_Line_Body")},
			new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Truck_Head"), Resources.Load("SnakePrefabs/Truck_Body"), Resources.Load("SnakePrefabs/Truck_Tail")},
			new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Dragon_Head"), Resources.Load("SnakePrefabs/Dragon_Body"), Resources.Load("SnakePrefabs/Dragon_Tail")},
			new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Metro_Head"), Resources.Load("SnakePrefabs/Metro_Body"), Resources.Load("SnakePrefabs/Metro_Tail")},
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Kingsnake_Head"), Resources.Load("SnakePrefabs/Kingsnake_Body"), Resources.Load("SnakePrefabs/Kingsnake_Tail")},
			new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Salt_Marsh_Snake_Head"), Resources.Load("SnakePrefabs/Salt_Marsh_Snake_Body"), Resources.Load("SnakePrefabs/Salt_Marsh_Snake_Tail")},
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Snake_Unknown_Head"), Resources.Load("SnakePrefabs/Snake_Unknown_Body"), Resources.Load("SnakePrefabs/Snake_Unknown_Tail")},
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Limousine_Head"), Resources.Load("SnakePrefabs/Limousine_Body"), Resources.Load("SnakePrefabs/Limousine_Tail")},
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Garter_Head"), Resources.Load("SnakePrefabs/Garter_Body"), Resources.Load("SnakePrefabs/Garter_Tail")},
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Sand_Boa_Head"), Resources.Load("SnakePrefabs/Sand_Boa_Body"), Resources.Load("SnakePrefabs/Sand_Boa_Tail")},
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Coral_Snake_Head"), Resources.Load("SnakePrefabs/Coral_Snake_Body"), Resources.Load("SnakePrefabs/Coral_Snake_Tail")},
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Bunny_Head"), Resources.Load("SnakePrefabs/Bunny_Body")},
		 	new UnityEngine.Object[]{Resources.Load("SnakePrefabs/Soccer_Team_Head"), Resources.Load("SnakePrefabs/Soccer_Team_Body"), Resources.Load("SnakePrefabs/Soccer_Team_Tail")},
		};
	}
	// SNAKES
	
}
