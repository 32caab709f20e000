/*
 * Tests player 2's turns in single, where the computer plays them. Each test deals with a
 * condition on the hands and pile, taps player 1's card, and lets the computer move through
 * computersturn. It then checks the pile, the hands and the counters in the shared screen text.
 */
using System;
using System.Linq;
using Xunit;
using static table;

/// <summary>The computer's turn in single.</summary>
public class computer {
	/// <summary>
	/// The 3 s wait outlasts the computer's 2 s thinking view.
	/// </summary>
	static string computersturn (host game) {
		game.act("click nextturnbtn");
		return screen = game.act("wait 3");
	}

	[Fact]
	public void the_thinking_view_shows_for_2_seconds () {
		host game = deal("singlebtn", () => true);
		game.act("click nextturnbtn");
		screen = game.act("wait 1.5");
		Assert.True(shown("analysisview"));
		screen = game.act("wait 1");
		Assert.False(shown("analysisview"));
		Assert.True(shown("arrowimg0"));
	}

	[Fact]
	public void facing_an_8_the_computer_plays_an_8_or_is_skipped () {
		// Without an 8, player 2 is skipped and keeps 7 cards; with one, it plays it.
		host game = deal("singlebtn", () => has(1, c => ontop(c, "8")) && !has(2, c => rank(c) == "8"));
		string eight = first(1, c => ontop(c, "8"));
		game.act("tap " + eight);
		computersturn(game);
		Assert.Equal(eight, top);
		Assert.Equal(7, hand(2).Length);

		game = deal("singlebtn", () => has(1, c => ontop(c, "8")) && has(2, c => rank(c) == "8"));
		game.act("tap " + first(1, c => ontop(c, "8")));
		string answer = first(2, c => rank(c) == "8");
		computersturn(game);
		Assert.Equal(answer, top);
	}

	[Fact]
	public void facing_a_pickup_the_computer_adds_a_2_or_black_11_blocks_with_a_red_11_or_picks_up () {
		foreach (var (answer, pickup) in new (Func<string, bool>, int)[] { (c => rank(c) == "2", 4), (black11, 7) }) {
			// Each hand holds exactly one counter card, so player 1 has none left after its 2. A 2
			// in answer makes 4 to pick up and a black 11 makes 7, on top of its 6 cards.
			host game = deal("singlebtn", () => has(1, c => ontop(c, "2")) && hand(1).Count(counter) == 1 && hand(2).Count(counter) == 1 && has(2, answer));
			game.act("tap " + first(1, c => ontop(c, "2")));
			computersturn(game);
			Assert.Contains("pickupalerttext: Ann you will pick up as you have no counter cards\n", screen);
			game.act("click pickupalertokbtn");
			Assert.Equal(6 + pickup, hand(1).Length);
		}

		// A red 11 blocks: the block is counted and no pickup alert comes.
		host blocked = deal("singlebtn", () => has(1, c => ontop(c, "2")) && hand(2).Count(counter) == 1 && has(2, c => c == "11h" || c == "11d"));
		blocked.act("tap " + first(1, c => ontop(c, "2")));
		computersturn(blocked);
		Assert.Contains("svblocks: 1\n", screen);
		Assert.False(shown("pickupalertview"));

		// With no counter card, player 2 takes the 2: 7 + 2 = 9 cards.
		host picks = deal("singlebtn", () => has(1, c => ontop(c, "2")) && !has(2, counter));
		picks.act("tap " + first(1, c => ontop(c, "2")));
		computersturn(picks);
		Assert.Equal(9, hand(2).Length);
		Assert.Contains("svtotalforcepickups: 2\n", screen);
	}

	[Fact]
	public void the_computer_plays_a_match_and_chains () {
		// The card is player 2's only match and has a same-suit plain card one rank away, so a
		// chain of two or more is expected.
		Func<string, bool> match = c => plain(c) && matches(c, top) && hand(2).Count(a => matches(a, top)) == 1 && has(2, a => plain(a) && suit(a) == suit(c) && Math.Abs(int.Parse(rank(a)) - int.Parse(rank(c))) == 1);
		host game = deal("singlebtn", () => has(2, match));
		string card = first(2, match);
		computersturn(game);
		Assert.DoesNotContain(card, hand(2));
		Assert.True(int.Parse(text("svhighestcardcombination")) >= 2);
	}

	[Fact]
	public void after_its_14_the_computer_picks_the_suit_it_holds_most_of () {
		Func<string, bool> ace = c => rank(c) == "14" && matches(c, top) && hand(2).Count(a => matches(a, top)) == 1 && !hand(2).Any(a => a != c && (rank(a) == "2" || rank(a) == "13" || rank(a) == "14"));
		host game = deal("singlebtn", () => has(2, ace));
		string card = first(2, ace);
		string[] rest = hand(2).Where(c => c != card).ToArray();
		// OrderByDescending keeps "scdh" order among ties: two spades and two diamonds give s.
		string most = "scdh".OrderByDescending(s => rest.Count(c => suit(c) == s.ToString())).First().ToString();
		computersturn(game);
		Assert.Contains("pile: 14" + most + "  ", screen);
	}

	[Fact]
	public void the_computer_follows_the_suit_picked_for_a_14 () {
		Func<string, bool> ace = c => rank(c) == "14" && has(2, a => suit(a) == suit(c)) && has(2, a => suit(a) != suit(c));
		host game = deal("singlebtn", () => has(1, ace) && !has(2, c => power(c) && rank(c) != "8"));
		string card = first(1, ace);
		// The picked suit is one player 2 holds besides the ace's, clicked by its index in "shdc".
		string picked = suit(first(2, a => suit(a) != suit(card)));
		game.act("tap " + card);
		Assert.Contains("pile: 14" + picked, game.act("click patternviewbtn " + "shdc".IndexOf(picked)));
		computersturn(game);
		Assert.Equal(picked, suit(top));
	}
}
