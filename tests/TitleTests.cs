// Jobs 2, 4 and 5: the expansion-file check, the title menu and unlocking the full game, through the
// real scripts in the Title scene that the start registers.
using UnityEngine;
using Xunit;

public class TitleTests
{
	/// <summary>
	/// Runs before each test, so these three prefs are in place before any Title scene is built.
	/// </summary>
	public TitleTests()
	{
		Engine.Fresh();
		PlayerPrefs.SetInt("openedYet", 12345);
		PlayerPrefs.SetInt("setLanguageYet", 12345);
		PlayerPrefs.SetString("Language", "English");
	}

	/// <summary>
	/// free and amazon are passed to Scenes.Title; the returned control is the titleScreenControl
	/// on MainGUI.
	/// </summary>
	static titleScreenControl Title(bool free, bool amazon)
	{
		Engine.Scene(() => Scenes.Title(free, amazon));
		return GameObject.Find("MainGUI").GetComponent<titleScreenControl>();
	}

	/// <summary>
	/// The lock state is taken from the career button; the lock sprite and the label colour (grey
	/// 0.5 when locked, white otherwise) must agree with it, so callers assert one bool.
	/// </summary>
	static bool CareerLocked(titleScreenControl title)
	{
		bool locked = !title.careerButton.isEnabled;
		Assert.Equal(locked, title.careerButtonLock.enabled);
		Assert.Equal(locked ? new Color(0.5f, 0.5f, 0.5f) : new Color(1, 1, 1), title.careerButtonLabel.color);
		return locked;
	}

	[Fact]
	public void Expansion_file_check_loads_Title_once_the_main_file_is_found()
	{
		Host.RegisterScene("Title", Scenes.Title);
		androidCheckObb check = null;
		Engine.Scene(() =>
		{
			check = new GameObject("ObbCheck").AddComponent<androidCheckObb>();
			check.isGooglePlay = true;
			check.downloadScript = check.gameObject.AddComponent<DownloadObbExample>();
		});
		// Five frames without the main file load nothing; setting mainPathFound lets the next
		// frame load Title, exactly once.
		Host.Frames(5);
		Assert.Empty(Host.LevelsLoaded);
		check.downloadScript.mainPathFound = true;
		Host.Frame();
		Assert.Equal(new[] { "Title" }, Host.LevelsLoaded);
	}

	[Fact]
	public void Title_menu_starts_normally_and_Escape_quits_there_but_goes_back_elsewhere()
	{
		titleScreenControl title = Title(false, false);
		Assert.Equal(new[] { "tweenInMainStuff" }, title.mainGuiFSM.events);
		// With isTitleMenu false, Escape sends goBack then purchaseNo and no quit; with it true,
		// the next Escape asks the host to quit. Each press is added to keysUp before its frame.
		title.isTitleMenu = false;
		Input.keysUp.Add(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(new[] { "tweenInMainStuff", "goBack", "purchaseNo" }, title.mainGuiFSM.events);
		Assert.False(Host.QuitRequested);
		title.isTitleMenu = true;
		Input.keysUp.Add(KeyCode.Escape);
		Host.Frame();
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void Free_game_check_locks_career_in_a_free_build_unless_unlocked()
	{
		// Three builds in one test, with Host.Reset between them: the paid build (free false) is
		// unlocked with no buy button and saves freeVersion 11111, and the free build is locked
		// with the buy button and saves 22222.
		titleScreenControl paid = Title(false, false);
		Assert.False(CareerLocked(paid));
		Assert.False(paid.buyGameButton.activeSelf);
		Assert.Equal(11111, PlayerPrefs.GetInt("freeVersion"));

		Host.Reset();
		titleScreenControl free = Title(true, false);
		Assert.True(CareerLocked(free));
		Assert.True(free.buyGameButton.activeSelf);
		Assert.Equal(22222, PlayerPrefs.GetInt("freeVersion"));

		Host.Reset();
		// Store state is reset too, and isGameUnlocked 123456789 is saved before the build, so the
		// free build with the amazon flag opens unlocked and hides that store's buy button.
		StoreTesting.Reset();
		PlayerPrefs.SetInt("isGameUnlocked", 123456789);
		titleScreenControl unlocked = Title(true, true);
		Assert.False(CareerLocked(unlocked));
		Assert.False(unlocked.buyGameButtonAmazon.activeSelf);
	}

	[Fact]
	public void Google_store_answers_unpaid_so_the_game_stays_locked_until_a_test_pays()
	{
		titleScreenControl title = Title(true, false);
		Host.Frames(3);
		Assert.Equal("Would you like to unlock the FULL game for $1.99?", title.buyGameLabel.text);
		Assert.Equal(11111, PlayerPrefs.GetInt("isGameUnlocked"));
		// An unpaid answer leaves the game locked; after AnswerPaid(true), the same scene with no
		// rebuild shows success, saves the unlocked value and useUpsellAd 11111, and unlocks
		// career.
		title.testPurchase();
		Host.Frames(2);
		Assert.Equal("purchase.fail", title.buyGameLocalize.key);
		Assert.Contains("receivedPurchaseResponse", title.mainGuiFSM.events);
		Assert.True(CareerLocked(title));

		StoreTesting.AnswerPaid(true);
		title.testPurchase();
		Host.Frames(2);
		Assert.Equal("purchase.success", title.buyGameLocalize.key);
		Assert.Equal(123456789, PlayerPrefs.GetInt("isGameUnlocked"));
		Assert.Equal(11111, PlayerPrefs.GetInt("useUpsellAd"));
		Assert.False(CareerLocked(title));
	}

	[Fact]
	public void Amazon_store_answers_unpaid_so_the_game_stays_locked_until_a_test_pays()
	{
		titleScreenControl title = Title(true, true);
		Host.Frames(2);
		// With the amazon flag, the test calls getProducts itself before any purchase, and each
		// answer reaches the FSM as AmazonResponse.
		title.getProducts();
		Host.Frames(2);
		Assert.Equal(11111, PlayerPrefs.GetInt("isGameUnlocked"));
		title.testPurchase();
		Host.Frames(2);
		Assert.Equal("purchase.fail", title.buyGameLocalize.key);
		Assert.Contains("AmazonResponse", title.mainGuiFSM.events);
		Assert.True(CareerLocked(title));

		StoreTesting.AnswerPaid(true);
		title.testPurchase();
		Host.Frames(2);
		Assert.Equal(123456789, PlayerPrefs.GetInt("isGameUnlocked"));
		Assert.False(CareerLocked(title));
	}

	[Fact]
	public void In_a_match_an_unpaid_purchase_fails_and_a_paid_one_hides_the_upsell()
	{
		PlayerPrefs.SetInt("matchIndex", 1);
		matchControlScript match = MatchScene.Build();
		match.upsellAd.SetActive(true);
		iapControl iap = null;
		Engine.Scene(() =>
		{
			iap = MatchScene.Wire(new GameObject("Iap").AddComponent<iapControl>());
			iap.matchController = match;
			// One skus slot, holding null.
			iap.skus = new string[1];
		});
		// An unpaid answer keeps the match's upsellAd shown; a paid one saves the unlocked value
		// and hides it.
		Host.Frames(3);
		iap.purchaseInAppProduct();
		Host.Frames(2);
		Assert.Equal("purchase.fail", iap.iapLabel.key);
		Assert.True(match.upsellAd.activeSelf);

		StoreTesting.AnswerPaid(true);
		iap.purchaseInAppProduct();
		Host.Frames(2);
		Assert.Equal("purchase.success", iap.iapLabel.key);
		Assert.Equal(123456789, PlayerPrefs.GetInt("isGameUnlocked"));
		Assert.False(match.upsellAd.activeSelf);
	}
}
