using System.Linq;
using UnityEngine;
using Xunit;

// The rules a run rests on, on road patterns chosen through THPManager.DEBUG_PATTERN.
public class RuleTests : GameTest
{
	// Tutorial_2: a wall line across the second road's row 12 (z 32), a breakable wall in it at x 4, the snake's lane
	const float eWallLineZ = 32f;

	[Fact]
	public void AWallEndsTheRunAndDashingBreaksABreakableWall()
	{
		startRun(eGameModes.Normal, eRoadPatternType.Tutorial_2);
		waitUntil(() => gm.isEndgame());
		// The head stops within 1.5 before the wall line, never past it.
		Assert.InRange(head.z, eWallLineZ - 1.5f, eWallLineZ);

		// with the DPAD, the heading's own button dashes
		startRun(eGameModes.Normal, eRoadPatternType.Tutorial_2, u => u.ControlMethod = (int)Constants.eControl.DPAD);
		// The dash is pressed 3 units ahead of the wall so it is still running when the head
		// reaches it.
		waitUntil(() => head.z > eWallLineZ - 3f);
		play("click HUD onDPAD_UpPressed");
		waitUntil(() => head.z > eWallLineZ + 2f);
		Assert.True(gm.isIngame());
		Assert.True(printed("[sound] fx_WallCrush"));
	}

	[Fact]
	public void ShieldAndExtraLifeSaveFromAWallUntilTheyAreUsed()
	{
		startRun(eGameModes.Normal, eRoadPatternType.Tutorial_2);
		// Given at the start, the extra life is spent on the first wall line.
		gm.activatePowerup(ePowerup.ExtraLife);
		waitUntil(() => head.z > eWallLineZ + 2f);
		Assert.True(gm.isIngame());
		// used up: the next wall line ends the run
		waitUntil(() => gm.isEndgame());
		// The next wall line lies 20 units further on.
		Assert.InRange(head.z, eWallLineZ + 20f - 1.5f, eWallLineZ + 20f);

		startRun(eGameModes.Normal, eRoadPatternType.Tutorial_2);
		waitUntil(() => head.z > eWallLineZ - 3f);
		// The shield is turned on just before the wall so its lifetime still runs as the head
		// passes.
		gm.activatePowerup(ePowerup.Invulnerablity);
		HUD hud = GUI2D.Hud;
		Assert.True(hud.powerupComps[0].gameObject.activeSelf);
		Assert.True(gm.snake[0].isShieldFlagOn());
		waitUntil(() => head.z > eWallLineZ + 2f);
		Assert.True(gm.isIngame());
		// Once the lifetime is over, the shield's HUD slot goes, with a tenth of a second to
		// spare.
		waitUntil(() => !hud.powerupComps[0].gameObject.activeSelf, GameBalance.Powerups[0].lifeTime + 0.1f);
		Assert.False(gm.snake[0].isShieldFlagOn());
	}

	[Fact]
	public void AnEggGivesItsPowerupAndACoinGoesToThePlayer()
	{
		// Tutorial_4: an invincibility egg at x 4 row 7 (z 27), a coin at x 4 row 16 (z 36); from row 4 the snake
		// moves only while steered (a dash press is a step)
		startRun(eGameModes.Normal, eRoadPatternType.Tutorial_4);
		int coins = user.Coin;
		waitUntil(() => head.z > 24.4f);
		play("wait 1");
		// Still at the same place a second later: without steering the snake stands still here.
		Assert.InRange(head.z, 24.4f, 24.6f);
		// At most 20 presses, so a snake that stops moving fails the assert instead of looping
		// forever.
		for (int i = 0; i < 20 && head.z < 28f; i++)
			play("click HUD OnNitroPressed", "wait 0.2");
		Assert.True(GUI2D.Hud.powerupComps[0].gameObject.activeSelf);
		Assert.True(gm.snake[0].isShieldFlagOn());
		for (int i = 0; i < 20 && head.z < 37f; i++)
			play("click HUD OnNitroPressed", "wait 0.2");
		Assert.Equal(coins + 1, user.Coin);
		// the coin's pick-up animation ends by taking it off the road
		play("wait 1");
		// Cell row 16 is at z 36, and 36.5 is its middle, where the coin stood.
		Assert.DoesNotContain(RoadGenerator.Instance.getRoadObjects(eRoadObjectType.Coin), c => c != null && Mathf.Abs(c.transform.position.z - 36.5f) < 0.1f);
	}

	[Fact]
	public void SwitchOpensItsGateAndTakesItsTrapAway()
	{
		// Tutorial_3: the switch at x 4 row 6 opens the gate at x 4 in the wall line of row 13 and removes the trap at row 10
		startRun(eGameModes.Normal, eRoadPatternType.Tutorial_3);
		// The nearest gate by z is the one in row 13's wall line.
		Gate gate = RoadGenerator.Instance.getRoadObjects(eRoadObjectType.Gate).OrderBy(g => g.transform.position.z).First() as Gate;
		Assert.True(gate.GetComponent<BoxCollider>().enabled);

		// Past z 27 the head has crossed the switch at z 26.
		waitUntil(() => head.z > 27f);
		Assert.False(gate.GetComponent<BoxCollider>().enabled);
		waitUntil(() => head.z > 35f);
		Assert.True(gm.isIngame());
	}

	[Fact]
	public void BitingItsOwnBodyEndsTheRun()
	{
		startRun(eGameModes.Soccer);
		Assert.Equal(GameBalance.getSnakeStartLenByGM(eGameModes.Soccer), gm.snake.Count);
		// Three left turns bring the head back onto its own body.
		play("click HUD onLeftPressed", "wait 0.3", "click HUD onLeftPressed", "wait 0.3", "click HUD onLeftPressed");
		waitUntil(() => gm.isEndgame(), 3f);
		Assert.InRange(head.x, 2f, 5f);
	}

	[Fact]
	public void SoccerBallTakenAndKickedIntoTheGoalCountsAndPays()
	{
		// Soccer_Goal: the ball at x 4 row 6 (z 26), the goal area at x 4-5 rows 14-15 (z 34-35)
		startRun(eGameModes.Soccer, eRoadPatternType.Soccer_Goal);
		int coins = user.Coin;
		waitUntil(() => gm.isBallTaken());
		play("click HUD OnNitroPressed", "wait 1");
		Assert.False(gm.isBallTaken());
		Assert.Equal("1", open<HUD>().goalsLbl.text);
		Assert.Equal(coins + GameBalance.GOAL_COIN_VAL, user.Coin);

		// Without the ball, a left turn ends the run and leads to the results.
		play("click HUD onLeftPressed");
		waitUntil(() => open<Results>() != null, 10f);
		Assert.Contains(Localization.Instance.getText(Constants.eLocStrings.RESULTS_GOALS) + " 1", screen);

		// with the DPAD, a ball taken before any pad press is kicked by the heading's button; every arrow stays
		startRun(eGameModes.Soccer, eRoadPatternType.Soccer_Goal, u => u.ControlMethod = (int)Constants.eControl.DPAD);
		waitUntil(() => gm.isBallTaken());
		play("click HUD onDPAD_UpPressed", "click HUD onDPAD_LeftPressed", "wait 0.3", "click HUD onDPAD_DownPressed");
		Assert.False(gm.isBallTaken());
	}
}
