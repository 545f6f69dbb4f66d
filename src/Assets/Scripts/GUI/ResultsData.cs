// One run's results, made by GameMode.createResults and shown by Results.
public class ResultsData
{
	public eGameModes	gameMode;
	public float		distance;
	public int			snakeLength;
	public int			pickups;
	public bool			newHiScore;
	// [0] score, [1] goals (soccer)
	public int[]		scoreVals	= new int[2];
}
