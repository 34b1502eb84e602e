/*
 * Tests DamageLabelMove alone in a reset engine. AnimetionStart places the label 75 above its
 * target and keeps the text while it plays. After 0.5 seconds in all, its label is at local y -40,
 * play has ended and the text is empty.
 */
using UnityEngine;
using Xunit;

public class FrameLoopTests
{
	[Fact]
	public void DamageLabelMoveRisesOverItsTweenThenClearsTheText()
	{
		Engine.Reset();
		GameObject target = Engine.Create("target");
		target.transform.localPosition = new Vector3(10, 20, 0);
		DamageLabelMove move = Engine.Add<DamageLabelMove>("damage");

		move.AnimetionStart(target, "123", true);
		Assert.Equal(new Vector3(10, 95, 0), move.transform.localPosition);
		Engine.Run(0.2f);
		Assert.Equal("123", move.damageLabel.text);
		Assert.True(move.playflag);

		Engine.Run(0.3f);
		Assert.Equal(-40f, move.damageLabel.transform.localPosition.y, 3);
		Assert.False(move.playflag);
		Assert.Equal(string.Empty, move.damageLabel.text);
	}
}
