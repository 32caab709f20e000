/*
 * Tests the rules of play in single and in play games of two or three players. They cover tapped
 * cards, the deck, the next-turn button, and the power cards 2, 8, 11, 13 and 14. Each test deals
 * with a condition on the hands, taps or clicks through host actions, and checks the pile's top
 * card, the hands and the screen text.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static table;

/// <summary>Playing cards by tapping, drawing, and the power cards' rules.</summary>
public class rules {
	/// <summary>
	/// Rank distance with no wrap: "13h" and "2h" are 11 apart.
	/// </summary>
	static int apart (string a, string b) { return Math.Abs(int.Parse(rank(a)) - int.Parse(rank(b))); }

	[Fact]
	public void a_tapped_card_that_matches_rank_or_suit_goes_on_the_pile_and_one_that_does_not_stays () {
		// The miss excludes 14s, which can be played at the start of a turn whatever lies on the
		// pile.
		host game = deal("singlebtn", () => has(1, c => plain(c) && matches(c, top)) && has(1, c => rank(c) != "14" && !matches(c, top)));
		string match = first(1, c => plain(c) && matches(c, top)), miss = first(1, c => rank(c) != "14" && !matches(c, top));
		screen = game.act("tap " + miss);
		Assert.Contains(miss, hand(1));
		Assert.Contains("svtotalcardplayed: 0\n", screen);
		screen = game.act("tap " + match);
		Assert.Equal(match, top);
		Assert.DoesNotContain(match, hand(1));
		Assert.Contains("svtotalcardplayed: 1\n", screen);
	}

	[Fact]
	public void after_the_first_card_only_a_card_one_rank_away_chains_and_14_wraps_to_2 () {
		// For a start card 7h, far accepts 5h or 9h but not 6h; next accepts only 6h and 8h.
		Func<string, Func<string, bool>> far = a => c => suit(c) == suit(a) && apart(c, a) >= 2;
		Func<string, Func<string, bool>> next = a => c => suit(c) == suit(a) && apart(c, a) == 1;
		Func<string, bool> start = a => plain(a) && matches(a, top) && has(1, far(a)) && has(1, next(a));
		host game = deal("singlebtn", () => has(1, start));
		string card = first(1, start), farcard = first(1, far(card)), nextcard = first(1, next(card));
		game.act("tap " + card);
		game.act("tap " + farcard);
		Assert.Contains(farcard, hand(1));
		game.act("tap " + nextcard);
		Assert.Equal(nextcard, top);

		game = deal("singlebtn", () => has(1, c => rank(c) == "14" && hand(1).Contains("2" + suit(c))));
		string ace = first(1, c => rank(c) == "14" && hand(1).Contains("2" + suit(c)));
		game.act("tap " + ace);
		// Picking the ace's own suit, by its index in "shdc", lets the 2 of that suit follow as
		// the rank after 14.
		screen = game.act("click patternviewbtn " + "shdc".IndexOf(suit(ace)));
		Assert.False(shown("counttext"));
		game.act("tap 2" + suit(ace));
		Assert.Equal("2" + suit(ace), top);
	}

	[Fact]
	public void tapping_the_deck_draws_one_card_and_ends_the_turn_but_not_after_a_play () {
		host game = deal("singlebtn", () => has(1, c => plain(c) && matches(c, top)));
		game.act("tap " + first(1, c => plain(c) && matches(c, top)));
		// Tapping the deck after a play draws nothing, so the hand stays at 7 - 1 = 6. The deck's
		// 38 is 37 plus the card sent back from under the played one.
		screen = game.act("tap deck");
		Assert.Equal(6, hand(1).Length);
		Assert.Contains("deck: 38\n", screen);

		game = deal("singlebtn", () => true);
		screen = game.act("tap deck");
		// Without a play, the tap draws one card, making 8, and hands the turn to the computer.
		Assert.Equal(8, hand(1).Length);
		Assert.True(shown("analysisview"));
	}

	[Fact]
	public void next_turn_draws_one_card_or_the_whole_pending_count () {
		host game = deal("singlebtn", () => true);
		// With nothing pending, the button draws one card, counted as a forced pickup.
		screen = game.act("click nextturnbtn");
		Assert.Equal(8, hand(1).Length);
		Assert.Contains("svtotalforcepickups: 1\n", screen);

		game = deal("playbtn 0", () => has(1, c => ontop(c, "2")) && has(2, counter));
		game.act("tap " + first(1, c => ontop(c, "2")));
		handover(game);
		// Player 2 holds a counter card, so the alert asks instead of forcing; nextturnbtn then
		// takes the 2 cards, 7 + 2 = 9.
		Assert.Contains("pickupalerttext: You need to pickup 2 cards\n", screen);
		screen = game.act("click nextturnbtn");
		Assert.Equal(9, hand(2).Length);
		Assert.Contains("svtotalforcepickups: 2\n", screen);
	}

	[Fact]
	public void after_a_2_the_next_player_answers_with_a_2_or_11_or_picks_up_and_a_red_11_blocks () {
		host game = deal("playbtn 0", () => has(1, c => ontop(c, "2")) && !has(2, counter));
		game.act("tap " + first(1, c => ontop(c, "2")));
		handover(game);
		Assert.Contains("pickupalerttext: Bob you will pick up as you have no counter cards\n", screen);
		screen = game.act("click pickupalertokbtn");
		Assert.Equal(9, hand(2).Length);
		Assert.Contains("shown: counttext 5", screen);

		// Player 1's 2 is its only counter card, so after player 2's black 11 it has none: 2 + 5 =
		// 7 pending, and 6 + 7 = 13 cards.
		game = deal("playbtn 0", () => has(1, c => ontop(c, "2")) && hand(1).Count(counter) == 1 && has(2, black11));
		game.act("tap " + first(1, c => ontop(c, "2")));
		handover(game);
		Assert.Contains("pickupalerttext: You need to pickup 2 cards\n", screen);
		game.act("click pickupalertokbtn");
		game.act("tap " + first(2, black11));
		handover(game);
		Assert.Contains("pickupalerttext: Ann you will pick up as you have no counter cards\n", screen);
		game.act("click pickupalertokbtn");
		Assert.Equal(13, hand(1).Length);

		game = deal("playbtn 0", () => has(1, c => ontop(c, "2")) && has(2, c => c == "11h" || c == "11d"));
		game.act("tap " + first(1, c => ontop(c, "2")));
		handover(game);
		game.act("click pickupalertokbtn");
		screen = game.act("tap " + first(2, c => c == "11h" || c == "11d"));
		// A red 11 cancels the pending 2: player 1 gets the turn with no alert and keeps its 6
		// cards.
		Assert.Contains("svblocks: 1\n", screen);
		handover(game);
		Assert.False(shown("pickupalertview"));
		Assert.Equal(6, hand(1).Length);
	}

	[Fact]
	public void after_an_8_the_next_player_is_skipped_or_asked_to_play_an_8 () {
		host game = deal("playbtn 0", () => has(1, c => ontop(c, "8")) && !has(2, c => rank(c) == "8"));
		game.act("tap " + first(1, c => ontop(c, "8")));
		handover(game);
		Assert.Contains("pickupalerttext: Turn will be skipped as you have no 8 cards\n", screen);
		game.act("click pickupalertokbtn");
		// After the skip and 5 s, the arrow is on player 1 again and player 2 still holds 7.
		screen = game.act("wait 5");
		Assert.True(shown("arrowimg0"));
		Assert.Equal(7, hand(2).Length);

		game = deal("playbtn 0", () => has(1, c => ontop(c, "8")) && has(2, c => rank(c) == "8"));
		game.act("tap " + first(1, c => ontop(c, "8")));
		handover(game);
		Assert.Contains("pickupalerttext: play an 8 card or skip turn\n", screen);
		string eight = first(2, c => rank(c) == "8");
		game.act("tap " + eight);
		Assert.Equal(eight, top);
	}

	[Fact]
	public void a_13_lets_the_same_player_play_again_but_a_14_is_then_not_wild () {
		// The king must match the pile. Player 1 also needs a 14 of another suit, refused after
		// the 13, and a plain card of the king's suit other than a 12, which is accepted.
		Func<string, bool> king = c => ontop(c, "13") && has(1, a => rank(a) == "14" && suit(a) != suit(c)) && has(1, a => plain(a) && suit(a) == suit(c) && rank(a) != "12");
		host game = deal("singlebtn", () => has(1, king));
		string card = first(1, king);
		game.act("tap " + card);
		string ace = first(1, a => rank(a) == "14" && suit(a) != suit(card));
		game.act("tap " + ace);
		Assert.Contains(ace, hand(1));
		string other = first(1, a => plain(a) && suit(a) == suit(card) && rank(a) != "12");
		game.act("tap " + other);
		Assert.Equal(other, top);
	}

	[Fact]
	public void a_14_opens_the_turn_wild_and_the_next_card_follows_the_picked_suit () {
		Func<string, bool> ace = c => rank(c) == "14" && !matches(c, top) && has(2, a => rank(a) != "14" && suit(a) == suit(c)) && has(2, a => rank(a) != "14" && suit(a) != suit(c));
		host game = deal("playbtn 0", () => has(1, ace));
		string card = first(1, ace);
		screen = game.act("tap " + card);
		Assert.Equal(card, top);
		Assert.True(shown("patternview"));
		Button[] picker = (Button[])game.script.GetType().GetField("patternviewbtn").GetValue(game.script);
		for (int i = 0; i < 4; i++) {
			// The button for the ace's own suit is tinted, with green at 191/255; the other three
			// stay at 1.
			Assert.Equal(i == "shdc".IndexOf(suit(card)) ? 191 / 255f : 1f, picker[i].GetComponent<Image>().color.g);
		}
		string follow = first(2, a => rank(a) != "14" && suit(a) != suit(card)), miss = first(2, a => rank(a) != "14" && suit(a) == suit(card));
		screen = game.act("click patternviewbtn " + "shdc".IndexOf(suit(follow)));
		// The pile's sprite name becomes 14 plus the picked suit.
		Assert.Contains("pile: 14" + suit(follow), screen);
		Assert.Contains("shown: counttext 5", screen);
		game.act("wait 5");
		// On player 2's turn, a card of the ace's suit is refused and one of the picked suit is
		// accepted.
		game.act("tap " + miss);
		Assert.Contains(miss, hand(2));
		game.act("tap " + follow);
		Assert.Equal(follow, top);
	}

	[Fact]
	public void a_played_card_sends_the_one_under_it_back_into_the_deck_face_down () {
		host game = deal("singlebtn", () => has(1, c => plain(c) && matches(c, top)));
		string under = top;
		screen = game.act("tap " + first(1, c => plain(c) && matches(c, top)));
		// The card under the new top turns face down and joins the deck: 37 + 1 = 38.
		Assert.Equal("notopentag", GameObject.Find(under).tag);
		Assert.Equal("back_card", GameObject.Find(under).GetComponent<SpriteRenderer>().sprite.name);
		Assert.Contains("deck: 38\n", screen);
	}

	[Fact]
	public void stacked_8s_from_one_player_skip_as_many_players () {
		Func<string, bool> eight = c => ontop(c, "8") && hand(1).Count(a => rank(a) == "8") >= 2;
		// playbtn 1 gives three players, and neither player 2 nor player 3 holds an 8.
		host game = deal("playbtn 1", () => has(1, eight) && !has(2, c => rank(c) == "8") && !has(3, c => rank(c) == "8"));
		// Sorting on !matches puts the 8s that match the pile first, so the first tap is legal and
		// the rest match it by rank.
		foreach (string card in hand(1).Where(c => rank(c) == "8").OrderBy(c => !matches(c, top)).ToArray()) {
			game.act("tap " + card);
		}
		handover(game);
		Assert.Contains("pickupalerttext: Turn will be skipped as you have no 8 cards\n", screen);
		game.act("click pickupalertokbtn");
		screen = game.act("wait 5");
		// Two skips: the alert comes again for player 3, and then play returns to player 1.
		Assert.True(shown("arrowimg2") && shown("pickupalertview"));
		Assert.Contains("pickupalerttext: Turn will be skipped as you have no 8 cards\n", screen);
		game.act("click pickupalertokbtn");
		screen = game.act("wait 5");
		Assert.True(shown("arrowimg0"));
	}

	[Fact]
	public void a_2_and_a_black_11_from_one_player_add_up_to_7 () {
		// A 2 and a black 11 make 2 + 5 = 7 pending, so player 2's 7 cards become 14.
		host game = deal("playbtn 0", () => has(1, c => ontop(c, "2")) && has(1, black11) && !has(2, counter));
		game.act("tap " + first(1, c => ontop(c, "2")));
		game.act("tap " + first(1, black11));
		handover(game);
		game.act("click pickupalertokbtn");
		Assert.Equal(14, hand(2).Length);
	}
}
