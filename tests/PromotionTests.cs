/*
 * Tests the cross-promotion tiles against the files that SceneTest serves. GetLink downloads the
 * games list into PlayerPrefs as GameNUrl and ImageNUrl per slot, plus CanshowCustomPopup. The
 * tiles read those keys, load icons onto their Image and open a store page on click. The served
 * icons differ in width, so IconShown's width tells which one a tile shows. Downloads finish over
 * time, so checks follow Engine.Run rather than a single frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PromotionTests : SceneTest
{
	const string Store = "https://play.google.com/store/apps/details?id=com.example.";

	static int IconShown (Component tile)
	{
		return tile.GetComponent<Image> ().overrideSprite.texture.width;
	}

	static GameObject Tile (string name, GameObject parent = null)
	{
		GameObject tile = Make (name, "Untagged", parent);
		tile.AddComponent<Image> ();
		return tile;
	}

	[Fact]
	public void GetLinkSavesTheGamesListAndNothingWhenTheDownloadFails ()
	{
		// A port the test expects to refuse makes the download fail, so no key may be saved.
		Environment.SetEnvironmentVariable ("WWW_SERVER", "http://127.0.0.1:1");
		Make ("GetLink").AddComponent<GetLink> ();
		Engine.Run (0.1f);
		Assert.False (PlayerPrefs.HasKey ("Game1Url"));
		Assert.False (PlayerPrefs.HasKey ("CanshowCustomPopup"));

		ServePromotions ();
		Make ("GetLink").AddComponent<GetLink> ();
		Engine.Run (0.1f);
		// Slots 1 to 6 are saved, slot 5 names a different game, and no slot 7 is stored.
		for (int i = 1; i <= 6; i++) {
			Assert.Equal (Store + (i == 5 ? "dadsimulator" : "game" + i), PlayerPrefs.GetString ("Game" + i + "Url"));
			Assert.Equal ("https://config.example/moregames/icon" + i + ".png", PlayerPrefs.GetString ("Image" + i + "Url"));
		}
		Assert.Equal ("YES", PlayerPrefs.GetString ("CanshowCustomPopup"));
		Assert.False (PlayerPrefs.HasKey ("Game7Url"));
	}

	[Fact]
	public void GenericTileShowsTheIconSavedForItsSlotAndOpensItsGame ()
	{
		ServePromotions ();
		GameObject tile = Tile ("MoreGames");
		GenericMoreGames generic = tile.AddComponent<GenericMoreGames> ();
		// The tile's slot is myNumber plus one. On the first enable no icon is shown, yet
		// Image2Url is saved. Only re-enabling the tile loads icon 5, and a click then opens
		// promo2.
		generic.myNumber = 1;
		Engine.Run (0.1f);
		Assert.Null (tile.GetComponent<Image> ().overrideSprite);
		Assert.Equal ("https://config.example/moregames/icon5.png", PlayerPrefs.GetString ("Image2Url"));

		tile.SetActive (false);
		Engine.Frame ();
		tile.SetActive (true);
		Engine.Run (0.1f);
		Assert.Equal (5, IconShown (generic));
		generic.ImageClicked ();
		Assert.Equal (Store + "promo2", Application.openedURL);
	}

	[Fact]
	public void MenuTileTurnsThroughTheGamesShowingSlotSevenForThisGame ()
	{
		ServePromotions ();
		// This is where Drag is expected to move the tile.
		Input.mousePosition = new Vector3 (30, 40, 0);
		MoreGamesForMenu menu = Tile ("MoreGamesForMenu").AddComponent<MoreGamesForMenu> ();
		// By 15.1 s the tile shows icon 2 and opens game2; 45 s later it shows slot 7 and opens
		// game7.
		Engine.Run (15.1f);
		Assert.Equal (2, IconShown (menu));
		menu.ImageClicked ();
		Assert.Equal (Store + "game2", Application.openedURL);
		Engine.Run (45f);
		Assert.Equal (7, IconShown (menu));
		menu.ImageClicked ();
		Assert.Equal (Store + "game7", Application.openedURL);

		menu.Drag ();
		Assert.True (menu.transform.position == new Vector3 (30, 40, 0));
		menu.Cross ();
		Assert.False (menu.gameObject.activeSelf);
	}

	[Fact]
	public void MenuTileHidesWhenTheListSaysNoOrAdsAreRemoved ()
	{
		// Either "NO" in CanshowCustomPopup or RemoveAds 1 hides a tile on its first frame.
		PlayerPrefs.SetString ("CanshowCustomPopup", "NO");
		GameObject refused = Tile ("Refused");
		refused.AddComponent<MoreGamesForMenu> ();
		Engine.Frame ();
		PlayerPrefs.SetString ("CanshowCustomPopup", "YES");
		PlayerPrefs.SetInt ("RemoveAds", 1);
		GameObject paid = Tile ("Paid");
		paid.AddComponent<MoreGamesForMenu> ();
		Engine.Frame ();
		Assert.False (refused.activeSelf);
		Assert.False (paid.activeSelf);
	}

	[Fact]
	public void EndTileShowsItsSlotOrTheOneThreeOnByTheCountOfAwakes ()
	{
		ServePromotions ();
		Make ("GetLink").AddComponent<GetLink> ();
		Engine.Run (0.1f);
		// number is static and advances with each awake, so it is zeroed first. The first tile
		// shows its itemNumber 2. The second, awakened next with the same itemNumber, shows slot
		// 7.
		MoreGamesForEnd.number = 0;
		GameObject complete = Hidden ("LevelComplete"), failed = Hidden ("LevelFailed");
		MoreGamesForEnd first = Tile ("Tile", complete).AddComponent<MoreGamesForEnd> ();
		MoreGamesForEnd second = Tile ("Tile", failed).AddComponent<MoreGamesForEnd> ();
		first.itemNumber = second.itemNumber = 2;
		complete.SetActive (true);
		Engine.Run (0.1f);
		Assert.Equal (2, IconShown (first));
		first.ImageClicked ();
		Assert.Equal (Store + "game2", Application.openedURL);

		failed.SetActive (true);
		Engine.Run (0.1f);
		Assert.Equal (7, IconShown (second));
		second.ImageClicked ();
		Assert.Equal (Store + "game7", Application.openedURL);
	}
}
