// Job 12: quick play steps through matches 1 to 5, wrapping, and locks match n until n-1 is unlocked.
using UnityEngine;
using Xunit;

public class QuickPlayTests
{
	public QuickPlayTests() { Engine.Fresh(); }

	[Fact]
	public void Quick_play_arrows_step_and_wrap_and_lock_matches_not_yet_unlocked()
	{
		// Saved before the scene is built, so the manager opens on match 1 with only
		// quickMatchUnlocked 1.
		PlayerPrefs.SetInt("quickMatchUnlocked", 1);
		PlayerPrefs.SetInt("matchIndex", 1);
		quickPlaySceneManager quick = null;
		Engine.Scene(() => quick = MatchScene.Wire(new GameObject("QuickPlay").AddComponent<quickPlaySceneManager>()));
		// Going from 1 to 2 is allowed; going from 2 to 3 locks: a disabled button, the lock
		// sprite and a label at 0.75 alpha.
		quick.increaseInstantMatch();
		Assert.Equal(2, PlayerPrefs.GetInt("matchIndex"));
		Assert.True(quick.startMatchButton.isEnabled);
		Assert.Equal("HongKongChallenger", quick.quickPlayScene);
		quick.increaseInstantMatch();
		Assert.False(quick.startMatchButton.isEnabled);
		Assert.True(quick.lockSprite.enabled);
		Assert.Equal(new Color(1, 1, 1, 0.75f), quick.startMatchLabel.color);
		// Three steps down go 2, 1, then wrap to 5, which is still locked; one step up then wraps
		// 5 back to 1.
		quick.decreaseInstantMatch();
		quick.decreaseInstantMatch();
		quick.decreaseInstantMatch();
		Assert.Equal(5, quick.matchIndex);
		Assert.False(quick.startMatchButton.isEnabled);
		quick.increaseInstantMatch();
		Assert.Equal(1, quick.matchIndex);
		Assert.Equal("countryClubFinalRed", quick.quickPlayScene);
		Assert.True(quick.startMatchButton.isEnabled);

		// Back on the screen with a locked match saved, it opens locked.
		PlayerPrefs.SetInt("matchIndex", 3);
		// Only matchIndex changes before the rebuild; the saved 3 is read at start and shown
		// locked.
		Engine.Scene(() => quick = MatchScene.Wire(new GameObject("QuickPlay").AddComponent<quickPlaySceneManager>()));
		Assert.False(quick.startMatchButton.isEnabled);
		Assert.Equal("IndianSwellsOpen", quick.quickPlayScene);
	}
}
