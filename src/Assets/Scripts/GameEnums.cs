// The game's global enums. Names go through ToString() into resource paths and texts.

public enum eGameState
{
	Invalid = 0,
	MainMenu = 1,
	Ingame = 2,
	SnakeSelection = 3,
	SnakeGambling = 4,
	Settings = 5,
}

// index of the hi score, the leaderboard and UserData.lastSelectGameMode
public enum eGameModes
{
	Normal = 0,
	Crazy = 1,
	Soccer = 2,
	GladiatorArena = 3,
}

public enum eRoadTheme
{
	Forest = 0,
	Desert,
	Asia,
	BallRoom,
	Unknown,
	Stadium,
}

public enum eRoadType
{
	Forest_1 = 0,
	Desert_1,
	Asia_1,
	BallRoom_1,
	Unknown_1,
	Stadium_1,
}

public enum TILE_THEME
{
	FOREST = 0,
	DESERT,
	SWIMMING_POOL,
	YELLOW_LINE,
	RUBBER,
	FRONTIER,
}

// build indices
public enum GameScenes
{
	Splash = 0,
	Game = 1,
	Default = 2,
	Desert = 3,
	Forest = 4,
}

public enum eRoadObjectType
{
	Invalid = 0,

	// dynamic obstacles: GameBalance.OBSTACLES[(int)type - 2] holds their eObstacleTypes
	StartDynamicObstacle = 1,
	DObstacle_1x1,
	DObstacle_2x1,
	DObstacle_2x2,
	DObstacle_3x1,
	DObstacle_3x2,
	DObstacle_3x3,
	DObstacle_4x4,
	DObstacle_5x2,
	EndDynamicObstacle,

	StartStaticObstacle,
	_1x1_fence,
	_2x1_fence,
	_3x1_fence,
	_1x1_wall,
	_1x1_wall_bush,
	EndStaticObstacle,

	_breakable_wall,
	_breakable___end,
	BreakAble_Max_NOT_FOR_USE,

	// Storage loads "Theme<theme>/<name>" for every type from _1x1_fence up to here
	RoadObject_Max_NOT_FOR_USE,

	StartDeathFloor,
	_1x1_death_floor,
	_1x1_death_walk,
	EndDeathFloor,

	Gate,
	GateSwitch,
	SpikeTrap,

	FruitSpawner,
	CoinSpawner,
	PowerupSpawner,

	// Fruit_Orange + 0..2 is one of the three fruits
	Fruit_Orange,
	Fruit_Apple,
	Fruit_Pear,

	FrogGreen,
	FrogDesert,
	FrogAsia,
	FrogBattleGround,
	FrogBallRoom,
	FrogStadium,

	// EggMagnet + ePowerup is the powerup's egg
	EggMagnet,
	EggInvincible,
	EggTimer,
	EggLife,
	EggTail,

	Coin,
	ButterFly,
	SoccerBall,
	SoccerGoal,
}

public enum eObstacleType
{
	Unknown = 0,
	_block_passable,
	_block2_passable,
	_block3_passable,
	_hedge1_passable,
	_hedge2_passable,
	_block1_unpassable,
	_block2_unpassable,
	_block3_unpassable,
	_tire_passable,
	_tire_passable_2,
	_wood_box_passable,
	_hoop_passable,
	_trash_passable,
	_car_box_passable,
	_snowman_passable,
}

// GameBalance fills its caches with every value from EasyRoad_1 to MedRoad_1, MedRoad_1 to HardRoad_1 and
// HardRoad_1 to Hard_End, and SoccerRoad_1 to Soccer_Goal; each marker stands just outside its patterns,
// so some markers share a pattern's value: a pattern's name is its first declared name (Util), not ToString().
public enum eRoadPatternType
{
	Invalid = -1,
	StartRoad = 0,
	Tutorial_1,
	Tutorial_2,
	Tutorial_3,
	Tutorial_4,

	Easy_Start = 40,
	EasyRoad_1 = 41,
	EasyRoad_2 = 42,
	EasyRoad_3 = 43,

	MedRoad_1 = 44,
	MedRoad_2 = 45,
	MedRoad_3 = 46,

	HardRoad_1 = 47,
	HardRoad_2 = 48,
	HardRoad_3 = 49,

	Soccer_Start = 50,
	SoccerRoad_1 = 51,
	SoccerRoad_2 = 52,
	Soccer_Goal = 53,
	Soccer___end = 54,

	Easy_End = MedRoad_1,
	Med_Start = EasyRoad_3,
	Med_End = HardRoad_1,
	Hard_Start = MedRoad_3,
	Hard_End = Soccer_Start,
}

public enum eRoadPatternDiff
{
	Start = 0,
	Easy,
	Med,
	Hard,
	Soccer,
}

// in the order of Storage.snakeElems
public enum eSnakeType
{
	Invalid = 0,
	GreenSnake = 1,
	BlueRacer,
	MilkSnake,
	Ratsnake,
	Python,
	CornSnake,
	Cobra,
	Train,
	CongaLine,
	Truck,
	Dragon,
	Metro,
	KingSnake,
	SaltMarsh,
	SnakeUnknown,
	Limousine,
	Garter,
	Sand_Boa,
	CoralSnake,
	Bunnies,
	Soccer_Team = 21,
}

public enum eSnakeCategory
{
	Common = 0,
	Rare = 1,
	Unique = 2,
}

public enum ePowerup
{
	Invalid = -1,
	Invulnerablity = 1,
	SlowMotion = 2,
	ExtraLife = 3,
}

public enum eAiState
{
	Idle = 0,
	Moving,
}

public enum eSnakeFlags
{
	Shield = 1,
}

public enum eSkidMarkType
{
	Normal = 0,
}
