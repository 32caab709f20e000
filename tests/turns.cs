/*
 * Each test deals a game through the table helpers, drives the host with act commands (click,
 * wait, drag, tap) and asserts on lines of the returned screen text and on tagged scene objects.
 * The helpers share static state (game, screen, held, tapped) that every call overwrites, which is
 * why the assembly turns off parallel test runs. The shown, row and text helpers read only the
 * last screen stored, so each act whose result is checked must first be assigned to screen.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static table;

/// <summary>Hand-overs, turn order, dragging, the last-card call and finishing.</summary>
public class turns {
	[Fact]
	public void in_play_the_hand_hides_and_counts_5_to_1_and_the_pause_menu_freezes_the_count () {
		host game = deal("playbtn 0", () => true);
		screen = game.act("click nextturnbtn");
		Assert.Contains("shown: counttext 5", screen);
		// During the hand-over the bottom row shows only card backs.
		Assert.All(row(), card => Assert.Equal("back_card", card));
		game.act("click mainbtn");
		// Opening the pause menu freezes the count: three seconds later it still reads 5.
		Assert.Contains("shown: counttext 5", game.act("wait 3"));
		game.act("click mvbackbtn");
		// After returning, each one-second wait lowers the count by one, from 4 to 1.
		for (int count = 4; count >= 1; count--) {
			Assert.Contains("shown: counttext " + count, game.act("wait 1"));
		}
		screen = game.act("wait 1");
		Assert.False(shown("counttext"));
		// Both sides are sorted because the tag search and the row need not list cards in the same
		// order.
		Assert.Equal(hand(2).OrderBy(c => c), row().OrderBy(c => c));
	}

	[Fact]
	public void in_single_the_turn_passes_to_the_computer_at_once () {
		host game = deal("singlebtn", () => true);
		screen = game.act("click nextturnbtn");
		Assert.False(shown("counttext"));
		Assert.True(shown("analysisview"));
	}

	[Fact]
	public void turns_wrap_with_the_number_of_players_and_pass_over_finished_players () {
		host game = deal("playbtn 1", () => true);
		// Arrows are zero-based, so three hand-overs from player 1 give 1, 2, 0: the turn wraps
		// after three players.
		foreach (int arrow in new[] { 1, 2, 0 }) {
			handover(game);
			Assert.True(shown("arrowimg" + arrow));
		}
		Assert.True(playuntil(game, () => shown("winalertview1")));
		// The finisher is the player whose total-card line carries "(1st)"; names is indexed from
		// zero, hence p - 1.
		int finished = Enumerable.Range(1, 3).First(p => screen.Contains("player" + p + "totalcard: " + names[p - 1] + ": (1st)"));
		game.act("click winalertokbtn");
		for (int turn = 0; turn < 4; turn++) {
			screen = game.act("wait 5");
			Assert.False(shown("arrowimg" + (finished - 1)));
			game.act("click nextturnbtn");
		}
	}

	[Fact]
	public void a_dragged_card_moves_in_the_hand_and_is_never_played_and_past_10_cards_a_second_row_holds_the_rest () {
		host game = deal("singlebtn", () => matches(row()[0], top) && rank(row()[0]) != "14");
		string card = row()[0], pile = top;
		screen = game.act("drag " + card + " 0.8");
		Assert.NotEqual(card, row()[0]);
		Assert.Contains(card, row());
		Assert.Equal(pile, top);
		Assert.True(grow(game, 11));
		// Splitting that line on spaces gives the three words of its prefix plus one per card:
		// with 12 cards, 5 pieces minus 3 is 2, which equals 12 - 10.
		Assert.Equal(hand(1).Length - 10, screen.Split('\n').First(l => l.StartsWith("hand, second row: ")).Split(' ').Length - 3);
		card = row()[0];
		screen = game.act("drag " + card + " 0.5 0.3");
		Assert.Contains("hand, second row: " + card + "\n", screen);

		// 8 to 10 cards make one row: a card dragged up stays in it. A card in the second row
		// dragged along it stays there.
		TextWriter log = Console.Error;
		// Console.Error is captured so the drags below can be checked for any error output.
		StringWriter errors = new StringWriter();
		Console.SetError(errors);
		foreach (string mode in new[] { "singlebtn", "playbtn 0" }) {
			// Inside want the local game is not yet assigned, so it reads table.game; the seed
			// must reach 8 to 10 cards.
			game = deal(mode, () => grow(table.game, 8) && hand(1).Length < 11);
			card = row()[0];
			// The target keeps the card's own horizontal viewport position, so the drag is
			// straight up.
			screen = game.act("drag " + card + " " + Camera.main.WorldToViewportPoint(GameObject.Find(card).transform.position).x + " 0.3");
			Assert.Equal(card, row()[0]);
			Assert.True(grow(game, 11));
			card = row()[0];
			game.act("drag " + card + " 0.5 0.3");
			screen = game.act("drag " + card + " 0.7");
			Assert.DoesNotContain(card, row());
		}
		Console.SetError(log);
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void the_last_card_button_toggles_the_players_call_and_the_computers_follows_its_hand () {
		host game = deal("playbtn 0", () => true);
		screen = game.act("click lastcardbtn");
		Assert.Contains("lastcardbtn: lcpressed", screen);
		Assert.Contains("player1totalcard: Ann: 7  LC\n", screen);
		screen = game.act("click lastcardbtn");
		Assert.Contains("lastcardbtn: lcdontpressed", screen);
		Assert.Contains("player1totalcard: Ann: 7\n", screen);

		game = deal("singlebtn", () => true);
		Assert.Contains("player2totalcard: Bob: 7\n", screen);
		// In single mode player 2 is the computer, which playuntil leaves to play itself.
		Assert.True(playuntil(game, () => hand(2).Length == 1));
		Assert.Contains("player2totalcard: Bob: 1  LC\n", game.act("wait 0"));
	}

	[Fact]
	public void a_hand_emptied_with_a_plain_card_finishes_and_with_a_power_card_draws_one () {
		host game = deal("playbtn 1", () => true);
		Assert.True(playuntil(game, () => shown("winalertview1")));
		int first = Enumerable.Range(1, 3).First(p => screen.Contains("player" + p + "totalcard: " + names[p - 1] + ": (1st)"));
		Assert.Contains("winalerttext1: " + names[first - 1] + " WINS!", screen);
		Assert.Contains("shown: counttext 5", game.act("click winalertokbtn"));
		Assert.True(playuntil(game, () => shown("winalertview")));
		int second = Enumerable.Range(1, 3).First(p => screen.Contains("player" + p + "totalcard: " + names[p - 1] + ": (2nd)"));
		Assert.Contains("winalerttext: " + names[second - 1] + " WINS!", screen);

		// A seed passes only when a player holding one card taps a power card that lands on the
		// pile.
		deal("playbtn 1", () => playuntil(table.game, () => held == 1 && top == tapped && power(tapped)));
		// The arrow line's prefix "shown: arrowimg" is 15 characters long; adding 1 to the
		// zero-based arrow gives the player, who should hold exactly one card.
		Assert.Single(hand(int.Parse(screen.Split('\n').First(l => l.StartsWith("shown: arrowimg")).Substring(15)) + 1));
		Assert.False(shown("winalertview1"));
	}

	[Fact]
	public void the_win_alert_plays_again_or_opens_the_pause_menu () {
		host game = deal("playbtn 0", () => true);
		Assert.True(playuntil(game, () => shown("winalertview")));
		Assert.False(shown("mainview"));
		screen = game.act("click winalertmainmenubtn");
		Assert.True(shown("mainview"));
		// Play again is clicked while the pause menu is shown and deals seven cards to each
		// player.
		screen = game.act("click winalertplayagainbtn");
		Assert.Contains("scene: play", screen);
		Assert.Contains("player1totalcard: Ann: 7\n", screen);
		Assert.Contains("player2totalcard: Bob: 7\n", screen);
		Assert.False(shown("winalertview"));
	}
}
