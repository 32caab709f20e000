/*
 * Tests the menu and the pause menu through host actions: starting games with names and player
 * counts, the opening deal, the stopped clock and the status counters. They also cover reset,
 * leaving for the menu, help and the sound settings. Each test reads the shared screen text after
 * its actions.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static table;

/// <summary>The menu, the opening deal and the pause menu with its views.</summary>
public class menus {

	[Fact]
	public void names_and_singlebtn_start_a_game_against_the_computer () {
		// Names are typed into the first two fields before singlebtn; single then shows each name
		// with 7 cards.
		host game = new host(1);
		game.act("type username 0 Ann");
		game.act("type username 1 Bob");
		screen = game.act("click singlebtn");
		Assert.Contains("scene: single", screen);
		Assert.Contains("player1totalcard: Ann: 7\n", screen);
		Assert.Contains("player2totalcard: Bob: 7\n", screen);
	}

	[Fact]
	public void playbtn_deals_7_cards_to_2_players_and_5_to_3_to_5 () {
		// playbtn i starts i + 2 players: two get 7 cards each, three to five get 5, and seats
		// beyond the count print no line.
		for (int button = 0; button < 4; button++) {
			deal("playbtn " + button, () => true);
			int players = button + 2;
			Assert.Contains("scene: play", screen);
			for (int p = 1; p <= 5; p++) {
				if (p <= players) {
					Assert.Contains("player" + p + "totalcard: " + names[p - 1] + ": " + (players == 2 ? 7 : 5) + "\n", screen);
				} else {
					Assert.DoesNotContain("player" + p + "totalcard", screen);
				}
			}
		}
	}

	[Fact]
	public void the_opening_lays_one_card_on_the_pile_and_shows_player_1s_hand () {
		host game = deal("playbtn 0", () => true);
		Assert.Single(GameObject.FindGameObjectsWithTag("opentag"));
		// 52 cards, minus 14 dealt and 1 on the pile, leaves 37 in the deck.
		Assert.Contains("pile: " + top + "  deck: 37\n", screen);
		// The third screen line is "hand: " and player 1's cards; Substring(6) drops the label,
		// and the order is ignored.
		Assert.Equal(hand(1).OrderBy(c => c), screen.Split('\n')[2].Substring(6).Split(' ').OrderBy(c => c));
		// No face-down sprite shows, so the pile and player 1's row are face up.
		Assert.DoesNotContain("back_card", screen);
		Assert.Contains("shown: arrowimg0", game.act("wait 0"));
	}

	[Fact]
	public void the_pause_menu_stops_time_until_back () {
		host game = deal("singlebtn", () => true);
		screen = game.act("click mainbtn");
		Assert.True(shown("mainview"));
		// While the pause menu is open, 5 s leave the clock at 00 : 00; once it is closed, 3 s
		// show as 00 : 03.
		game.act("wait 5");
		Assert.Contains("svtime: 00 : 00\n", game.act("click mvstatusbtn"));
		screen = game.act("click svbackbtn");
		Assert.True(shown("mainview") && !shown("statusview"));
		screen = game.act("click mvbackbtn");
		Assert.False(shown("mainview"));
		game.act("wait 3");
		game.act("click mainbtn");
		Assert.Contains("svtime: 00 : 03\n", game.act("click mvstatusbtn"));
	}

	[Fact]
	public void the_status_shows_the_time_the_counters_and_the_cards_in_the_hands () {
		host game = deal("singlebtn", () => has(1, c => plain(c) && matches(c, top)));
		game.act("tap " + first(1, c => plain(c) && matches(c, top)));
		// 65 s show as 01 : 05, and one card played is a combination of 1.
		game.act("wait 65");
		game.act("click mainbtn");
		screen = game.act("click mvstatusbtn");
		Assert.True(shown("statusview"));
		Assert.Contains("svtime: 01 : 05\n", screen);
		Assert.Contains("svtotalcardplayed: 1\n", screen);
		Assert.Contains("svhighestcardcombination: 1\n", screen);
		Assert.Contains("svtotalcardspickedup: 13\n", screen);
	}

	[Fact]
	public void reset_asks_first_and_yes_deals_anew () {
		host game = deal("singlebtn", () => has(1, c => plain(c) && matches(c, top)));
		game.act("tap " + first(1, c => plain(c) && matches(c, top)));
		string[] before = hand(1);
		game.act("click mainbtn");
		screen = game.act("click mvresetbtn");
		Assert.True(shown("resetalertview"));
		screen = game.act("click resetalertnobtn");
		Assert.False(shown("resetalertview"));
		game.act("click mvresetbtn");
		screen = game.act("click resetalertyesbtn");
		Assert.Contains("scene: single", screen);
		Assert.Contains("player1totalcard: Ann: 7\n", screen);
		Assert.Contains("svtotalcardplayed: 0\n", screen);
		// The new deal gives player 1 a hand different from the one before.
		Assert.NotEqual(before.OrderBy(c => c), hand(1).OrderBy(c => c));
		Assert.False(shown("mainview"));
	}

	[Fact]
	public void main_menu_and_escape_ask_first_and_yes_returns_to_the_menu () {
		host game = deal("singlebtn", () => true);
		game.act("click mainbtn");
		screen = game.act("click mvmainmenubtn");
		Assert.True(shown("mvalertview"));
		screen = game.act("click mvalertnobtn");
		Assert.False(shown("mvalertview"));
		screen = game.act("key escape");
		Assert.True(shown("alertview"));
		screen = game.act("click alertno");
		Assert.False(shown("alertview"));
		game.act("key escape");
		Assert.Contains("scene: menuscreen", game.act("click alertyes"));
		// From the pause menu, by its main menu button or by Escape: the clock runs again.
		foreach (string[] leave in new[] { new[] { "singlebtn", "click mvmainmenubtn", "click mvalertyesbtn" }, new[] { "playbtn 0", "key escape", "click alertyes" }, new[] { "playbtn 0", "click mvmainmenubtn", "click mvalertyesbtn" } }) {
			game.act("click " + leave[0]);
			game.act("click mainbtn");
			game.act(leave[1]);
			Assert.Contains("scene: menuscreen", game.act(leave[2]));
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void help_opens_and_closes () {
		host game = deal("singlebtn", () => true);
		game.act("click mainbtn");
		screen = game.act("click mvhelpbtn");
		Assert.True(shown("helpview"));
		screen = game.act("click hvbackbtn");
		Assert.False(shown("helpview"));
	}

	[Fact]
	public void sound_and_music_mute_swap_their_sprites_and_hold_for_the_next_game () {
		string[] sounds = { "btnsound", "winsound", "shortsound", "longsound" };
		host game = deal("singlebtn", () => true);
		game.act("click mainbtn");
		screen = game.act("click mvsettingbtn");
		Assert.True(shown("settingview") && !shown("mainview"));
		game.act("click sesoundbtn");
		screen = game.act("click semusicbtn");
		Assert.Contains("sesoundbtn: soundoff\n", screen);
		Assert.Contains("semusicbtn: soundoff\n", screen);
		// Muting covers the four game sounds and the kept menu music.
		Assert.All(sounds, s => Assert.True(GameObject.Find(s).GetComponent<AudioSource>().mute));
		Assert.True(menu.bgsound.GetComponent<AudioSource>().mute);
		screen = game.act("click sebackbtn");
		Assert.True(shown("mainview") && !shown("settingview"));

		// After the reset reloads single, the new sound objects come up muted and both buttons
		// still show soundoff, so the setting outlasts the scene.
		game.act("click mvresetbtn");
		screen = game.act("click resetalertyesbtn");
		Assert.Contains("sesoundbtn: soundoff\n", screen);
		Assert.Contains("semusicbtn: soundoff\n", screen);
		Assert.All(sounds, s => Assert.True(GameObject.Find(s).GetComponent<AudioSource>().mute));
		Assert.True(menu.bgsound.GetComponent<AudioSource>().mute);

		// Pressing both buttons again turns everything back on.
		game.act("click mainbtn");
		game.act("click mvsettingbtn");
		game.act("click sesoundbtn");
		screen = game.act("click semusicbtn");
		Assert.Contains("sesoundbtn: soundon\n", screen);
		Assert.Contains("semusicbtn: soundon\n", screen);
		Assert.All(sounds, s => Assert.False(GameObject.Find(s).GetComponent<AudioSource>().mute));
		Assert.False(menu.bgsound.GetComponent<AudioSource>().mute);
	}
}
