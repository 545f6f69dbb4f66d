// What one round of SnakeGambling.gamblingSnake gives.
public struct SnakeGamblingReward
{
	public eSnakeType	sType;
	public bool			wasNewSnake;
}
