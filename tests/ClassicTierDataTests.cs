/*
 * Checks ClassicTierData's unlock rule against the static biggest-classic-stage counter, and its
 * next stage capped at 255.
 */
using Xunit;

public class ClassicTierDataTests
{
	[Fact]
	public void IsUnlockedOnceTheBiggestClassicStageReachesTheTier()
	{
		// With no stage completed (-1), a tier with default values counts as unlocked, but one
		// needing stage 0 does not.
		PlayerProgressManager.nClassicBiggestStageCompleted = -1;
		Assert.True(new ClassicTierData().IsUnlocked());
		Assert.False(new ClassicTierData { m_nStageToComplete = 0 }.IsUnlocked());
		PlayerProgressManager.nClassicBiggestStageCompleted = 2;
		Assert.True(new ClassicTierData { m_nStageToComplete = 2 }.IsUnlocked());
		Assert.False(new ClassicTierData { m_nStageToComplete = 3 }.IsUnlocked());
	}

	[Fact]
	public void StartFromStageIsTheNextStageAtMost255()
	{
		Assert.Equal(0, new ClassicTierData().StartFromStage());
		// 254 gives 255, and 255 stays at 255.
		Assert.Equal(255, new ClassicTierData { m_nStageToComplete = 254 }.StartFromStage());
		Assert.Equal(255, new ClassicTierData { m_nStageToComplete = 255 }.StartFromStage());
	}
}
